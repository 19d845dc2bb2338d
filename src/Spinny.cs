/*
 * Rotates its object each frame by spinVars, in degrees per second about each axis.
 */
using UnityEngine;

public class Spinny : MonoBehaviour {
	public Vector3 spinVars;

	void Update () {
		transform.Rotate(spinVars.x*Time.deltaTime,spinVars.y*Time.deltaTime,spinVars.z*Time.deltaTime);
	}
}
