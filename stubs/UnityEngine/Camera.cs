// Stand-in for the Unity engine's Camera, Collider, BoxCollider and Physics.Raycast, written for this
// project: a perspective camera's projections between the screen and the world, and rays cast against the
// active box colliders. Nothing is rendered.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		public static Camera[] allCameras
		{
			get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		float TanHalfFov
		{
			get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		Vector3 ViewDirection(float viewportX, float viewportY)
		{
			float t = TanHalfFov;
			return new Vector3((viewportX * 2f - 1f) * t * aspect, (viewportY * 2f - 1f) * t, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 dir = transform.rotation * ViewDirection(position.x / Screen.width, position.y / Screen.height);
			return new Ray(transform.position, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = TanHalfFov;
			float x = (local.x / (local.z * t * aspect) + 1f) * 0.5f * Screen.width;
			float y = (local.y / (local.z * t) + 1f) * 0.5f * Screen.height;
			return new Vector3(x, y, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ViewDirection(position.x, position.y) * position.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float min = center[i] - size[i] * 0.5f;
				float max = center[i] + size[i] * 0.5f;
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min || o[i] > max)
						return false;
					continue;
				}
				float t1 = (min - o[i]) / d[i];
				float t2 = (max - o[i]) / d[i];
				tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			}
			if (tMax < Mathf.Max(tMin, 0f))
				return false;
			// A ray whose origin lies inside the box hits here at distance 0, whereas Unity's
			// Raycast does not report colliders that contain the ray's origin.
			distance = Mathf.Max(tMin, 0f);
			return true;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			float best = maxDistance;
			// Only box colliders are tested here, while Unity's Raycast tests colliders of every
			// kind.
			foreach (BoxCollider box in Engine.FindObjects(typeof(BoxCollider)).Cast<BoxCollider>())
			{
				float distance;
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0 || !box.Intersect(ray, out distance) || distance > best)
					continue;
				best = distance;
				hit = true;
				hitInfo.collider = box;
				hitInfo.distance = distance;
				hitInfo.point = ray.GetPoint(distance);
			}
			return hit;
		}
	}
}
