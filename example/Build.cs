// The host's tools for making a scene's objects, as the engine's editor would have saved them.
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Scaled(GameObject go, float x, float y, float z = 1)
	{
		go.transform.localScale = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component, new() => go.AddComponent<T>();

	/// <summary>Point children, as a shape's points are kept.</summary>
	public static void Points(GameObject go, params float[] xy)
	{
		for (int i = 0; i + 1 < xy.Length; i += 2) Obj("p" + i / 2, xy[i], xy[i + 1], 0, go.transform);
	}

	/// <summary>A DrawSelf shape of VectorObj points.</summary>
	public static DrawSelf Shape(string name, Transform parent, float x, float y, Color col, bool closed, params float[] xy)
	{
		var go = Obj(name, x, y, 0, parent);
		Points(go, xy);
		go.Add<VectorObj>().isClosed = closed;
		var ds = go.Add<DrawSelf>();
		ds.col = col;
		return ds;
	}

	public static float[] Square(float w, float h) => new[] { -w / 2, -h / 2, w / 2, -h / 2, w / 2, h / 2, -w / 2, h / 2 };

	public static VectorText Text(string name, Transform parent, float x, float y, string text, float size, int align = 3, float z = 0)
	{
		var t = Obj(name, x, y, z, parent).Add<VectorText>();
		t.displayText = text;
		t.fontSize = size;
		t.align = align;
		return t;
	}

	public static DrawRect Rect(string name, Transform parent, float x, float y, float w, float h, Color col, bool clickable = false)
	{
		var go = Obj(name, x, y, 0, parent);
		var r = go.Add<DrawRect>();
		r.width = w; r.height = h; r.col = col; r.outlineCol = Color.white;
		if (clickable) Box(go, w, h, 0.2f, false);
		return r;
	}

	public static BoxCollider Box(GameObject go, float w, float h, float d, bool trigger, float cy = 0)
	{
		var b = go.Add<BoxCollider>();
		b.size = new Vector3(w, h, d);
		b.center = new Vector3(0, cy, 0);
		b.isTrigger = trigger;
		return b;
	}

	public static GameObject Camera(float x, float y, float z, Color background)
	{
		var cam = Obj("MainCamera", x, y, z);
		cam.Add<Camera>();
		cam.Add<DrawSelfList>();
		var bg = Obj("Background", 0, 0, 1, cam.transform).Add<DrawRect>();
		// A unit in front of the camera, its own rect spans the view, as the editor shows it.
		bg.isBgRect = true; bg.hasOutline = false; bg.col = background; bg.height = 1.1547f; bg.width = bg.height * 4 / 3;
		return cam;
	}

	public static AudioClip Clip(string name, float length) => new AudioClip(name, length);
}
