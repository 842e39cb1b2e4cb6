/*
 * Implements a world-space button driven by Unity's pointer events. Pointer down swaps to the
 * pressed sprite, or tints the object grey, and shifts the child content down; pointer up restores
 * both, and a click raises onTrigger. Awake moves direct children under a new wrapper so the press
 * offset moves them together, adds a box collider if none exists and picks the starting sprite.
 * Enabled and Locked both block interaction, and through UpdateSprite they choose the shown
 * sprite, with Locked taking precedence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SpriteButton : GameBehavior,
							  IPointerDownHandler, IPointerClickHandler, IPointerUpHandler {
    // PURPOSE: Creates an interactible button, designed in the Unity world space

    private const int cbuttonDownPixelDragThreshold = 80;
	private static readonly Color cPressReleaseAnimationColor = new Color (.75f, .75f, .75f);
	private const float cPressReleaseAnimationSpeed = .1f;
	private const float cPressReleaseContentTranslationY = 8f;
	/// <summary>
	/// An 8-unit press offset is meant for a button 120 units tall. Awake scales it by the real
	/// height, so a 60-unit button moves 4 units.
	/// </summary>
	private const float cPressReleaseContentTranslationReferenceHeight = 120f;

	public event Action onTrigger;

	[SerializeField] protected SpriteRenderer TargetSpriteRenderer;
	[SerializeField] protected Sprite PressedSprite;
	[SerializeField] protected Sprite DisabledSprite;
	[SerializeField] protected Sprite LockedSprite;

	private Collider2D collider;

	private bool _enabled = true;
	private bool _locked = false;
	protected Sprite enabledSprite;
	private List<Transform> children = new List<Transform>();
	private int buttonUpPixelDragThreshold;

	protected bool isPointerDown;
	private Transform contentWrapper;
	private float pressReleaseContentTranslationY = cPressReleaseContentTranslationY;

	public bool Enabled {
		get {
			return _enabled;
		}
		set {
			_enabled = value;
			UpdateSprite();
		}
    }

	public bool Locked {
		get {
			return _locked;
		}
		set
        {
            _locked = value;
            UpdateSprite();
		}
	}
    
    protected virtual void Awake() {
		if(TargetSpriteRenderer) {
			enabledSprite = TargetSpriteRenderer.sprite;
			// The world bounds size is multiplied by worldToLocalMatrix as a direction (w is 0),
			// so only rotation and scale apply, giving the sprite height in the button's local
			// units.
			float relativeButtonHeight = (transform.worldToLocalMatrix *
					TargetSpriteRenderer.bounds.size).y;
			float scaleFactor = relativeButtonHeight / cPressReleaseContentTranslationReferenceHeight;
			pressReleaseContentTranslationY *= scaleFactor;
		}

		gameObject.layer = LayerMask.NameToLayer("UI");
		// GetComponentsInChildren includes the button's own transform, so it is removed to leave
		// only descendants.
		GetComponentsInChildren<Transform>(children);
		children.Remove(transform);
		// WrapContent must run before any pointer event, since both pointer handlers move
		// contentWrapper.
		WrapContent();
		InitCollider();
		UpdateSprite();
	}

	void Start() {
		buttonUpPixelDragThreshold = EventSystem.current.pixelDragThreshold;
	}

	void InitCollider() {
		// NOTE: This should rarely be called, add BoxCollider2D or even better PolygonCollider2D in Unity Editor
		collider = GetComponent<Collider2D>();
		// TargetSpriteRenderer is needed only when no Collider2D is attached; the new box is then
		// sized to the sprite's local bounds.
		if(collider == null) {
			AssertNotNull(TargetSpriteRenderer, "Error: Button has no Sprite Renderer and no Collider attached");
			BoxCollider2D boxCollider = gameObject.AddComponent<BoxCollider2D>();
			boxCollider.size = transform.worldToLocalMatrix * TargetSpriteRenderer.bounds.size;
			collider = boxCollider;
		}
	}

	void WrapContent() {
		// The list is taken before the wrapper exists, so the wrapper is never reparented under
		// itself.
		List<Transform> children = new List<Transform>();
		GetComponentsInChildren<Transform>(children);
		children.Remove(transform);

		GameObject wrapper = new GameObject();
		wrapper.name = "ButtonContentWrapper";
		wrapper.transform.SetParent(transform, false);

		foreach(Transform child in children) {
			// Only direct children move; deeper descendants follow their parents, and
			// worldPositionStays true keeps them visually in place.
			if(child.transform.parent == transform) {
				child.transform.SetParent(wrapper.transform, true);
			}
		}

		contentWrapper = wrapper.transform;
		Assert(contentWrapper != null);
	}

	public void UpdateSpriteCollider() {
		// For each path the collider already has, the sprite's physics shape of the same index is
		// copied into it, for example after the sprite changes.
		Assert(collider is PolygonCollider2D, "Error, no PolygonCollider added to Sprite Button GameObject");
		Sprite sprite = TargetSpriteRenderer.sprite;
		PolygonCollider2D polyCollider = collider as PolygonCollider2D;
		List<Vector2> path = new List<Vector2>();
		for(int i = 0; i < polyCollider.pathCount; i++) {
			path.Clear();
			sprite.GetPhysicsShape(i, path);
			polyCollider.SetPath(i, path.ToArray());
		}
	}

	/// <summary>
	/// Raises onTrigger without checking Enabled or Locked; HoldableButton.Update checks both
	/// before calling it.
	/// </summary>
	protected void Trigger() {
		if(onTrigger != null) {
			this.onTrigger();
		}
	}

	void UpdateSprite() {
		if(!TargetSpriteRenderer) {
			return; //no sprite available, we are finished here.
		}
		// Order of choice: when Locked, use LockedSprite, else DisabledSprite; when disabled, use
		// DisabledSprite; when enabled, use PressedSprite while held, otherwise the enabled
		// sprite. A missing sprite leaves the current one in place.
		if(Locked) {
			if(LockedSprite != null) {
				TargetSpriteRenderer.sprite = this.LockedSprite;
			} else if (DisabledSprite != null) {
				TargetSpriteRenderer.sprite = this.DisabledSprite;
			}
		}else if(!Enabled && DisabledSprite != null) {
			TargetSpriteRenderer.sprite = this.DisabledSprite;
        } else if (Enabled && enabledSprite != null) {
			TargetSpriteRenderer.sprite = isPointerDown ? (PressedSprite != null ? PressedSprite : enabledSprite) : enabledSprite;
        }
    }

	public void SetSprites(Sprite enabledSprite, Sprite pressedSprite = null, Sprite disabledSprite = null, Sprite lockedSprite = null) {
		AssertNotNull(TargetSpriteRenderer, "error: No target sprite renderer on holdable button defined");
		// Null arguments keep the existing sprites, so callers can replace only some of them.
		if(enabledSprite) {
			this.enabledSprite = enabledSprite;
		}
		if(pressedSprite) {
			this.PressedSprite = pressedSprite;
		}
		if(disabledSprite) {
			this.DisabledSprite = disabledSprite;
		}
		if(lockedSprite) {
			this.LockedSprite = lockedSprite;
		}
		UpdateSprite();
	}

	public virtual void OnPointerDown(PointerEventData data) {
		// A disabled or locked button ignores the press entirely, so isPointerDown stays false.
		if (!Enabled || Locked) {
			return;
		}

		if (TargetSpriteRenderer != null) {
			if (PressedSprite != null) {
				TargetSpriteRenderer.sprite = PressedSprite;
			} else {
				// With no pressed sprite, the whole object is tinted to 75% grey over 0.1 seconds
				// instead.
				LeanTween.color(gameObject, cPressReleaseAnimationColor, cPressReleaseAnimationSpeed);
			}
		}

		contentWrapper.transform.localPosition = new Vector3(0, -pressReleaseContentTranslationY, 0f);

		isPointerDown = true;
		EventSystem.current.pixelDragThreshold = cbuttonDownPixelDragThreshold;
	}

	public virtual void OnPointerUp(PointerEventData data) {
		// The pressed state, drag threshold and content offset reset before the Enabled check, so
		// a button disabled while held still returns to rest; only the sprite or tint restore is
		// skipped.
		isPointerDown = false;
		EventSystem.current.pixelDragThreshold = buttonUpPixelDragThreshold;
		contentWrapper.transform.localPosition = Vector3.zero;

        if (!Enabled || Locked) {
			return;
		}

		if (TargetSpriteRenderer != null) {
			if (PressedSprite != null) {
				TargetSpriteRenderer.sprite = enabledSprite;
			} else {
				// Tweening back to white undoes the grey tint applied in OnPointerDown.
				LeanTween.color(gameObject, new Color(1.0f, 1.0f, 1.0f), cPressReleaseAnimationSpeed);
			}
		}
	}

	public virtual void OnPointerClick(PointerEventData data) {
		if(!Enabled || Locked) {
			return;
		}
		if(this.onTrigger != null) {
			this.onTrigger();
		}
	}
}
