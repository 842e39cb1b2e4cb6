/*
 * Extends SpriteButton so that holding the pointer repeats the trigger. After 0.7 seconds held,
 * Update fires Trigger and onHold, then shortens the wait before the next repeat.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System;

public class HoldableButton : SpriteButton {
	// PURPOSE: Create a button that can be hold down and repetatively trigger an event

	private const float cMinimumHoldTime = 0.70f;
	private const float cHoldTickrate = 0.4f;
	private const float cHoldTickrateSpeedUp = 0.75f;
	private const float cMinimumTickrateSpeed = 0.02f;

	public event Action onHold = null;

	private float downStartTime = 0f;
	private float lastTriggerTime = 0f;
	private float holdTickrate = cHoldTickrate;

	public override void OnPointerDown(PointerEventData data) {
		if(!Enabled || Locked) {
			return;
		}
		base.OnPointerDown(data);
		downStartTime = Time.time;
        // Each new press restarts the repeat interval at 0.4 seconds.
        holdTickrate = cHoldTickrate;
	}

	void Update () {
		if(!Enabled || Locked) {
			return;
		}

		float holdTime = Time.time - downStartTime;
		bool heldLongEnough = holdTime >= cMinimumHoldTime;
        if (this.isPointerDown && heldLongEnough && Time.time - lastTriggerTime > holdTickrate) {
			Trigger();
			if(onHold != null) {

				onHold();
			}

            UpdateHoldTickrate();

			lastTriggerTime = Time.time;
		}
	}

	private void UpdateHoldTickrate() {
		// While above 0.02 the interval shrinks by 0.75 per repeat: 0.4, 0.3, 0.225 and so on,
		// until it settles near 0.017 after eleven repeats.
		holdTickrate *=  holdTickrate > cMinimumTickrateSpeed ? cHoldTickrateSpeedUp : 1;
	}
}
