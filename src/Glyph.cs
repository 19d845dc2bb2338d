/*
 * Holds one character's width, stroke count and strokes, each stroke an array of points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Glyph {

	public string chara;
	public float width;
	public int strokeCount;
	public List<Vector3[]> strokes;
}
