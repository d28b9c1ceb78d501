// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): images,
// labels, buttons, masks and outlines keep their state; the host draws nothing and clicks a button
// by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();

		/// <summary>
		/// Casts transform, so this throws on a GameObject whose transform is not a RectTransform,
		/// whereas Unity's property gives null in that case.
		/// </summary>
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced }

		public Sprite sprite;
		public Type type;

		public void SetNativeSize()
		{
			if (sprite != null)
				rectTransform.sizeDelta = sprite.rect.size;
		}
	}

	public class Text : Graphic
	{
		public Font font;
		public string text;
		public int fontSize;
		public bool resizeTextForBestFit;
		public int resizeTextMaxSize;
		public TextAnchor alignment;
		public float lineSpacing = 1;
	}

	public class Selectable : Behaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		public bool interactable = true;
		public Transition transition;
		public SpriteState spriteState;
		public Image image;
	}

	public class Button : Selectable
	{
		public readonly UnityEvent onClick = new UnityEvent();
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Mask : Behaviour
	{
		public bool showMaskGraphic = true;
	}

	public class Outline : Behaviour
	{
		public Color effectColor;
	}
}
