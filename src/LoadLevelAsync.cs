/*
 * Loads the "Main" scene in the background while filling a progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLevelAsync : MonoBehaviour {

	[SerializeField] Image fillbar;

	void Start () {
		StartCoroutine(LoadMain());
    }
 
    System.Collections.IEnumerator LoadMain() {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Main");
        asyncLoad.allowSceneActivation = false;

        while (!asyncLoad.isDone) {
            // While activation is held back, Unity reports load progress only up to 0.9. The bar
            // therefore rescales progress to 0..1, so 0.45 shows as 0.5, and activation is allowed
            // once 0.9 is reached.
            float progress = Mathf.Clamp01(asyncLoad.progress / 0.9f);
            fillbar.fillAmount = progress;

            if (asyncLoad.progress >= 0.9f) {
                asyncLoad.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
