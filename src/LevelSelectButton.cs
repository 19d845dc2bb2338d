/*
 * Drives one level icon on the select screen. Each frame it raycasts the mouse against its own
 * collider, recolours and relabels the icon, and starts the level on a click. It also shows
 * markers by comparing the level's stored best classes with the current speed class. Start fetches
 * the level data from PlayerProgress by levelIndex, so that index must be set beforehand.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {
	public int levelIndex;
	public GameObject zeIcon;
	public GameObject zeHighlightIcon;
	DrawSelf vectorDisplayObj;
	DrawSelf vectorHighlightDisplayObj;
	public VectorText iconText;
	public VectorText completedText, perfectedText, shiniesText;
	
	MasterScript masterScript;
	LevelData thisLevel;

	void Start () {
		
		masterScript = GameObject.Find ("__Master").GetComponent<MasterScript> ();
		thisLevel = GameObject.Find ("_PlayerProgress").GetComponent<PlayerProgress> ().GetLevelData (levelIndex);
		
		vectorDisplayObj = zeIcon.GetComponent<DrawSelf> ();
		vectorHighlightDisplayObj = zeHighlightIcon.GetComponent<DrawSelf>();

		iconText.displayText = thisLevel.levelName;
	}

	void Update () {

		bool mouseInHere = false;

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		if (collider.Raycast (ray, out hit, 999)) {
			mouseInHere = true;
			Color col = Color.yellow;
			// Indexes above 20 are locked when demo is set. They show half transparent on hover
			// and grey otherwise, read NOT IN DEMO, and ignore clicks.
			if (masterScript.demo && levelIndex > 20){
				col.a = 0.5f;
			}
			vectorDisplayObj.col = col;
			completedText.col = col;
			perfectedText.col = col;
			shiniesText.col = col;
			iconText.col = col;
			vectorHighlightDisplayObj.col = Color.white;

			iconText.displayText = thisLevel.levelName;
			if (masterScript.demo && levelIndex > 20) {
				iconText.displayText = "NOT IN DEMO";
				iconText.fontSize = 0.14f;
			}

			if (masterScript.KeyPressed ()) {
				if (!masterScript.demo || (levelIndex <= 20)) {
					masterScript.gameType = "NORMAL";
					masterScript.LoadLevel (levelIndex);
				}
			}
		}
		else{
			Color col = Color.white;
			if (masterScript.demo && levelIndex > 20) {
				col = Color.gray;
			}
			vectorDisplayObj.col = col;
			completedText.col = col;
			perfectedText.col = col;
			shiniesText.col = col;
			iconText.col = col;
			vectorHighlightDisplayObj.col = Color.black;

			// Unhovered icons show a one-based number, so levelIndex 0 reads 1. fontSize is reset
			// here because the demo hover label shrinks it.
			iconText.displayText = (levelIndex+1).ToString();
			iconText.fontSize = 0.2f;
		}

		// A marker appears once the stored best class reaches the current class: a best of 3 with
		// current class 2 shows it, and a best of 1 does not. It shows as a dash unless hovered,
		// and as an empty string below the class.
		if (thisLevel.bestCompletedClass >= masterScript.currentSpeedClass) {
			if (mouseInHere){completedText.displayText = "¨";} else {completedText.displayText = "-";}
		} else {
			completedText.displayText = "";
		}
		
		if (thisLevel.bestPerfectedClass >= masterScript.currentSpeedClass) {
			if (mouseInHere){perfectedText.displayText = "O";} else {perfectedText.displayText = "-";}
		} else {
			perfectedText.displayText = "";
		}
		
		if (thisLevel.bestAllShiniesClass >= masterScript.currentSpeedClass) {
			if (mouseInHere){shiniesText.displayText = "$";} else {shiniesText.displayText = "-";}
		} else {
			shiniesText.displayText = "";
		}
	}

}
