using UnityEngine;

/// <summary>
/// An endurance level's Entrance or Exit. Reaching the Exit of its own level counts a portal,
/// places the next level and puts the player on that level's Entrance.
/// </summary>
public class PortalPad : MonoBehaviour {

	void Start () {
		EnduranceControl control = GameObject.Find ("_EnduranceControl").GetComponent<EnduranceControl> ();
		// The first level is placed before any portal counts, and the player starts where the
		// scene put it.
		if (control.portalsHit > 0 && transform.parent.GetComponent<EnduranceLevel> ().Entrance == this) {
			GameObject.Find ("Player").transform.position = transform.position;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name != "Player" || transform.parent.GetComponent<EnduranceLevel> ().Exit != this) {
			return;
		}
		EnduranceControl control = GameObject.Find ("_EnduranceControl").GetComponent<EnduranceControl> ();
		control.portalsHit++;
		AchievementScript achievementScript = GameObject.Find ("_Achievements").GetComponent<AchievementScript> ();
		if (control.portalsHit >= 30) {
			achievementScript.Unlock (11);
		}
		if (control.portalsHit >= 50) {
			achievementScript.Unlock (12);
		}
		if (control.portalsHit >= 70) {
			achievementScript.Unlock (13);
		}
		control.PlaceLevel ();
	}
}
