// Stand-in-only mouse messages (not the real engine): each frame the mouse is cast from Camera.main against the
// colliders (every layer but Ignore Raycast and outside the camera's culling mask; triggers included) and the hit
// object gets OnMouseEnter/Over/Exit, OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton.
namespace UnityEngine
{
	internal static class MouseEvents
	{
		static GameObject hovered;
		static GameObject pressed;

		internal static void ResetState()
		{
			hovered = null;
			pressed = null;
		}

		static void Send(GameObject go, string message)
		{
			if (go != null)
				go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Step()
		{
			GameObject over = null;
			Camera cam = Camera.main;
			if (cam != null) {
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				float distance = cam.farClipPlane - cam.nearClipPlane;
				if (Physics.Cast(ray.origin, ray.direction, 0f, out hit, distance > 0f ? distance : float.PositiveInfinity, cam.cullingMask & Physics.DefaultRaycastLayers))
					over = hit.collider.gameObject;
			}

			if (Input.GetMouseButtonDown(0)) {
				pressed = over;
				Send(over, "OnMouseDown");
			} else if (Input.GetMouseButtonUp(0)) {
				if (pressed != null) {
					GameObject p = pressed;
					pressed = null;
					Send(p, "OnMouseUp");
					if (ReferenceEquals(p, over))
						Send(p, "OnMouseUpAsButton");
				}
				pressed = null;
			} else if (Input.GetMouseButton(0)) {
				Send(pressed, "OnMouseDrag");
			}

			if (ReferenceEquals(over, hovered) && hovered != null) {
				Send(over, "OnMouseOver");
			} else {
				GameObject old = hovered;
				hovered = over;
				Send(old, "OnMouseExit");
				if (over != null) {
					Send(over, "OnMouseEnter");
					Send(over, "OnMouseOver");
				}
			}
		}
	}
}
