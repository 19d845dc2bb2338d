/*
 * Builds an in-memory table of stroke-drawn glyphs and maps a one-character string to its position
 * in that table. When Start runs, it keeps the component across scene loads and calls LoadFont,
 * which replaces the glyphs list with entries whose shapes are written out as coordinates in the
 * method. Each glyph holds its character string, an advance width and a list of point arrays, one
 * array per stroke. GetGlyphIndex scans that list, so it only works after LoadFont has filled it,
 * and it falls back to index 0, a shape-less placeholder, for any string it does not find.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the glyph table for the process; Start keeps its object alive across scene loads, so the
/// same table stays reachable after a new scene is loaded.
/// </summary>
public class FontScript : MonoBehaviour
{
    /// <summary>
    /// Read in Start through its text property, so it must be assigned in the Inspector or Start
    /// throws a NullReferenceException before any glyph is built.
    /// </summary>
    public TextAsset defaultFontFile;
    /// <summary>
    /// Public and therefore serialized by Unity, but any values set in the Inspector are replaced
    /// when LoadFont assigns a new list. The list stays null until Start has run, and GetGlyphIndex
    /// throws if it is called before then.
    /// </summary>
    public List<Glyph> glyphs;

    // Use this for initialization
    void Start()
    {
        //prevent destroy when loading other scenes
        DontDestroyOnLoad(this);
        
        //load default font
        LoadFont(defaultFontFile.text);
    }

    /// <summary>
    /// Rebuilds the whole table on each call by assigning a fresh list, then appends glyphs in a
    /// fixed order: placeholder, space, A to V, ^, W to Z, digits 0 to 9, then punctuation and
    /// symbols, 56 entries in all. Because GetGlyphIndex returns list positions, inserting or
    /// reordering entries shifts the index of every glyph after the change. Coordinates put x
    /// across the cell from about 0 to the glyph width, and y from 0 at the top of the cell down to
    /// -1 at its bottom, as T's bar at y -0.1 and its stem down to -1 show.
    /// </summary>
    private void LoadFont(string fontData)
    {
        //read all characters
        glyphs = new List<Glyph>();

        // The placeholder must stay first: GetGlyphIndex returns 0 for any string it cannot match,
        // so unknown characters resolve to this entry, with zero width and no strokes counted.
        Glyph newGlyphStart = new Glyph ();
        // An empty chara also lets GetGlyphIndex("") match here at index 0, the same result as a
        // miss.
        newGlyphStart.chara = System.String.Empty;
        newGlyphStart.width = 0;
        newGlyphStart.strokeCount = 0;
        // strokeCount is 0 while strokes still holds one two-point array; a new Vector3[2] starts
        // as two zero vectors, so the list is never empty even though no stroke is counted.
        newGlyphStart.strokes = new List<Vector3[]> ();
        newGlyphStart.strokes.Add (new Vector3[2]);
        glyphs.Add (newGlyphStart);
        
        // Index 1. Width 1 advances by a full cell, and like the placeholder it counts 0 strokes
        // while carrying one array of two zero vectors.
        Glyph newGlyphBlank = new Glyph();
        newGlyphBlank.chara = " ";
        newGlyphBlank.width = 1;
        newGlyphBlank.strokeCount = 0;
        newGlyphBlank.strokes = new List<Vector3[]> ();
        newGlyphBlank.strokes.Add (new Vector3[2]);
        glyphs.Add (newGlyphBlank);

        // Each glyph below starts from a fresh new Glyph() with its own new strokes list, so no
        // two entries share a strokes list; the variable is only reused as a name.
        Glyph newGlyph = new Glyph();

        // From here on, strokeCount matches the number of arrays added to strokes, as it does for
        // every glyph that follows; keep the two in step when adding or removing a stroke.
        newGlyph.chara = "A";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        // Each array is sized to the number of points written into it afterwards. Writing one
        // index past the size throws IndexOutOfRangeException, and leaving an index unwritten
        // keeps a zero vector at (0, 0, 0) in the stroke.
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[4]);
        // Stroke 0 is the crossbar at mid height, y -0.5, running from x 0.21 to 0.79.
        newGlyph.strokes[0][0] = new Vector3(0.21f, -0.5f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.79f, -0.5f, 0);
        // Stroke 1 is an ordered run of four points: up from the bottom left at (0.1, -1), across
        // the top at y -0.1, and down to (0.9, -1).
        newGlyph.strokes[1][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[1][2] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[1][3] = new Vector3(0.9f, -1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "B";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        // One ten-point stroke: it starts at the left middle (0.1, -0.5), goes down and around the
        // lower bowl back to x 0.1, then up and around the upper bowl, ending at (0.6, -0.5) where
        // the lower bowl began.
        newGlyph.strokes.Add(new Vector3[10]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -0.75f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.6f, -0.5f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.6f, -0.1f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.8f, -0.25f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.6f, -0.5f, 0);
        glyphs.Add(newGlyph);

        // An open eight-point curve from (0.9, -0.3) around the left side to (0.9, -0.8); first
        // and last points differ, so the right side stays open.
        newGlyph = new Glyph();
        newGlyph.chara = "C";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[8]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.9f, -0.8f, 0);
        glyphs.Add(newGlyph);

        // Seven points, with the first and last both at (0.1, -1), so the single stroke closes on
        // itself.
        newGlyph = new Glyph();
        newGlyph.chara = "D";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[7]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.6f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -0.4f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.1f, -1f, 0);
        glyphs.Add(newGlyph);

        // Stroke 0 is the middle bar, 0.6 long; stroke 1 runs from the top right corner to the top
        // left, down the left edge and along the bottom.
        newGlyph = new Glyph();
        newGlyph.chara = "E";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[4]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.55f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.55f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.8f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[1][2] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][3] = new Vector3(0.9f, -1f, 0);
        glyphs.Add(newGlyph);

        // Same middle bar as E; stroke 1 has three points because it stops at the bottom of the
        // left edge instead of running along the bottom.
        newGlyph = new Glyph();
        newGlyph.chara = "F";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.55f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.55f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[1][2] = new Vector3(0.1f, -1f, 0);
        glyphs.Add(newGlyph);

        // Points 0 to 7 repeat C's curve exactly, and points 8 and 9 add an inward hook at y -0.6,
        // so changing C's shape does not change G.
        newGlyph = new Glyph();
        newGlyph.chara = "G";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[10]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.9f, -0.6f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.6f, -0.6f, 0);
        glyphs.Add(newGlyph);

        // Three separate two-point strokes: two uprights at x 0.1 and 0.9 and a bar at y -0.5
        // joining them.
        newGlyph = new Glyph();
        newGlyph.chara = "H";
        newGlyph.width = 1;
        newGlyph.strokeCount = 3;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[2][0] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[2][1] = new Vector3(0.9f, -0.5f, 0);
        glyphs.Add(newGlyph);

        // Bottom bar, top bar and centre upright at x 0.5, each its own two-point stroke.
        newGlyph = new Glyph();
        newGlyph.chara = "I";
        newGlyph.width = 1;
        newGlyph.strokeCount = 3;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[2][0] = new Vector3(0.5f, -0.1f, 0);
        newGlyph.strokes[2][1] = new Vector3(0.5f, -1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "J";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[4]);
        newGlyph.strokes[0][0] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.8f, -0.1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.6f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.6f, -1f, 0);
        newGlyph.strokes[1][2] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[1][3] = new Vector3(0.1f, -0.8f, 0);
        glyphs.Add(newGlyph);

        // Both diagonals start from the same point on the upright, (0.1, -0.5), so they meet there
        // without a shared stroke.
        newGlyph = new Glyph();
        newGlyph.chara = "K";
        newGlyph.width = 1;
        newGlyph.strokeCount = 3;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[2][0] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[2][1] = new Vector3(0.7f, -0.1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "L";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.8f, -1f, 0);
        glyphs.Add(newGlyph);

        // The third stroke is a three-point V from the top of one upright down to (0.5, -0.5) and
        // back up to the other.
        newGlyph = new Glyph();
        newGlyph.chara = "M";
        newGlyph.width = 1;
        newGlyph.strokeCount = 3;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[2][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[2][1] = new Vector3(0.5f, -0.5f, 0);
        newGlyph.strokes[2][2] = new Vector3(0.9f, -0.1f, 0);
        glyphs.Add(newGlyph);

        // One four-point zigzag: up the left edge, diagonally down to (0.9, -1), then up the right
        // edge.
        newGlyph = new Glyph();
        newGlyph.chara = "N";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[4]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -0.1f, 0);
        glyphs.Add(newGlyph);

        // Nine points whose first and last are both (0.9, -0.3), closing the loop that C leaves
        // open.
        newGlyph = new Glyph();
        newGlyph.chara = "O";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[9]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.9f, -0.3f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "P";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[6]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.5f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.8f, -0.35f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.5f, -0.6f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.1f, -0.6f, 0);
        glyphs.Add(newGlyph);

        // Stroke 0 repeats O's closed loop; the tail stroke ends at (1, -1.1), past both the width
        // of 1 and the bottom line at -1.
        newGlyph = new Glyph();
        newGlyph.chara = "Q";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[9]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.6f, -0.6f, 0);
        newGlyph.strokes[1][1] = new Vector3(1f, -1.1f, 0);
        glyphs.Add(newGlyph);

        // The first stroke traces the stem, the bowl and the leg in one run, from (0.1, -1) to
        // (0.9, -1); stroke 1 closes the bowl at y -0.5.
        newGlyph = new Glyph();
        newGlyph.chara = "R";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[6]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.6f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.8f, -0.25f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.6f, -0.5f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.6f, -0.5f, 0);
        glyphs.Add(newGlyph);

        // Eight points; the jump from (0.1, -0.3) to (0.9, -0.8) forms the diagonal spine between
        // the two curves.
        newGlyph = new Glyph();
        newGlyph.chara = "S";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[8]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.1f, -0.8f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "T";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.5f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -0.1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "U";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[5]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.9f, -0.1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "V";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.9f, -0.1f, 0);
        glyphs.Add(newGlyph);

        // Unlike the other glyphs, its y values are positive, from 0.1 to 1; the points are V's
        // with the sign of y flipped, so it sits above the y 0 line rather than inside the cell.
        newGlyph = new Glyph();
        newGlyph.chara = "^";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, 0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, 1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.9f, 0.1f, 0);
        glyphs.Add(newGlyph);

        // Five points: down to (0.2, -1), up to a middle peak at (0.5, -0.5), down to (0.8, -1)
        // and up again.
        newGlyph = new Glyph();
        newGlyph.chara = "W";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[5]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.2f, -1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.5f, -0.5f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.8f, -1f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.9f, -0.1f, 0);
        glyphs.Add(newGlyph);

        // Two crossing diagonals, each a separate two-point stroke from a top corner to the
        // opposite bottom corner.
        newGlyph = new Glyph();
        newGlyph.chara = "X";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.9f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.1f, -1f, 0);
        glyphs.Add(newGlyph);

        // The V-shaped arms and the stem both use (0.5, -0.5), so the stem starts where the arms
        // meet.
        newGlyph = new Glyph();
        newGlyph.chara = "Y";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -0.5f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.5f, -0.5f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.5f, -1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "Z";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[4]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -1f, 0);
        glyphs.Add(newGlyph);

        // Ten points narrower than O, x 0.2 to 0.8. It begins with a diagonal from (0.2, -0.8) to
        // (0.8, -0.3), then runs around the oval and ends back at (0.8, -0.3), so one stroke draws
        // both the outline and the slash.
        newGlyph = new Glyph();
        newGlyph.chara = "0";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[10]);
        newGlyph.strokes[0][0] = new Vector3(0.2f, -0.8f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.8f, -0.3f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.6f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.4f, -0.1f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.2f, -0.3f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.2f, -0.8f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.4f, -1f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.6f, -1f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.8f, -0.8f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.8f, -0.3f, 0);
        glyphs.Add(newGlyph);

        // Stroke 0 is the flag and stem ending at (0.5, -1); stroke 1 is the foot from x 0.3 to
        // 0.7 on the bottom line.
        newGlyph = new Glyph();
        newGlyph.chara = "1";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.3f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.5f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.7f, -1f, 0);
        glyphs.Add(newGlyph);

        // Six points: the top curve, a diagonal from (0.9, -0.3) down to (0.1, -1), then the base
        // along y -1.
        newGlyph = new Glyph();
        newGlyph.chara = "2";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[6]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.9f, -1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "3";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[7]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.5f, -0.5f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.2f, -1f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.1f, -0.8f, 0);
        glyphs.Add(newGlyph);

        // Stroke 0 runs from the top down the slant and across at y -0.6; the full-height upright
        // at x 0.9 is a separate stroke.
        newGlyph = new Glyph();
        newGlyph.chara = "4";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.4f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.6f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.9f, -0.6f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -1f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "5";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[10]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.3f, -0.4f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.7f, -0.4f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.9f, -0.6f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.1f, -0.8f, 0);
        glyphs.Add(newGlyph);

        // Twelve points. The top reaches y -0.05, slightly above the -0.1 most glyphs use, and the
        // last point (0.1, -0.6) returns to the fourth, closing the lower loop.
        newGlyph = new Glyph();
        newGlyph.chara = "6";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[12]);
        newGlyph.strokes[0][0] = new Vector3(0.9f, -0.2f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -0.05f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.1f, -0.2f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -0.6f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.3f, -0.5f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.7f, -0.5f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.9f, -0.7f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.9f, -0.8f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][10] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][11] = new Vector3(0.1f, -0.6f, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "7";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.9f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.1f, -1f, 0);
        glyphs.Add(newGlyph);

        // Twelve points in one stroke: the upper loop, a crossing at the middle, the lower loop,
        // and a final pair that repeats the middle from (0.4, -0.5) to (0.6, -0.5).
        newGlyph = new Glyph();
        newGlyph.chara = "8";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[12]);
        newGlyph.strokes[0][0] = new Vector3(0.4f, -0.5f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.2f, -0.3f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.4f, -0.1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.6f, -0.1f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.8f, -0.3f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.6f, -0.5f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.9f, -0.7f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.7f, -1f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.1f, -0.7f, 0);
        newGlyph.strokes[0][10] = new Vector3(0.4f, -0.5f, 0);
        newGlyph.strokes[0][11] = new Vector3(0.6f, -0.5f, 0);
        glyphs.Add(newGlyph);

        // Point 1 dips to y -1.05, just below the bottom line; the last point (0.9, -0.5) returns
        // to point 3, closing the upper loop.
        newGlyph = new Glyph();
        newGlyph.chara = "9";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[12]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.9f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -1.05f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.9f, -0.9f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.9f, -0.5f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.7f, -0.6f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.3f, -0.6f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.1f, -0.4f, 0);
        newGlyph.strokes[0][7] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][8] = new Vector3(0.3f, -0.1f, 0);
        newGlyph.strokes[0][9] = new Vector3(0.7f, -0.1f, 0);
        newGlyph.strokes[0][10] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[0][11] = new Vector3(0.9f, -0.5f, 0);
        glyphs.Add(newGlyph);

        // Width 0.3 makes the advance narrow, but the tail ends at (-0.1, -1.2), left of the
        // cell's 0 edge and below its bottom line.
        newGlyph = new Glyph();
        newGlyph.chara = ",";
        newGlyph.width = 0.3f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -1.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(-0.1f, -1.2f, 0);
        glyphs.Add(newGlyph);

        // Two points 0.1 apart at y -0.95 make the dot as a very short dash; the dots of ":", "!"
        // and "?" below use the same pattern.
        newGlyph = new Glyph();
        newGlyph.chara = ".";
        newGlyph.width = 0.3f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.15f, -0.95f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.25f, -0.95f, 0);
        glyphs.Add(newGlyph);

        // Its open end starts at y 0, the very top of the cell, higher than the -0.1 line used by
        // most letters; ">" below mirrors these points across x.
        newGlyph = new Glyph();
        newGlyph.chara = "<";
        newGlyph.width = 0.8f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.7f, 0, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.5f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.7f, -1, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = ">";
        newGlyph.width = 0.8f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[3]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, 0, 0);
        newGlyph.strokes[0][1] = new Vector3(0.7f, -0.5f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.1f, -1, 0);
        glyphs.Add(newGlyph);

        // Width 0.5, with a four-point bracket from the top of the cell at y 0 to the bottom at
        // -1; ")" mirrors it within the same width.
        newGlyph = new Glyph();
        newGlyph.chara = "(";
        newGlyph.width = 0.5f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[4]);
        newGlyph.strokes[0][0] = new Vector3(0.4f, 0, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.2f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.1f, -0.8f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.4f, -1, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = ")";
        newGlyph.width = 0.5f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[4]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, 0, 0);
        newGlyph.strokes[0][1] = new Vector3(0.4f, -0.2f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.4f, -0.8f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.1f, -1, 0);
        glyphs.Add(newGlyph);

        // Two bars at y -0.3 and -0.7, each a separate stroke spanning x 0.1 to 0.9.
        newGlyph = new Glyph();
        newGlyph.chara = "=";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.9f, -0.3f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.1f, -0.7f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -0.7f, 0);
        glyphs.Add(newGlyph);

        // A single bar from x 0.2 to 0.8, shorter than the bars of "=".
        newGlyph = new Glyph();
        newGlyph.chara = "-";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.2f, -0.5f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.8f, -0.5f, 0);
        glyphs.Add(newGlyph);

        // Same horizontal bar as "-", plus a vertical one of equal length crossing it at (0.5,
        // -0.5).
        newGlyph = new Glyph();
        newGlyph.chara = "+";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.2f, -0.5f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.8f, -0.5f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.5f, -0.2f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.5f, -0.8f, 0);
        glyphs.Add(newGlyph);

        // Width 0.4 with one two-point diagonal from (0.1, -1) to (0.3, 0); the glyph below swaps
        // the two x values to lean the other way.
        newGlyph = new Glyph();
        newGlyph.chara = "/";
        newGlyph.width = 0.4f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.3f, 0, 0);
        glyphs.Add(newGlyph);

        newGlyph = new Glyph();
        newGlyph.chara = "\\";
        newGlyph.width = 0.4f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.3f, -1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, 0, 0);
        glyphs.Add(newGlyph);

        // Stroke 0 is the five-point hook ending at (0.5, -0.8); stroke 1 is the dot at y -1,
        // drawn as a 0.1-wide dash.
        newGlyph = new Glyph();
        newGlyph.chara = "?";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[5]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.2f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.5f, -0.1f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.8f, -0.3f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.5f, -0.5f, 0);
        newGlyph.strokes[0][4] = new Vector3(0.5f, -0.8f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.45f, -1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.55f, -1f, 0);
        glyphs.Add(newGlyph);

        // Width 0.3: an upright from y -0.1 to -0.8 at x 0.2, and a dot centred under it at y -1.
        newGlyph = new Glyph();
        newGlyph.chara = "!";
        newGlyph.width = 0.3f;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.2f, -0.1f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.2f, -0.8f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.15f, -1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.25f, -1f, 0);
        glyphs.Add(newGlyph);

        // Two dot strokes at y -0.3 and -0.7, each 0.1 wide, at the same x range as the period.
        newGlyph = new Glyph();
        newGlyph.chara = ":";
        newGlyph.width = 0.3f;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.15f, -0.3f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.25f, -0.3f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.15f, -0.7f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.25f, -0.7f, 0);
        glyphs.Add(newGlyph);

        // One short slanted stroke from the very top of the cell, y 0, down to y -0.2.
        newGlyph = new Glyph();
        newGlyph.chara = "'";
        newGlyph.width = 0.3f;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.2f, 0, 0);
        newGlyph.strokes[0][1] = new Vector3(0.1f, -0.2f, 0);
        glyphs.Add(newGlyph);

        // Two strokes that meet at (0.4, -1): the first ends there and the second starts there.
        newGlyph = new Glyph();
        newGlyph.chara = "¨";
        newGlyph.width = 1;
        newGlyph.strokeCount = 2;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes.Add(new Vector3[2]);
        newGlyph.strokes[0][0] = new Vector3(0.1f, -0.6f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.4f, -1f, 0);
        newGlyph.strokes[1][0] = new Vector3(0.4f, -1f, 0);
        newGlyph.strokes[1][1] = new Vector3(0.9f, -0.2f, 0);
        glyphs.Add(newGlyph);

        // Nine points spanning the full cell from x 0 to 1 and y 0 to -1, with the first and last
        // both at (0, -0.5), so the stroke closes back on its start.
        newGlyph = new Glyph();
        newGlyph.chara = "$";
        newGlyph.width = 1;
        newGlyph.strokeCount = 1;
        newGlyph.strokes = new List<Vector3[]>();
        newGlyph.strokes.Add(new Vector3[9]);
        newGlyph.strokes[0][0] = new Vector3(0, -0.5f, 0);
        newGlyph.strokes[0][1] = new Vector3(0.4f, -0.6f, 0);
        newGlyph.strokes[0][2] = new Vector3(0.5f, -1f, 0);
        newGlyph.strokes[0][3] = new Vector3(0.6f, -0.6f, 0);
        newGlyph.strokes[0][4] = new Vector3(1f, -0.5f, 0);
        newGlyph.strokes[0][5] = new Vector3(0.6f, -0.4f, 0);
        newGlyph.strokes[0][6] = new Vector3(0.5f, 0, 0);
        newGlyph.strokes[0][7] = new Vector3(0.4f, -0.4f, 0);
        newGlyph.strokes[0][8] = new Vector3(0, -0.5f, 0);
        glyphs.Add(newGlyph);
    }

    /// <summary>
    /// Returns the list position of the first glyph whose chara equals the given string. String ==
    /// compares values ordinally and case-sensitively, so "A" gives 2 and "Z" gives 28, while "a",
    /// a two-character string such as "AB", or null all match nothing and give 0, the placeholder.
    /// </summary>
    public int GetGlyphIndex(string chara) {
        // A linear scan of the whole list on each call, so a miss costs one comparison per glyph,
        // 56 with the table built by LoadFont.
        for(int i = 0; i < glyphs.Count; i++) {
            // The first match wins; if two glyphs ever shared a chara, the later one could never
            // be returned.
            if(glyphs[i].chara == chara) {
                // The result indexes glyphs directly and stays valid only until LoadFont rebuilds
                // the list in a different order.
                return i;
            }
        }
        //character not found
        return 0;
    }
}
