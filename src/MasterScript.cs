/*
 * Holds game-wide state that persists across scene loads: speed class, game mode, display options,
 * survival and endurance records, and shared input checks. Start marks it persistent, caches the
 * achievement and progress objects, then loads the menu. Most level, survival and endurance
 * methods read the progress object's levels array or call SaveProgress, so they need Start to have
 * run. A survival run passes through BeginSurvival, NextSurvivalLevel and SurvivalLoseLife until
 * EndSurvival stores the per-class records and saves.
 */
using UnityEngine;

public class MasterScript : MonoBehaviour {

	public string versionString = "SWIFT$STITCH RC";
	public int versionNumber = 1;
	public int subversionNumber = 0;
	public string buildtype = "STANDALONE";
	public string menuPoint = "MAIN";
	public string cruelCam = "";
	public string gameType = "NORMAL";
	public bool demo;
	public Resolution gameResolution;
	public bool gameFullscreen;
	public bool invertColours;
	public bool showGuideArcs;
	public bool showGuideLines;
	public bool musicTrail;
	public bool noCheckpoints;
	public bool wtf;
	public bool noTutorial;
	public GameObject wtfLarticle;
	public int survivalLives = 10, survivalLevel = 1;
	public int survivalNextLifeProgress;
	public int survivalTotalLevels = 1, survivalTotalDeaths = 1;
	/// <summary>
	/// Record slots start at values any real run beats: 9999 deaths so the first full clear sets
	/// it, and -1 levels so even zero cleared levels is recorded.
	/// </summary>
	public int recordDeathsS1 = 9999, recordLevelsS1 = -1;
	public int recordDeathsS2 = 9999, recordLevelsS2 = -1;
	public int recordDeathsS3 = 9999, recordLevelsS3 = -1;
	public int recordDeathsS4 = 9999, recordLevelsS4 = -1;
	public int recordDeathsS5 = 9999, recordLevelsS5 = -1;
	public int recordDeathsS6 = 9999, recordLevelsS6 = -1;
	public int recordDeathsS7 = 9999, recordLevelsS7 = -1;
	public int currentLevelIndex;
	public int lastLevelIndex;
	/// <summary>
	/// LineTrail ages points by deltaTime times timeWarp; LoadLevel and LoadNextLevel reset it to
	/// 1.
	/// </summary>
	public float timeWarp = 1;
	public string gameState = "INIT";
	public float camDist = 12;

	/// <summary>
	/// Classes 1 to 7 each pick a record slot in EndSurvival, and LevelSelectButton compares this
	/// against each level's stored best classes.
	/// </summary>
	public int currentSpeedClass = 1;
	public float topSpeed1 = 3;
	public float accelerationSpeed1 = 3.0f;
	public float topSpeed2 = 5.0f;
	public float accelerationSpeed2 = 5.0f;
	public float topSpeed3 = 7.0f;
	public float accelerationSpeed3 = 7.0f;
	public float topSpeed4 = 10.0f;
	public float accelerationSpeed4 = 10.0f;
	public float topSpeed5 = 15.0f;
	public float accelerationSpeed5 = 15.0f;
	public float topSpeed6 = 20.0f;
	public float accelerationSpeed6 = 20.0f;
	public float topSpeed7 = 30.0f;
	public float accelerationSpeed7 = 30.0f;

	PlayerProgress progressScript;
	AchievementScript achievementScript;

	public int enduranceRecord;

	public void BeginEndurance(){
		gameType = "ENDURANCE";
		Application.LoadLevel("EnduranceScene");
	}

	public void EnduranceCrash(){
		// Keeps the highest portalsHit seen, then saves before the player object ends the run.
		if (enduranceRecord < GameObject.Find ("_EnduranceControl").GetComponent<EnduranceControl> ().portalsHit) {
			enduranceRecord = GameObject.Find ("_EnduranceControl").GetComponent<EnduranceControl> ().portalsHit;
		}
		
		progressScript.SaveProgress ();
		GameObject.Find ("Player").GetComponent<PlayerScript> ().EndEndurance ();
	}

	public void BeginSurvival(){
		gameType = "SURVIVAL";
		survivalLives = 10;
		survivalLevel = 1;
		survivalNextLifeProgress = 0;
		// survivalLevel is one-based while level indexes are zero-based: level n loads index n-1,
		// so the run walks the levels array in order.
		survivalTotalLevels = progressScript.levels.Length;
		survivalTotalDeaths = 0;
		LoadLevel (0);
	}

	public void NextSurvivalLevel(){

		// These checks run before the increment, so they count the level just finished. Finishing
		// level 42 at class 5 or higher unlocks 21 through 24 together.
		if (survivalLevel >= 14) {
			achievementScript.Unlock(21);
		}
		if (survivalLevel >= 28) {
			achievementScript.Unlock(22);
		}
		if (survivalLevel >= 42) {
			achievementScript.Unlock(23);
			if(currentSpeedClass >= 5){
				achievementScript.Unlock(24);
			}
		}

		survivalLevel ++;
		// With 50 levels, finishing level 50 makes survivalLevel 51, which ends the run with 50
		// levels cleared.
		if (survivalLevel > survivalTotalLevels) {
			EndSurvival ();
		} else {
			LoadLevel (survivalLevel-1);
		}
	}

	public void AddSurvivalLives(int lifeAddition){
		survivalLives += lifeAddition;
		// Lives cap at 20, and reaching 20, even through clamping, unlocks achievement 20.
		if (survivalLives > 20) {
			survivalLives = 20;
		}
		if (survivalLives == 20) {
			achievementScript.Unlock(20);
		}
	}

	public void SurvivalLoseLife(){
		survivalLives --;
		// The run ends only below zero, so a player at 0 lives keeps playing; from 10 lives it
		// takes 11 losses.
		if (survivalLives < 0) {
			EndSurvival();
		}
	}

	public void EndSurvival(){
		// survivalLevel-1 is the count of levels cleared, so dying on level 5 records 4. A class
		// outside 1 to 7 changes no record but still saves.
		switch (currentSpeedClass) {
		case 1:
			if(survivalLevel-1 > recordLevelsS1){
				recordLevelsS1 = survivalLevel-1;
			}
			// The fewest-deaths record only counts for a run that cleared every level.
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS1){
				recordDeathsS1 = survivalTotalDeaths;
			}
			break;
		case 2:
			if(survivalLevel-1 > recordLevelsS2){
				recordLevelsS2 = survivalLevel-1;
			}
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS2){
				recordDeathsS2 = survivalTotalDeaths;
			}
			break;
		case 3:
			if(survivalLevel-1 > recordLevelsS3){
				recordLevelsS3 = survivalLevel-1;
			}
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS3){
				recordDeathsS3 = survivalTotalDeaths;
			}
			break;
		case 4:
			if(survivalLevel-1 > recordLevelsS4){
				recordLevelsS4 = survivalLevel-1;
			}
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS4){
				recordDeathsS4 = survivalTotalDeaths;
			}
			break;
		case 5:
			if(survivalLevel-1 > recordLevelsS5){
				recordLevelsS5 = survivalLevel-1;
			}
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS5){
				recordDeathsS5 = survivalTotalDeaths;
			}
			break;
		case 6:
			if(survivalLevel-1 > recordLevelsS6){
				recordLevelsS6 = survivalLevel-1;
			}
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS6){
				recordDeathsS6 = survivalTotalDeaths;
			}
			break;
		case 7:
			if(survivalLevel-1 > recordLevelsS7){
				recordLevelsS7 = survivalLevel-1;
			}
			if(survivalLevel-1 >= progressScript.levels.Length && survivalTotalDeaths < recordDeathsS7){
				recordDeathsS7 = survivalTotalDeaths;
			}
			break;
		}

		progressScript.SaveProgress ();
		GameObject.Find ("Player").GetComponent<PlayerScript> ().EndSurvival ();
	}

	void Start () {

		// Keeps this object through the scene loads that LoadLevel and the mode methods trigger.
		DontDestroyOnLoad (this);
		achievementScript = GameObject.Find ("_Achievements").GetComponent<AchievementScript> ();
		progressScript = GameObject.Find ("_PlayerProgress").GetComponent<PlayerProgress> ();

		// The last valid index into the levels array.
		lastLevelIndex = progressScript.levels.Length - 1;
		gameState = "TITLESCREEN";
		Application.LoadLevel ("menu_scene");

		gameResolution.width = 800;
		gameResolution.height = 600;
		gameFullscreen = false;
	}

	public void LoadLevel(int levelIndex){
		timeWarp = 1;
		currentLevelIndex = levelIndex;
		// levelIndex must lie within the levels array; the scene loaded is that entry's sceneName.
		Application.LoadLevel (progressScript.levels [levelIndex].sceneName);
	}

	public void LoadNextLevel(){
		timeWarp = 1;
		// Steps from the current index, so currentLevelIndex must be below lastLevelIndex.
		currentLevelIndex ++;
		Application.LoadLevel (progressScript.levels [currentLevelIndex].sceneName);
	}

	/// <summary>
	/// True while any of z, x, left shift, space, left mouse or joystick button 0 is down.
	/// </summary>
	public bool KeyHeld(){
		bool yes = false;
		if(Input.GetKey ("z")){ yes = true; }
		if(Input.GetKey ("x")){ yes = true; }
		if(Input.GetKey ("left shift")){ yes = true; }
		if(Input.GetKey ("space")){ yes = true; }
		if(Input.GetKey ("mouse 0")){ yes = true; }
		if(Input.GetKey ("joystick button 0")){ yes = true; }
		return yes;
	}

	public bool KeyPressed(){
		// Only a left mouse click counts as a press, while KeyHeld and KeyReleased accept all six
		// inputs.
		return (Input.GetKeyDown ("mouse 0") );
	}

	public bool KeyReleased(){
		bool yes = false;
		if(Input.GetKeyUp ("z")){ yes = true; }
		if(Input.GetKeyUp ("x")){ yes = true; }
		if(Input.GetKeyUp ("left shift")){ yes = true; }
		if(Input.GetKeyUp ("space")){ yes = true; }
		if(Input.GetKeyUp ("mouse 0")){ yes = true; }
		if(Input.GetKeyUp ("joystick button 0")){ yes = true; }
		return yes;
	}
}
