/*
 * Simulates one falling, bouncing particle with a trail of recent positions, advanced by calling
 * LFarticleUpdate once per frame.
 */
using UnityEngine;
using System.Collections.Generic;

internal class LFarticle {	
	public bool flashy = false;
	public List<Vector3> trail;
	public List<float> times;
	public Color col = Color.white;
	public Vector3 moveDir = Vector3.up;
	public float trailTime = 0.4f;
	public float life = 4.0f;
	public Vector3 pos = Vector3.zero;
	
	void AddPoint() {
		if(trail == null) {
			trail = new List<Vector3>();
			times = new List<float>();
		}
		trail.Add(pos);
		times.Add(Time.time);
	}
	
	public void LFarticleUpdate() {
		life-=Time.deltaTime;
		if(life > 0) {
			// Gravity adds 40 units per second squared downward, while x and z shrink at half
			// their value per second.
			moveDir.y -= 40.0f*Time.deltaTime;
			moveDir.x -= (moveDir.x - moveDir.x*0.5f) * Time.deltaTime;
			moveDir.z -= (moveDir.z - moveDir.z*0.5f) * Time.deltaTime;
			pos += moveDir * Time.deltaTime;
			if(pos.y<0.0f) {
				pos.y = 0.0f;
				moveDir.y *= -0.8f;
			}
			AddPoint();
		}
		// Once life runs out no new points are added, so the trail drains to empty.
		if(trail != null) {
			for(int i = 0; i < trail.Count; i++) {
				if(Time.time - times[i] > trailTime) {
					trail.RemoveAt(i);
					times.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
