// Stand-in for UnityEngine's Camera, CameraClearFlags and RenderingPath (not the real engine): Camera.main and
// ScreenPointToRay follow the engine's rules (the camera looks down its +Z axis, fieldOfView is vertical, screen
// y grows upwards from the bottom); the other settings are only held. Nothing is rendered.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1,
		DeferredLighting = 2
	}

	public sealed class Camera : Behaviour
	{
		float? fixedAspect;

		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public float farClipPlane { get; set; } = 1000f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float fieldOfView { get; set; } = 60f;
		public bool isOrthoGraphic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		// The viewport part of the screen that the camera draws into (0..1).
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public RenderTexture targetTexture { get; set; }

		// Width over height of the camera's part of the screen, unless set.
		public float aspect {
			get {
				if (fixedAspect.HasValue)
					return fixedAspect.Value;
				float w, h;
				PixelSize(out w, out h);
				return h > 0f ? w / h : 1f;
			}
			set { fixedAspect = value; }
		}

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.sceneObjects.ToArray()) {
					if (go == null || !go.activeInHierarchy || go.tag != "MainCamera")
						continue;
					foreach (Component c in go.components.ToArray()) {
						Camera cam = c as Camera;
						if (cam != null && cam.enabled)
							return cam;
					}
				}
				return null;
			}
		}

		[Obsolete("use Camera.main instead.")]
		public static Camera mainCamera { get { return main; } }

		void PixelSize(out float w, out float h)
		{
			Rect r = rect;
			w = r.width * Screen.width;
			h = r.height * Screen.height;
		}

		// A ray from the near plane through a screen position in pixels (z is ignored).
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = rect;
			float px = r.x * Screen.width, py = r.y * Screen.height, w, h;
			PixelSize(out w, out h);
			float vx = w != 0f ? (position.x - px) / w : 0.5f;
			float vy = h != 0f ? (position.y - py) / h : 0.5f;
			return ViewportRay(vx, vy);
		}

		Ray ViewportRay(float vx, float vy)
		{
			float nx = vx * 2f - 1f, ny = vy * 2f - 1f;
			float asp = aspect;
			Transform t = transform;
			Quaternion q = t.rotation;
			if (isOrthoGraphic) {
				Vector3 local = new Vector3(nx * orthographicSize * asp, ny * orthographicSize, nearClipPlane);
				return new Ray(t.position + q * local, q * new Vector3(0f, 0f, 1f));
			}
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
			Vector3 dir = new Vector3(nx * tan * asp, ny * tan, 1f);
			return new Ray(t.position + q * (dir * nearClipPlane), (q * dir).normalized);
		}
	}
}
