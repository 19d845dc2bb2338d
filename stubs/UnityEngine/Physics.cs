// A stand-in for the Unity engine's colliders: box colliders that answer a ray and that send
// trigger messages when they overlap. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
		internal virtual Vector3[] Corners() => new Vector3[0];
	}

	/// <summary>A box of size around center, in its object's space.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float lo = center[i] - size[i] * 0.5f, hi = center[i] + size[i] * 0.5f;
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo || o[i] > hi) return false;
					continue;
				}
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				near = Mathf.Max(near, t1);
				far = Mathf.Min(far, t2);
				if (near > far) return false;
			}
			// Only distance and point are filled in; Unity's Collider.Raycast also sets the hit's
			// normal, collider and other fields.
			hitInfo.distance = near;
			hitInfo.point = ray.GetPoint(near);
			return true;
		}

		internal override Vector3[] Corners()
		{
			var corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
			{
				var sign = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				corners[i] = transform.TransformPoint(center + Vector3.Scale(size, sign));
			}
			return corners;
		}
	}

	internal static class Physics
	{
		/// <summary>One step: OnTriggerEnter for a trigger that starts to overlap a collider that is
		/// not a trigger, OnTriggerStay while they overlap, to the scripts of both.</summary>
		internal static void Step(HashSet<(Collider, Collider)> touching)
		{
			var colliders = new List<Collider>();
			foreach (var go in Engine.objects)
				if (!go.destroyed) colliders.AddRange(go.GetComponents<Collider>());
			var corners = new Dictionary<Collider, Vector3[]>();
			foreach (var c in colliders) corners[c] = c.Corners();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Pairs of two triggers are skipped, and no Rigidbody is needed. In Unity a
					// Rigidbody is needed on one of the pair, and then two triggers also get
					// messages.
					if (a.isTrigger == b.isTrigger || !Overlap(corners[a], corners[b])) continue;
					now.Add((a, b));
				}
			foreach (var pair in now)
			{
				string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				if (!pair.Item1.destroyed && !pair.Item2.destroyed) Engine.SendToScripts(pair.Item1.gameObject, message, pair.Item2);
				if (!pair.Item1.destroyed && !pair.Item2.destroyed) Engine.SendToScripts(pair.Item2.gameObject, message, pair.Item1);
			}
			// Pairs that stop overlapping are dropped with no OnTriggerExit, which Unity would
			// send.
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>Separating-axis test of two boxes given by their 8 corners.</summary>
		static bool Overlap(Vector3[] a, Vector3[] b)
		{
			if (a.Length == 0 || b.Length == 0) return false;
			var axes = new List<Vector3> { a[1] - a[0], a[2] - a[0], a[4] - a[0], b[1] - b[0], b[2] - b[0], b[4] - b[0] };
			for (int i = 0; i < 3; i++)
				for (int j = 3; j < 6; j++) axes.Add(Vector3.Cross(axes[i], axes[j]));
			foreach (var axis in axes)
			{
				if (axis.sqrMagnitude < 1e-12f) continue;
				Span(a, axis, out float aMin, out float aMax);
				Span(b, axis, out float bMin, out float bMax);
				if (aMax < bMin || bMax < aMin) return false;
			}
			return true;
		}

		static void Span(Vector3[] points, Vector3 axis, out float min, out float max)
		{
			min = max = Vector3.Dot(points[0], axis);
			foreach (var p in points) { float d = Vector3.Dot(p, axis); min = Mathf.Min(min, d); max = Mathf.Max(max, d); }
		}
	}
}
