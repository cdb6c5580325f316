// Part of the engine stand-in (stubs/UnityEngine): a plain stand-in for the game engine, not the engine.
// Immediate-mode GUI (draws nothing, no button is ever clicked), UI components, events and event handlers.
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		public static bool enabled = true;

		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		/// <summary>
		/// Always false here, unlike Unity, which returns true when the user clicks the button.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) => false;
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public static class RectTransformUtility
	{
		/// <summary>The screen point less the rect's world x and y.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// The camera and the rect's rotation and scale are ignored and the result is always
			// true, unlike Unity, which projects the point through the camera onto the rect's
			// plane and can return false.
			var p = rect.position;
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;

		public RectTransform rectTransform => GetComponent<RectTransform>();
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
	}

	public class Button : Selectable, ISubmitHandler
	{
		public UnityEvent onClick = new UnityEvent();

		public void OnSubmit(BaseEventData eventData)
		{
			if (interactable)
				onClick.Invoke();
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);
		public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
		public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);

		/// <summary>Calls the handler on each enabled component of an active target that implements it.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (!target.activeInHierarchy)
				return false;
			var handlers = target.components.OfType<T>().Where(h => !(h is Behaviour b) || b.enabled).ToList();
			handlers.ForEach(h => functor(h, eventData));
			return handlers.Count > 0;
		}
	}
}
