/*
 * Calls lfScript.FootCrash with its a flag on every trigger entry and on every frame of contact
 * with any collider.
 */
using UnityEngine;

public class LFfootTrigger : MonoBehaviour {

	public LeapfrogScript lfScript;
	public bool a = true;
	void OnTriggerStay(Collider other)
	{
    	lfScript.FootCrash(a);
	}
	
	void OnTriggerEnter(Collider other)
	{
    	lfScript.FootCrash(a);
	}
}
