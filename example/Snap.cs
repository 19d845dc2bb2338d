// Writes the last frame as an SVG picture: the background, the lines and triangles drawn in their
// colours, and the editor's gizmo and debug lines dashed.
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Snap
{
	static string F(float v) => v.ToString("0.#", CultureInfo.InvariantCulture);
	static string Rgb(Color c) => $"rgb({(int)(Mathf.Clamp01(c.r) * 255)},{(int)(Mathf.Clamp01(c.g) * 255)},{(int)(Mathf.Clamp01(c.b) * 255)})";

	public static string Svg()
	{
		int w = Screen.width, h = Screen.height;
		var cam = Camera.main;
		var s = new StringBuilder($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{w}\" height=\"{h}\" viewBox=\"0 0 {w} {h}\">\n");
		s.Append($"<rect width=\"{w}\" height=\"{h}\" fill=\"{Rgb(cam == null ? Color.black : cam.backgroundColor)}\"/>\n");
		foreach (var prim in Engine.LastFrame)
		{
			var by = prim.Camera ?? cam;
			var pts = new string[prim.Points.Length];
			bool visible = true;
			for (int i = 0; i < pts.Length; i++)
			{
				Vector3 p = prim.Pixels ? prim.Points[i] : by == null ? Vector3.zero : by.WorldToScreenPoint(prim.Points[i]);
				if (!prim.Pixels && p.z <= 0) visible = false;
				pts[i] = F(p.x) + "," + F(h - p.y);
			}
			if (!visible) continue;
			string opacity = F(Mathf.Clamp01(prim.Color.a) * 100) + "%";
			if (pts.Length == 3)
				s.Append($"<polygon points=\"{string.Join(" ", pts)}\" fill=\"{Rgb(prim.Color)}\" fill-opacity=\"{opacity}\"/>\n");
			else
				s.Append($"<polyline points=\"{pts[0]} {pts[1]}\" stroke=\"{Rgb(prim.Color)}\" stroke-opacity=\"{opacity}\"{(prim.Kind == "gl" ? "" : " stroke-dasharray=\"4 3\"")}/>\n");
		}
		return s.Append("</svg>\n").ToString();
	}
}
