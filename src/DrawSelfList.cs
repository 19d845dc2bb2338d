/*
 * Acts as the camera's render list. Other objects register themselves in the public lists. After
 * each camera render, OnPostRender removes destroyed entries and calls DrawNow on the rest in a
 * fixed order, from the background rect through the scene lists to the overlay lists, passing the
 * shared invertColours flag to every call except the orb lists'. When MasterScript exists, colour
 * inversion and the wtf mode are copied from it each render; wtf stops the camera clearing, dims
 * the background and spawns particles. Restyle is a separate entry point that re-styles the three
 * DrawSelf lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawSelfList : MonoBehaviour
{
	/// <summary>
	/// Background rect drawn before every list; its alpha is reset on each render, 0.1 in wtf mode
	/// and 0.35 otherwise.
	/// </summary>
	public DrawRect bgRect;
	
	/// <summary>
	/// Entries here get both Style and DrawNow calls; theList, diagramsIcons and overlayDrawSelfs
	/// are the only lists Restyle touches.
	/// </summary>
	public List<DrawSelf> theList;
	public List<DrawSelf> diagramsIcons;
	public List<LineTrail> theTrails;
	public List<Larticle> larticles;
	public List<OrbScript> orbs;
	public List<VectorText> texts;
	public List<VectorText> inSceneTexts;
	public List<DrawRect> rectList;
	public List<MusicWaveDraw> musicWaveList;
	/// <summary>
	/// The overlay lists are drawn after every scene list, in the order rects, DrawSelfs, texts,
	/// orbs.
	/// </summary>
	public List<DrawRect> overlayRects;
	public List<DrawSelf> overlayDrawSelfs;
	public List<VectorText> overlayTexts;
	public List<OrbScript> overlayOrbs;
	
	public List<CollectionDraw> collects;
	
	public PlayerScript playerScript;
	public LeapfrogScript leapfrogScript;
	
	/// <summary>
	/// Stays null if no __Master object exists at Start; invertColours and wtf then keep their
	/// starting value of false.
	/// </summary>
	private MasterScript masterScript;
	
	private bool invertColours;
	
	void Start()
	{
		if (GameObject.Find("__Master") != null)
		{
			masterScript = GameObject.Find("__Master").GetComponent<MasterScript>();
		}
		
		if (GameObject.Find("AchOverlay") != null)
		{
			achOverlay = GameObject.Find("AchOverlay").transform;
		}
	}
	
	/// <summary>
	/// Clear colour for normal mode; invCamCol replaces it when invertColours is set.
	/// </summary>
	public Color camCol = Color.black;
	public Color invCamCol = Color.white;
	
	private bool wtf;
	
	/// <summary>
	/// Found by name in Start; OnPostRender repositions it in front of the camera on every render.
	/// </summary>
	private Transform achOverlay;
	
	/// <summary>
	/// Drops destroyed entries from the three DrawSelf lists and calls Style on each survivor;
	/// pruning comes first because a destroyed Unity object compares equal to null and calling
	/// Style on it would fail.
	/// </summary>
	public void Restyle()
	{
		//clean up the list
		for (int i = 0; i < theList.Count; i++)
		{
			if (theList[i] == null)
			{
				// Removing shifts the next entry into slot i, so i is stepped back to recheck that
				// slot; e.g. nulls at indices 2 and 3 are both removed.
				theList.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < theList.Count; i++)
		{
			theList[i].Style();
		}
		
		for (int i = 0; i < diagramsIcons.Count; i++)
		{
			if (diagramsIcons[i] == null)
			{
				diagramsIcons.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < diagramsIcons.Count; i++)
		{
			diagramsIcons[i].Style();
		}
		
		for (int i = 0; i < overlayDrawSelfs.Count; i++)
		{
			if (overlayDrawSelfs[i] == null)
			{
				overlayDrawSelfs.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < overlayDrawSelfs.Count; i++)
		{
			overlayDrawSelfs[i].Style();
		}
	}
	
	
	/// <summary>
	/// Unity calls this after the camera finishes rendering; each list is pruned of null entries
	/// right before it is drawn.
	/// </summary>
	void OnPostRender()
	{
		//set the achievements overlay stuff
		if (achOverlay != null)
		{
			// Places the overlay 10 units ahead of the camera and turns it so its forward and up
			// match the camera's.
			achOverlay.position = transform.position + transform.forward * 10;
			
			achOverlay.LookAt(achOverlay.position + transform.forward, transform.up);
		}
		
		//set colours from masterscript if it exists
		if (masterScript != null)
		{
			invertColours = masterScript.invertColours;
		}
		
		if (masterScript != null)
		{
			wtf = masterScript.wtf;
		}
		
		// With clearFlags set to Nothing the previous frame stays on screen, and the background
		// drawn at alpha 0.1 only partly covers it, so older images fade out over several frames.
		if (wtf)
		{
			camera.clearFlags = CameraClearFlags.Nothing;
			
			if (bgRect != null)
			{
				bgRect.col.a = 0.1f;
			}
			
			// Runs only when masterScript exists, since wtf is set only from it; spawns 100
			// particles per render, scattered up to 30 units around the camera in x and y at z 10,
			// each with a life of 3.
			for (int i = 0; i < 100; i++)
			{
				GameObject newLarticle = (GameObject)Instantiate(masterScript.wtfLarticle);
				newLarticle.transform.position = new Vector3(transform.position.x + Random.Range(-30f, 30f), transform.position.y + Random.Range(-30f, 30f), 10f);
				newLarticle.GetComponent<Larticle>().moveDirection = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
				newLarticle.GetComponent<Larticle>().moveSpeed = Random.Range(19f, 29f);
				newLarticle.GetComponent<Larticle>().life = 3f;
			}
		}
		else
		{
			if (bgRect != null)
			{
				bgRect.col.a = 0.35f;
			}
		}
		
		// This camera's clear has already happened for this frame, so the colour chosen here
		// applies from the next clear.
		if (!invertColours)
		{
			camera.backgroundColor = camCol;
		}
		else
		{
			camera.backgroundColor = invCamCol;
		}
		
		//draw the background first
		if (bgRect != null)
		{
			bgRect.DrawNow(invertColours);
		}
		
		for (int i = 0; i < theTrails.Count; i++)
		{
			if (theTrails[i] == null)
			{
				theTrails.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < theTrails.Count; i++)
		{
			theTrails[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < inSceneTexts.Count; i++)
		{
			if (inSceneTexts[i] == null)
			{
				inSceneTexts.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < inSceneTexts.Count; i++)
		{
			inSceneTexts[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < theList.Count; i++)
		{
			if (theList[i] == null)
			{
				theList.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < theList.Count; i++)
		{
			theList[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < collects.Count; i++)
		{
			if (collects[i] == null)
			{
				collects.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < collects.Count; i++)
		{
			collects[i].DrawNow(invertColours);
		}
		
		
		if (leapfrogScript != null)
		{
			leapfrogScript.DrawNow(invertColours);
		}
		
		
		
		for(int i = 0; i < musicWaveList.Count; i++)
		{
			if (musicWaveList[i] == null)
			{
				musicWaveList.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < musicWaveList.Count; i++)
		{
			musicWaveList[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < larticles.Count; i++)
		{
			if (larticles[i] == null)
			{
				larticles.RemoveAt(i);
				i--;
			}
		}
		
		for(int i = 0; i < larticles.Count; i++)
		{
			larticles[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < orbs.Count; i++)
		{
			if (orbs[i] == null)
			{
				orbs.RemoveAt(i);
				i--;
			}
		}
		
		for(int i = 0; i < orbs.Count; i++)
		{
			// OrbScript.DrawNow takes no colour flag, unlike the other DrawNow calls.
			orbs[i].DrawNow();
		}
		
		
		if (playerScript != null)
		{
			playerScript.DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < rectList.Count; i++)
		{
			if (rectList[i] == null)
			{
				rectList.RemoveAt(i);
				i--;
			}
		}
		
		for(int i = 0; i < rectList.Count; i++)
		{
			rectList[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < texts.Count; i++)
		{
			if (texts[i] == null)
			{
				texts.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < texts.Count; i++)
		{
			texts[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < diagramsIcons.Count; i++)
		{
			if (diagramsIcons[i] == null)
			{
				diagramsIcons.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < diagramsIcons.Count; i++)
		{
			diagramsIcons[i].DrawNow(invertColours);
		}
		
		
		for(int i = 0; i < overlayRects.Count; i++)
		{
			if (overlayRects[i] == null)
			{
				overlayRects.RemoveAt(i);
				i--;
			}
		}
		
		for(int i = 0; i < overlayRects.Count; i++)
		{
			overlayRects[i].DrawNow(invertColours);
		}
		
		
		for (int i = 0; i < overlayDrawSelfs.Count; i++)
		{
			if (overlayDrawSelfs[i] == null)
			{
				overlayDrawSelfs.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < overlayDrawSelfs.Count; i++)
		{
			overlayDrawSelfs[i].DrawNow(invertColours);
		}
		
		
		for (int i = 0; i < overlayTexts.Count; i++)
		{
			if (overlayTexts[i] == null)
			{
				overlayTexts.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < overlayTexts.Count; i++)
		{
			overlayTexts[i].DrawNow(invertColours);
		}
		
		
		for (int i = 0; i < overlayOrbs.Count; i++)
		{
			if (overlayOrbs[i] == null)
			{
				overlayOrbs.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < overlayOrbs.Count; i++)
		{
			overlayOrbs[i].DrawNow();
		}
		
		
		// Restores the skybox clear that wtf mode switched off; like the background colour, it
		// takes effect on the next frame.
		if (!wtf)
		{
			camera.clearFlags = CameraClearFlags.Skybox;
		}
	}
}
