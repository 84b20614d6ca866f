// Stand-in for the Unity engine's UI (not Unity itself): components that keep their values, and the
// event system through which the host's taps reach the UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}

	public class Button : Component, IPointerClickHandler
	{
		public bool interactable = true;
		public Action onClick;
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) onClick?.Invoke();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem
	{
		public static EventSystem current;
		GameObject pressed, released;

		// The host's tap: pressed on target (null: on no UI) in the next frame, released with a click in the one after.
		public void Tap(GameObject target)
		{
			pressed = target;
			Input.PressMouse();
		}

		// On screen and not behind a canvas group that lets no tap through.
		public static bool IsReachable(GameObject o) => o && o.activeInHierarchy &&
			Engine.Ancestors(o).All(a => a.GetComponent<CanvasGroup>() is not CanvasGroup g || g.blocksRaycasts);

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			if (Input.GetMouseButton(0) && IsReachable(pressed)) raycastResults.Add(new RaycastResult { gameObject = pressed });
		}

		internal void Release()
		{
			released = pressed;
			pressed = null;
		}

		internal void Click()
		{
			GameObject target = released;
			released = null;
			if (IsReachable(target))
				foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
					handler.OnPointerClick(new PointerEventData(this));
		}
	}
}
