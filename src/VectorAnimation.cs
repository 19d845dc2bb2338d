/*
 * Loops through the frame objects as an animation by turning DrawSelf drawing on only for the
 * children of the current frame. Update advances one frame every 1/fps seconds and wraps back to
 * the first frame after the last.
 */
using UnityEngine;

public class VectorAnimation : MonoBehaviour {
	public GameObject[] frameObjects;
	public int fps = 25;
	private float changeTime;
	private int currentFrame;

	void Start () {
		changeTime = Time.time + 1.0f / fps;
		for(int f=0; f<frameObjects.Length;f++){
			foreach (Transform child in frameObjects[f].transform){
				child.GetComponent<DrawSelf>().draw=false;
			}
		}
		Redraw(currentFrame);
	}

	void Update () {
		if (Time.time > changeTime) {
			changeTime = Time.time + 1.0f / fps;
			currentFrame++;
			if(currentFrame>=frameObjects.Length){
				currentFrame=0;
			}
			Redraw(currentFrame);
		}
	}

	/// <summary>
	/// Hides every frame's children, then shows only those of showFrame, so a single frame is
	/// visible at a time.
	/// </summary>
	void Redraw(int showFrame){
		for(int f=0; f<frameObjects.Length;f++){
			foreach (Transform child in frameObjects[f].transform){
				child.GetComponent<DrawSelf>().draw=false;
			}
		}
		foreach (Transform child in frameObjects[showFrame].transform) {
			child.GetComponent<DrawSelf>().draw=true;
		}
	}

}
