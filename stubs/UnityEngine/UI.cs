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
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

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

		// Removes every registration of this listener (the same method on the same target).
		protected void RemoveCall(Delegate call)
		{
			if (call == null)
			{
				return;
			}
			m_Calls.RemoveAll(c => c.Method == call.Method && Equals(c.Target, call.Target));
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		// A copy, so a listener may add or remove listeners while the event is being invoked.
		protected Delegate[] Snapshot()
		{
			return m_Calls.ToArray();
		}

		internal int listenerCount
		{
			get { return m_Calls.Count; }
		}

		public int GetPersistentEventCount()
		{
			return 0;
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
		public void RemoveListener(UnityAction call) { RemoveCall(call); }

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
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Snapshot())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}

	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (Delegate call in Snapshot())
			{
				((UnityAction<T0, T1>)call)(arg0, arg1);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		public bool IsDestroyed()
		{
			return this == null;
		}
	}

	public class EventSystem : UIBehaviour
	{
		GameObject m_CurrentSelected;

		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			m_CurrentSelected = selected;
		}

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

	public abstract class AbstractEventData
	{
		protected bool m_Used;

		public virtual bool used { get { return m_Used; } }
		public virtual void Use() { m_Used = true; }
		public virtual void Reset() { m_Used = false; }
	}

	public class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		public GameObject selectedObject
		{
			get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
			set
			{
				if (m_EventSystem != null)
				{
					m_EventSystem.SetSelectedGameObject(value);
				}
			}
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2,
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			button = InputButton.Left;
			clickCount = 1;
		}

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public int clickCount { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerPress { get; set; }
	}
}

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2,
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		float m_ScaleFactor = 1f;

		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public float referencePixelsPerUnit { get; set; } = 100f;

		// The canvas covers the screen.
		public Rect pixelRect
		{
			get { return new Rect(0f, 0f, Screen.width, Screen.height); }
		}

		public float scaleFactor
		{
			get { return m_ScaleFactor; }
			set { m_ScaleFactor = value > 0f ? value : m_ScaleFactor; }
		}

		public bool isRootCanvas
		{
			get { return FindCanvasAbove(transform.parent) == null; }
		}

		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Canvas c = FindCanvasAbove(transform.parent); c != null; c = FindCanvasAbove(c.transform.parent))
				{
					root = c;
				}
				return root;
			}
		}

		// The nearest Canvas on t or above it.
		internal static Canvas FindCanvasAbove(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				Canvas c = t.GetComponent<Canvas>();
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public static void ForceUpdateCanvases()
		{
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
		Material m_Material;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		public Canvas canvas
		{
			get { return Canvas.FindCanvasAbove(transform); }
		}

		public virtual Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		public virtual Texture mainTexture
		{
			get { return null; }
		}

		public virtual void SetAllDirty()
		{
		}

		public virtual void SetNativeSize()
		{
		}

		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3,
		}

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4,
		}

		Sprite m_Sprite;
		Sprite m_OverrideSprite;
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		// The sprite shown: the override when one is set, otherwise sprite.
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
			set { m_OverrideSprite = value; }
		}

		public Type type { get; set; }
		public FillMethod fillMethod { get; set; }
		public bool preserveAspect { get; set; }
		public bool fillCenter { get; set; } = true;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public override Texture mainTexture
		{
			get
			{
				Sprite s = overrideSprite;
				return s != null ? s.texture : null;
			}
		}

		public bool hasBorder
		{
			get
			{
				Sprite s = overrideSprite;
				return s != null && s.border.sqrMagnitude > 0f;
			}
		}

		public float preferredWidth
		{
			get
			{
				Sprite s = overrideSprite;
				return s != null ? s.rect.width : 0f;
			}
		}

		public float preferredHeight
		{
			get
			{
				Sprite s = overrideSprite;
				return s != null ? s.rect.height : 0f;
			}
		}

		// Sizes the rect to the sprite's pixel size.
		public override void SetNativeSize()
		{
			Sprite s = overrideSprite;
			RectTransform rt = rectTransform;
			if (s == null || rt == null)
			{
				return;
			}
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public override Texture mainTexture
		{
			get { return texture; }
		}
	}

	public class Text : MaskableGraphic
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
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool alignByGeometry { get; set; }

		public override Texture mainTexture
		{
			get { return null; }
		}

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

	public struct ColorBlock : IEquatable<ColorBlock>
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

		public bool Equals(ColorBlock other)
		{
			return normalColor == other.normalColor && highlightedColor == other.highlightedColor
				&& pressedColor == other.pressedColor && selectedColor == other.selectedColor
				&& disabledColor == other.disabledColor && colorMultiplier == other.colorMultiplier
				&& fadeDuration == other.fadeDuration;
		}

		public override bool Equals(object obj) { return obj is ColorBlock && Equals((ColorBlock)obj); }
		public override int GetHashCode() { return normalColor.GetHashCode() ^ pressedColor.GetHashCode(); }
		public static bool operator ==(ColorBlock a, ColorBlock b) { return a.Equals(b); }
		public static bool operator !=(ColorBlock a, ColorBlock b) { return !a.Equals(b); }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3,
		}

		bool m_Interactable = true;
		Graphic m_TargetGraphic;

		public Transition transition { get; set; } = Transition.ColorTint;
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

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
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

		// A click counts only on an active, interactable button, as in Unity.
		void Press()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public enum ToggleTransition
		{
			None = 0,
			Fade = 1,
		}

		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_IsOn;
		ToggleEvent m_OnValueChanged;

		public Graphic graphic { get; set; }
		public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;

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

		public void SetIsOnWithoutNotify(bool value)
		{
			Set(value, false);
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

		public virtual void OnSubmit(BaseEventData eventData)
		{
			InternalToggle();
		}
	}

	public class Slider : Selectable
	{
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3,
		}

		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_MinValue;
		float m_MaxValue = 1f;
		bool m_WholeNumbers;
		float m_Value;
		SliderEvent m_OnValueChanged;

		public Direction direction { get; set; }
		public RectTransform fillRect { get; set; }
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

		public float normalizedValue
		{
			get
			{
				if (Mathf.Approximately(m_MinValue, m_MaxValue))
				{
					return 0f;
				}
				return Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
			}
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		public void SetValueWithoutNotify(float input)
		{
			Set(input, false);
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
		public enum MovementType
		{
			Unrestricted = 0,
			Elastic = 1,
			Clamped = 2,
		}

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public bool inertia { get; set; } = true;
		public float scrollSensitivity { get; set; } = 1f;
	}
}
