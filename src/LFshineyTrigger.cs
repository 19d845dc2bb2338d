/*
 * Passes itself to HitShiney on the LeapfrogScript of _LFMaster on every trigger entry and contact
 * frame, finding that object by name on each call.
 */
using UnityEngine;

public class LFshineyTrigger : MonoBehaviour {

	void OnTriggerStay(Collider other)
	{
		LeapfrogScript lfScript = GameObject.Find("_LFMaster").GetComponent<LeapfrogScript>();
    	lfScript.HitShiney(this);
	}
	void OnTriggerEnter(Collider other)
	{
		LeapfrogScript lfScript = GameObject.Find("_LFMaster").GetComponent<LeapfrogScript>();
    	lfScript.HitShiney(this);
	}
}
