/*
 * Stores player progress and settings in Unity's PlayerPrefs. Per-level best classes live in this
 * object's levels array, while survival records, the endurance record and the options are copied
 * into the shared MasterScript. Start keeps the object alive across scene loads, finds the
 * "__Master" object and then loads everything. SaveProgress writes the same keys back, so the load
 * and save lists must stay in step. CheckAchievements reads the levels array and unlocks numbered
 * achievements on the "_Achievements" object when every level meets a threshold.
 */
using UnityEngine;

public class PlayerProgress : MonoBehaviour
{
	/// <summary>
	/// Saved and loaded by array index, so the order of this array decides which stored values each
	/// level receives.
	/// </summary>
	public LevelData[] levels;
	/// <summary>
	/// Found by name in Start and then written by LoadAllData and read by SaveProgress, so both
	/// depend on Start having run first.
	/// </summary>
	MasterScript masterScript;	
	/// <summary>
	/// Stored as 1 or 0 under "SPEEDCHANGESUGGESTED" alongside the other options.
	/// </summary>
	public bool shownSpeedChangeSuggestion;
	
	void Start()
	{
		// Keeps the GameObject holding this component alive when a new scene loads, so the loaded
		// values stay available.
		DontDestroyOnLoad(this);
		//	Get the other game managers:
		masterScript = GameObject.Find("__Master").GetComponent<MasterScript>();
		
		// LoadAllData writes straight into masterScript, so it must run after the lookup above; if
		// "__Master" is missing, GetComponent is called on null and Start throws before anything
		// loads.
		LoadAllData();
	}
	
	void LoadAllData()
	{
		for (int l=0; l<levels.Length; l++)
		{
			// Keys are built from the index, so level 2 reads "Lev2_FinishSpeed"; a level with
			// nothing stored starts at class 0.
			levels[l].bestCompletedClass = PlayerPrefs.GetInt("Lev"+l.ToString()+"_FinishSpeed",0);
			levels[l].bestPerfectedClass = PlayerPrefs.GetInt("Lev"+l.ToString()+"_PerfectSpeed",0);
			levels[l].bestAllShiniesClass = PlayerPrefs.GetInt("Lev"+l.ToString()+"_ShinySpeed",0);
		}
		// Flags are stored as ints and only a stored 1 reads as true, so any other stored value
		// gives false.
		shownSpeedChangeSuggestion = PlayerPrefs.GetInt("SPEEDCHANGESUGGESTED",0)==1;
		//	Survival records:
		masterScript.recordDeathsS1 = PlayerPrefs.GetInt("SurvivalDeaths_S1",9999);
		// When no key exists, survival records start at 9999 deaths and -1 levels rather than
		// zero, and the same pair of defaults repeats for each of the seven slots.
		masterScript.recordLevelsS1 = PlayerPrefs.GetInt("SurvivalLevels_S1",-1);
		masterScript.recordDeathsS2 = PlayerPrefs.GetInt("SurvivalDeaths_S2",9999);
		masterScript.recordLevelsS2 = PlayerPrefs.GetInt("SurvivalLevels_S2",-1);
		masterScript.recordDeathsS3 = PlayerPrefs.GetInt("SurvivalDeaths_S3",9999);
		masterScript.recordLevelsS3 = PlayerPrefs.GetInt("SurvivalLevels_S3",-1);
		masterScript.recordDeathsS4 = PlayerPrefs.GetInt("SurvivalDeaths_S4",9999);
		masterScript.recordLevelsS4 = PlayerPrefs.GetInt("SurvivalLevels_S4",-1);
		masterScript.recordDeathsS5 = PlayerPrefs.GetInt("SurvivalDeaths_S5",9999);
		masterScript.recordLevelsS5 = PlayerPrefs.GetInt("SurvivalLevels_S5",-1);
		masterScript.recordDeathsS6 = PlayerPrefs.GetInt("SurvivalDeaths_S6",9999);
		masterScript.recordLevelsS6 = PlayerPrefs.GetInt("SurvivalLevels_S6",-1);
		masterScript.recordDeathsS7 = PlayerPrefs.GetInt("SurvivalDeaths_S7",9999);
		masterScript.recordLevelsS7 = PlayerPrefs.GetInt("SurvivalLevels_S7",-1);
		masterScript.enduranceRecord = PlayerPrefs.GetInt("EnduranceRecord",0);
		
		//	Settings:
		masterScript.invertColours = PlayerPrefs.GetInt("InvertCols",0)==1;
		// Guide arcs and guide lines default to on, unlike the other flags, which default to off.
		masterScript.showGuideArcs = PlayerPrefs.GetInt("GuideArcs",1)==1;
		masterScript.showGuideLines = PlayerPrefs.GetInt("GuideLines",1)==1;
		masterScript.musicTrail = PlayerPrefs.GetInt("MusicTrail",0)==1;
		// Kept as a string rather than a flag, and it is empty when no key is stored.
		masterScript.cruelCam = PlayerPrefs.GetString("CruelCam",string.Empty);
		masterScript.noCheckpoints = PlayerPrefs.GetInt("NoCheckpoints",0)==1;
		masterScript.wtf = PlayerPrefs.GetInt("WTF",0)==1;
		masterScript.noTutorial = PlayerPrefs.GetInt("NOTUT",0)==1;
		masterScript.camDist = PlayerPrefs.GetFloat("CamDist",12f);
		// Camera distance falls back to 12 and the speed class to 4 on a fresh save.
		masterScript.currentSpeedClass = PlayerPrefs.GetInt("SpeedClass",4); //	4 is: normal speed
		
		//	Resolution:
		string resolutionString = string.Empty;
		
		if (resolutionString!=string.Empty)
		{
			bool xAssigned = false;
			bool yAssigned  = false;
			string tmpString = string.Empty;
			bool full = false;
			int xRes=800,yRes=600;
			
			for (int i=0; i<resolutionString.Length; i++)
			{
				if (resolutionString.Substring(i,1)==",")
				{
					if (tmpString=="f")
						full = true;
					else
					{
						if (!xAssigned)
						{
							xAssigned = true;
							xRes = StringToInt(tmpString);
						}
						else if (!yAssigned)
						{
							yAssigned = true;
							yRes = StringToInt(tmpString);
						}
					}
					tmpString = string.Empty;
				}
				else
					tmpString += resolutionString.Substring(i,1);
			}
			if (tmpString=="f")
				full = true;
			else
			{
				if (!xAssigned)
				{
					xAssigned = true;
					xRes = StringToInt(tmpString);
				}
				else if (!yAssigned)
				{
					yAssigned = true;
					yRes = StringToInt(tmpString);
				}
			}
			
			if (xAssigned && yAssigned!=false)
			{
				//	Proceed as normal:
				masterScript.gameFullscreen = full;
				masterScript.gameResolution.width = xRes;
				masterScript.gameResolution.height = yRes;
			}
			else
				print("SwiftStitch_Resolution.txt does not contain complete resolution information");
		}
	}
	
	int StringToInt(string theStr)
	{
		return System.Convert.ToInt32(theStr.Trim(),new System.Globalization.CultureInfo("en-US"));
	}
	
	
	/// <summary>
	/// Writes back every PlayerPrefs key that LoadAllData reads; if called before Start has set
	/// masterScript, it fails at the first masterScript read, after the level keys are already
	/// written.
	/// </summary>
	public void SaveProgress()
	{
		for (int l=0; l<levels.Length; l++)
		{
			PlayerPrefs.SetInt("Lev"+l.ToString()+"_FinishSpeed",levels[l].bestCompletedClass);
			PlayerPrefs.SetInt("Lev"+l.ToString()+"_PerfectSpeed",levels[l].bestPerfectedClass);
			PlayerPrefs.SetInt("Lev"+l.ToString()+"_ShinySpeed",levels[l].bestAllShiniesClass);
		}
		
		PlayerPrefs.SetInt("SurvivalDeaths_S1",masterScript.recordDeathsS1);
		PlayerPrefs.SetInt("SurvivalLevels_S1",masterScript.recordLevelsS1);
		PlayerPrefs.SetInt("SurvivalDeaths_S2",masterScript.recordDeathsS2);
		PlayerPrefs.SetInt("SurvivalLevels_S2",masterScript.recordLevelsS2);
		PlayerPrefs.SetInt("SurvivalDeaths_S3",masterScript.recordDeathsS3);
		PlayerPrefs.SetInt("SurvivalLevels_S3",masterScript.recordLevelsS3);
		PlayerPrefs.SetInt("SurvivalDeaths_S4",masterScript.recordDeathsS4);
		PlayerPrefs.SetInt("SurvivalLevels_S4",masterScript.recordLevelsS4);
		PlayerPrefs.SetInt("SurvivalDeaths_S5",masterScript.recordDeathsS5);
		PlayerPrefs.SetInt("SurvivalLevels_S5",masterScript.recordLevelsS5);
		PlayerPrefs.SetInt("SurvivalDeaths_S6",masterScript.recordDeathsS6);
		PlayerPrefs.SetInt("SurvivalLevels_S6",masterScript.recordLevelsS6);
		PlayerPrefs.SetInt("SurvivalDeaths_S7",masterScript.recordDeathsS7);
		PlayerPrefs.SetInt("SurvivalLevels_S7",masterScript.recordLevelsS7);
		PlayerPrefs.SetInt("EnduranceRecord",masterScript.enduranceRecord);
		
		// Saving achievements is handed to the AchievementScript on "_Achievements", which is
		// looked up by name on every call.
		GameObject.Find("_Achievements").GetComponent<AchievementScript>().SaveAchievements();
		
		//	Options:
		if (masterScript.invertColours)	PlayerPrefs.SetInt("InvertCols",1);
		else							PlayerPrefs.SetInt("InvertCols",0);
		// Each flag is written as 1 or 0 to match the ==1 test used on load.
		if (masterScript.showGuideArcs)	PlayerPrefs.SetInt("GuideArcs",1);
		else							PlayerPrefs.SetInt("GuideArcs",0);
		if (masterScript.showGuideLines)PlayerPrefs.SetInt("GuideLines",1);
		else							PlayerPrefs.SetInt("GuideLines",0);
		if (masterScript.musicTrail)	PlayerPrefs.SetInt("MusicTrail",1);
		else							PlayerPrefs.SetInt("MusicTrail",0);
		PlayerPrefs.SetString("CruelCam",masterScript.cruelCam);
		if (masterScript.noCheckpoints)	PlayerPrefs.SetInt("NoCheckpoints",1);
		else							PlayerPrefs.SetInt("NoCheckpoints",0);
		if (masterScript.wtf)			PlayerPrefs.SetInt("WTF",1);
		else							PlayerPrefs.SetInt("WTF",0);
		if (masterScript.noTutorial)	PlayerPrefs.SetInt("NOTUT",1);
		else							PlayerPrefs.SetInt("NOTUT",0);
		if (shownSpeedChangeSuggestion)
			PlayerPrefs.SetInt("SPEEDCHANGESUGGESTED",1);
		else
			PlayerPrefs.SetInt("SPEEDCHANGESUGGESTED",0);
		PlayerPrefs.SetFloat("CamDist",masterScript.camDist);
		PlayerPrefs.SetInt("SpeedClass",masterScript.currentSpeedClass);
	}
	
	/// <summary>
	/// There is no range check, so an index outside the levels array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public LevelData GetLevelData(int levelIndex)
	{
		return levels[levelIndex];
	}
	
	//	Achievements:
	public void CheckAchievements()
	{
		//	Speed-Class Achievements:
		bool allLevelsCompletedMellowSpeed = true;
		// Each loop starts its flag as true and clears it if any level falls short; achievements 0
		// to 3 need every bestCompletedClass above 0, at least 4, at least 6 and at least 7 in
		// turn, so one level at class 5 still allows 0 and 1 but blocks 2 and 3.
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestCompletedClass<=0)
				allLevelsCompletedMellowSpeed = false;
		// With an empty levels array every flag stays true, so all eight Unlock calls run.
		if (allLevelsCompletedMellowSpeed)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(0);
		bool allLevelsCompletedNormSpeed = true;
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestCompletedClass<4)
				allLevelsCompletedNormSpeed = false;
		if (allLevelsCompletedNormSpeed)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(1);
		bool allLevelsCompletedHighSpeed = true;
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestCompletedClass<6)
				allLevelsCompletedHighSpeed = false;
		if (allLevelsCompletedHighSpeed)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(2);
		bool allLevelsCompletedHyperSpeed = true;
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestCompletedClass<7)
				allLevelsCompletedHyperSpeed = false;
		if (allLevelsCompletedHyperSpeed)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(3);
		
		//	Special-Class Achievements:
		bool allLevelsCompletedAllShinies = true;
		// Achievement 4 needs a nonzero bestAllShiniesClass on every level, and achievement 5
		// below needs a nonzero bestPerfectedClass on every level.
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestAllShiniesClass<=0)
				allLevelsCompletedAllShinies = false;
		if (allLevelsCompletedAllShinies)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(4);
		
		bool allLevelsCompletedClean = true;
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestPerfectedClass<=0)
				allLevelsCompletedClean = false;
		if (allLevelsCompletedClean)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(5);

		//	One 'overall' achievement for cleaning AND getting all pickups:
		bool allLevelsCompletedCleanShinies = true;
		// Requires both classes above 0 on each level, which holds exactly when achievements 4 and
		// 5 both hold.
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestPerfectedClass<=0 || levels[i].bestAllShiniesClass<=0)
				allLevelsCompletedCleanShinies = false;
		if (allLevelsCompletedCleanShinies)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(6);
		
		bool allLevelsCompletedHyperSpeedCleanShinies = true;
		// Achievement 7 raises both per-level thresholds to at least 6, so a level at 6 perfected
		// but 5 shiny blocks it.
		for (int i=0; i<levels.Length; i++)
			if (levels[i].bestPerfectedClass<6 || levels[i].bestAllShiniesClass<6)
				allLevelsCompletedHyperSpeedCleanShinies = false;
		if (allLevelsCompletedHyperSpeedCleanShinies)
			GameObject.Find("_Achievements").GetComponent<AchievementScript>().Unlock(7);
	}
}
