// Stand-in for Unity's UI packages as the game uses them: UnityEngine.Events (UnityEvent),
// UnityEngine.UI (Image, Button, Slider, layout groups), UnityEngine.EventSystems (EventSystem,
// PointerEventData, the pointer and drag handler interfaces) and TMPro (TextMeshPro,
// TextMeshProUGUI). Nothing is laid out or drawn; the host delivers the pointer events.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
			{
				listener();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in listeners.ToArray())
			{
				listener(arg0);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public float fillAmount { get; set; } = 1f;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}

	/// <summary>
	/// A click fires onClick while the button is interactable. Listeners are not copied by
	/// Instantiate.
	/// </summary>
	public class Button : Behaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private Image targetImage;

		[field: NonSerialized] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public bool interactable { get; set; } = true;
		public SpriteState spriteState { get; set; }

		/// <summary>
		/// The Image on the button's object unless another one is set.
		/// </summary>
		public Image image
		{
			get { return targetImage != null ? targetImage : GetComponent<Image>(); }
			set { targetImage = value; }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable)
			{
				onClick.Invoke();
			}
		}
	}

	/// <summary>
	/// The value stays within 0..maxValue; a change runs onValueChanged.
	/// </summary>
	public class Slider : Behaviour
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float currentValue;
		private float max = 1f;

		[field: NonSerialized] public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float maxValue
		{
			get { return max; }
			set
			{
				max = value;
				this.value = currentValue;
			}
		}

		public float value
		{
			get { return currentValue; }
			set
			{
				float clamped = Mathf.Clamp(value, 0f, max);
				if (clamped == currentValue)
				{
					return;
				}
				currentValue = clamped;
				onValueChanged.Invoke(currentValue);
			}
		}
	}

	public class LayoutGroup : Behaviour
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		/// <summary>
		/// The first active event system of the scene.
		/// </summary>
		public static EventSystem current
		{
			get
			{
				foreach (Component component in Engine.components)
				{
					if (component is EventSystem eventSystem && eventSystem.enabled && Engine.IsFindable(eventSystem))
					{
						return eventSystem;
					}
				}
				return null;
			}
		}

		public int pixelDragThreshold { get; set; } = 10;
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}

namespace TMPro
{
	public abstract class TMP_Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;

		public float alpha
		{
			get { return color.a; }
			set { color = new Color(color.r, color.g, color.b, value); }
		}
	}

	public class TextMeshPro : TMP_Text
	{
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
