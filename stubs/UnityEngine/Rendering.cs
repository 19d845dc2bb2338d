// A stand-in for the Unity engine's cameras and drawing: the renderer is not rebuilt; what GL,
// Debug.DrawLine and Gizmos draw is recorded per frame so that it can be looked at. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600, unlike Unity, which reports the current window or display size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public class Camera : Behaviour
	{
		float fieldOfView = 60;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get
			{
				// Returns the first Camera on any live object, ignoring the MainCamera tag and
				// enabled state that Unity checks.
				foreach (var go in Engine.objects)
					if (!go.destroyed && go.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		float Aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float x = pixel.x / Screen.width * 2 - 1, y = pixel.y / Screen.height * 2 - 1;
			Vector3 local = new Vector3(x * TanHalf * Aspect, y * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = local.z == 0 ? 1e-6f : local.z;
			return new Vector3((local.x / (z * TanHalf * Aspect) + 1) * 0.5f * Screen.width,
				(local.y / (z * TanHalf) + 1) * 0.5f * Screen.height, local.z);
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader = new Shader();
		public Material(string shaderText) { name = "Material"; }
		/// <summary>
		/// Returns true for any pass, while Unity can return false, in which case nothing should be
		/// drawn.
		/// </summary>
		public bool SetPass(int pass) => true;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component { public Mesh mesh; }

	public class Renderer : Component { public bool enabled = true; }

	public static class GL
	{
		public const int LINES = 1, TRIANGLES = 4;
		static int mode;
		static bool pixels;
		static UnityEngine.Color color = UnityEngine.Color.white;
		static readonly List<(Vector3, UnityEngine.Color)> vertices = new List<(Vector3, UnityEngine.Color)>();
		static readonly Stack<bool> matrices = new Stack<bool>();

		internal static void ResetState() { pixels = false; matrices.Clear(); color = UnityEngine.Color.white; }
		public static void PushMatrix() => matrices.Push(pixels);
		public static void PopMatrix() => pixels = matrices.Count > 0 && matrices.Pop();
		public static void LoadPixelMatrix() => pixels = true;
		public static void Begin(int m) { mode = m; vertices.Clear(); }
		public static void Color(UnityEngine.Color c) => color = c;
		public static void Vertex(Vector3 v) => vertices.Add((v, color));
		public static void Vertex3(float x, float y, float z) => Vertex(new Vector3(x, y, z));
		public static void End()
		{
			int n = mode == TRIANGLES ? 3 : 2;
			for (int i = 0; i + n <= vertices.Count; i += n)
			{
				var points = new Vector3[n];
				for (int k = 0; k < n; k++) points[k] = vertices[i + k].Item1;
				Engine.Record(pixels, vertices[i].Item2, points);
			}
			vertices.Clear();
		}
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end) => DrawLine(start, end, Color.white);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) => Engine.RecordLine(start, end, color);
	}

	public static class Gizmos
	{
		public static UnityEngine.Color color = UnityEngine.Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) => Engine.RecordLine(from, to, color);
	}
}
