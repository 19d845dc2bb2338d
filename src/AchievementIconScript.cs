/*
 * Shows an achievement icon as locked until AchievementScript reports achievementID unlocked, then
 * hides the lock graphic and shows every child of ICONPARTS. The swap happens once and is never
 * reversed.
 */
using UnityEngine;

public class AchievementIconScript : MonoBehaviour {
	public int achievementID;
	private bool isLocked = true;
	private DrawSelf lockedIcon;
	private DrawSelf[] iconBits;
	private AchievementScript achievementScript;
	// Use this for initialization
	void Start () {
		achievementScript = GameObject.Find ("_Achievements").GetComponent<AchievementScript>();
		lockedIcon = transform.Find ("LOCKEDICON").GetComponent<DrawSelf>();
		iconBits = new DrawSelf[transform.Find ("ICONPARTS").childCount];
		int i = 0;
		foreach(Transform child in transform.Find ("ICONPARTS")) {
			iconBits[i] = child.GetComponent<DrawSelf>();
			iconBits[i].draw = false;
			i++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This is polled every frame while locked; once isLocked turns false the check is skipped
		// for good.
		if (isLocked && achievementScript.IsUnlocked (achievementID)) {
			isLocked = false;
			lockedIcon.draw = false;
			for(int i = 0; i < iconBits.Length; i++) {
				iconBits[i].draw = true;
			}
		}
	}
}
