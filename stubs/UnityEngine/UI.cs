// Stand-in for the Unity engine's UI types (UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI, and Canvas and
// ICanvasRaycastFilter in UnityEngine), written for this project (no renderer: nothing is drawn). Buttons, toggles and
// sliders keep their state and call their listeners; Text estimates its preferred size from the text and font size.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// The listeners added from code, called in the order they were added.
	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> m_Calls = new List<Delegate>();

		protected void AddCall(Delegate call)
		{
			if (call == null)
			{
				throw new ArgumentNullException("call");
			}
			m_Calls.Add(call);
		}

		// A copy, so a listener may add or remove listeners while the event is being invoked.
		protected Delegate[] Snapshot()
		{
			return m_Calls.ToArray();
		}

		// The component whose field holds this event. A component copied field by field (Object.Instantiate) starts out
		// sharing its original's event; on first use it gets its own event with the same listeners, so listeners added
		// to the copy do not reach the original.
		object m_Owner;

		internal static T Own<T>(ref T field, object owner) where T : UnityEventBase
		{
			if (field == null)
			{
				field = (T)Activator.CreateInstance(typeof(T));
				field.m_Owner = owner;
			}
			else if (field.m_Owner == null)
			{
				field.m_Owner = owner;
			}
			else if (!ReferenceEquals(field.m_Owner, owner))
			{
				T copy = (T)Activator.CreateInstance(field.GetType());
				copy.m_Calls.AddRange(field.m_Calls);
				copy.m_Owner = owner;
				field = copy;
			}
			return field;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }

		public void Invoke()
		{
			foreach (Delegate call in Snapshot())
			{
				((UnityAction)call)();
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Snapshot())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable()
		{
			if (current == null)
			{
				current = this;
			}
		}

		void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
		}
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
		}

		public InputButton button { get; set; }
	}
}

namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		// The canvas covers the screen.
		public Rect pixelRect
		{
			get { return new Rect(0f, 0f, Screen.width, Screen.height); }
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Sliced = 1,
		}

		Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Type type { get; set; }
	}

	public class Text : Graphic
	{
		// The estimate of the font's metrics: an average character is half the font size wide, a line 1.15 times it tall.
		const float CharWidthFactor = 0.5f;
		const float LineHeightFactor = 1.15f;

		static readonly Regex s_RichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

		string m_Text = string.Empty;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;

		float CharWidth
		{
			get { return Math.Max(0, fontSize) * CharWidthFactor; }
		}

		float LineHeight
		{
			get { return Math.Max(0, fontSize) * LineHeightFactor; }
		}

		string[] VisibleLines()
		{
			string s = supportRichText ? s_RichTextTag.Replace(m_Text, string.Empty) : m_Text;
			return s.Replace("\r\n", "\n").Split('\n');
		}

		// The width of the text on unwrapped lines: the longest line's characters times half the font size.
		public float preferredWidth
		{
			get
			{
				if (m_Text.Length == 0)
				{
					return 0f;
				}
				int longest = 0;
				foreach (string line in VisibleLines())
				{
					longest = Math.Max(longest, line.Length);
				}
				return longest * CharWidth;
			}
		}

		// The height of the text's lines, wrapped at the rect's width when horizontalOverflow is Wrap.
		public float preferredHeight
		{
			get
			{
				if (m_Text.Length == 0)
				{
					return 0f;
				}
				int lines = 0;
				float wrapWidth = float.PositiveInfinity;
				if (horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null)
				{
					wrapWidth = rectTransform.rect.width;
				}
				foreach (string line in VisibleLines())
				{
					lines += CountWrappedLines(line, wrapWidth);
				}
				return lines * LineHeight * lineSpacing;
			}
		}

		// Greedy word wrap; a word longer than a line is broken between characters.
		int CountWrappedLines(string line, float wrapWidth)
		{
			float cw = CharWidth;
			if (float.IsPositiveInfinity(wrapWidth) || cw <= 0f)
			{
				return 1;
			}
			int maxChars = Math.Max(1, (int)Math.Floor(wrapWidth / cw + 1e-4f));
			if (line.Length <= maxChars)
			{
				return 1;
			}
			int count = 1;
			int used = 0;
			foreach (string word in line.Split(' '))
			{
				int len = word.Length;
				int needed = used == 0 ? len : used + 1 + len;
				if (needed <= maxChars)
				{
					used = needed;
					continue;
				}
				if (used > 0)
				{
					count++;
				}
				while (len > maxChars)
				{
					count++;
					len -= maxChars;
				}
				used = len;
			}
			return count;
		}
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color selectedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				ColorBlock c = new ColorBlock();
				c.normalColor = new Color32(255, 255, 255, 255);
				c.highlightedColor = new Color32(245, 245, 245, 255);
				c.pressedColor = new Color32(200, 200, 200, 255);
				c.selectedColor = new Color32(245, 245, 245, 255);
				c.disabledColor = new Color32(200, 200, 200, 128);
				c.colorMultiplier = 1f;
				c.fadeDuration = 0.1f;
				return c;
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		bool m_Interactable = true;
		Graphic m_TargetGraphic;

		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}

		// As in Unity, a selectable with no target graphic takes the graphic on its own object.
		protected virtual void Awake()
		{
			if (m_TargetGraphic == null)
			{
				m_TargetGraphic = GetComponent<Graphic>();
			}
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick;

		public ButtonClickedEvent onClick
		{
			get { return UnityEventBase.Own(ref m_OnClick, this); }
			set { m_OnClick = value; }
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_IsOn;
		ToggleEvent m_OnValueChanged;

		public ToggleEvent onValueChanged
		{
			get { return UnityEventBase.Own(ref m_OnValueChanged, this); }
			set { m_OnValueChanged = value; }
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value)
			{
				return;
			}
			m_IsOn = value;
			if (sendCallback)
			{
				onValueChanged.Invoke(m_IsOn);
			}
		}

		void InternalToggle()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			InternalToggle();
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_MinValue;
		float m_MaxValue = 1f;
		bool m_WholeNumbers;
		float m_Value;
		SliderEvent m_OnValueChanged;

		public RectTransform handleRect { get; set; }

		public SliderEvent onValueChanged
		{
			get { return UnityEventBase.Own(ref m_OnValueChanged, this); }
			set { m_OnValueChanged = value; }
		}

		public float minValue
		{
			get { return m_MinValue; }
			set
			{
				if (m_MinValue == value)
				{
					return;
				}
				m_MinValue = value;
				Set(m_Value, true);
			}
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				if (m_MaxValue == value)
				{
					return;
				}
				m_MaxValue = value;
				Set(m_Value, true);
			}
		}

		public bool wholeNumbers
		{
			get { return m_WholeNumbers; }
			set
			{
				if (m_WholeNumbers == value)
				{
					return;
				}
				m_WholeNumbers = value;
				Set(m_Value, true);
			}
		}

		public virtual float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value, true); }
		}

		float ClampValue(float input)
		{
			float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers)
			{
				newValue = Mathf.Round(newValue);
			}
			return newValue;
		}

		// The value is kept between minValue and maxValue (and whole when wholeNumbers); listeners hear of a change.
		void Set(float input, bool sendCallback)
		{
			float newValue = ClampValue(input);
			if (m_Value == newValue)
			{
				return;
			}
			m_Value = newValue;
			if (sendCallback)
			{
				onValueChanged.Invoke(newValue);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
	}
}
