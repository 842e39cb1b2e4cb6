/*
 * Sets up a tutorial overlay from a TutorialScreenConfig. Initialize anchors the view by
 * alignment, shows the hand and arrow only for non-zero positions, fires the hand animation
 * trigger and sets the speech text. Show activates the object afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TutorialView : GameBehavior {
	[SerializeField]
	private TextMeshPro SpeechbubbleText;

	[SerializeField]
	private GameObject Hand;

	[SerializeField]
	private GameObject Arrow;

    public void Initialize(TutorialScreenConfig config) {
		// Both markers start hidden, so a config with zero positions leaves them off.
		Arrow.SetActive(false);
		Hand.SetActive(false);

		RectTransform rT = GetComponent<RectTransform> ();
		AssertNotNull (rT);

		switch (config.ScreenAlignment) {
		case ScreenAlignment.CENTER:
			rT.anchorMin = new Vector3 (0.5f, 0.5f);
			rT.anchorMax = new Vector3 (0.5f, 0.5f);
			rT.anchoredPosition = new Vector3 (0, 0, 0);
			break;
		case ScreenAlignment.TOP:
			rT.anchorMin = new Vector3 (0.5f, 1f);
			rT.anchorMax = new Vector3 (0.5f, 1f);
			// TOP pins the view to the top edge and moves it 960 units down; BOTTOM mirrors this
			// upward.
			rT.anchoredPosition = new Vector3 (0, -960, 0);
			break;
		case ScreenAlignment.BOTTOM:
			rT.anchorMin = new Vector3 (0.5f, 0f);
			rT.anchorMax = new Vector3 (0.5f, 0f);
			rT.anchoredPosition = new Vector3 (0, 960, 0);
			break;
		// Any other alignment keeps the current anchors.
		default:
			break;
		}

		//hand positioning
		if (config.HandPosition != Vector3.zero) {
			Hand.SetActive (true);
			Hand.transform.localPosition = config.HandPosition;
		}
		//Arrow setting
		if (config.ArrowPosition != Vector3.zero) {
			Arrow.SetActive (true);
			Arrow.transform.localPosition = config.ArrowPosition;
			Arrow.transform.rotation = Quaternion.Euler (0, 0, config.ArrowRotation);
		}

		//setting animation trigger
		if (config.HandAnimationTrigger != string.Empty) {
			// The Animator is searched on the hand and its children.
			Animator anim = Hand.GetComponentInChildren<Animator> ();
			anim.SetTrigger (config.HandAnimationTrigger);
		}

		//set text
		if (SpeechbubbleText != null) {
			SpeechbubbleText.text = config.TutorialText;
		}
	}

	public void Show() {
		gameObject.SetActive (true);
	}
}
