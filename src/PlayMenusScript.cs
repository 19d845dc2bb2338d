/*
 * Drives the in-level menu panel: every frame Update reads the mode string in menuToShow and
 * rewrites three button labels (A, B, C), their rectangles, a message panel and three medal rows.
 * Start and ReInitStartupStuff prepare the startup text and medal records from the game type, the
 * current level's progress and the selected speed class. Buttons are hit-tested by raycasting the
 * mouse against each rectangle's collider. An action fires only on a press followed by a release
 * over the same button. The chosen action is Play, Next, Resume, Restart or Quit, and each of
 * these hands control to MasterScript, PlayerScript or a scene load.
 */
using UnityEngine;

public class PlayMenusScript : MonoBehaviour {
	
	/// <summary>
	/// Update handles "NONE", "STARTUP", "PAUSE", "FINISH", "SURVIVALFINISH", "SURVIVALGAMEOVER"
	/// and "ENDURANCEGAMEOVER". This script never assigns the field. Any other value matches no
	/// branch, so the labels keep whatever was last written.
	/// </summary>
	public string menuToShow = "NONE";
	
	public GameObject speedClassUp;
	public DrawSelf speedClassUpDS;
	public VectorText speedClassText;
	public VectorText speedClassUIText;
	
	public GameObject speedClassDown;
	public DrawSelf speedClassDownDS;
	
	public VectorText scoreText;
	public DrawRect scoreBG;
	
	/// <summary>
	/// Start replaces this default in every game type, through ReInitStartupStuff or the survival
	/// and endurance branches.
	/// </summary>
	public string startupText = "YO YO YO HOMIES!";
	public string finishText = string.Empty;
	
	/// <summary>
	/// The three button labels are not inspector fields. Start looks them up by object name, so
	/// Update must not run before Start.
	/// </summary>
	VectorText textA;
	public DrawRect rectA;
	public DrawRect rectAoutline;
	
	VectorText textB;
	public DrawRect rectB;
	public DrawRect rectBoutline;
	
	VectorText textC;
	public DrawRect rectC;
	public DrawRect rectCoutline;
	
	/// <summary>
	/// Each flag is set by a press while hovering its button and checked on release. This lets a
	/// click that starts on one button and ends on another do nothing.
	/// </summary>
	bool pressedA;
	bool pressedB;
	bool pressedC;
	
	public bool fireworks;
	/// <summary>
	/// The countdown is in seconds and nothing here resets it. Fireworks can therefore hide the
	/// menu for at most four seconds in total over this component's lifetime.
	/// </summary>
	float fireworksTime = 4.0f;
	
	public TextAsset startupMessage;
	
	public GameObject tutorialPrefab;
	GameObject tutorialObj;
	
	MasterScript masterScript;
	PlayerProgress progressScript;
	
	public GameObject iconFinish;
	public GameObject iconShinies;
	public GameObject iconPerfect;
	
	public bool isRecordFinish;
	public bool isRecordShinies;
	public bool isRecordPerfect;

	public VectorText textFinish;
	public VectorText textShinies;
	public VectorText textPerfect;
	
	public string medalFinishText = string.Empty;
	public string medalShiniesText = string.Empty;
	public string medalPerfectText = string.Empty;
	
	/// <summary>
	/// Touches only direct children of go, and each child must carry a DrawSelf. A child without
	/// one makes GetComponent return null and the field access throw.
	/// </summary>
	void SetColours( GameObject go, Color col, bool draw )
	{
		foreach( Transform child in go.transform )
		{
			child.GetComponent<DrawSelf>().draw = draw;
			child.GetComponent<DrawSelf>().col = col;
		}
	}
	
	/// <summary>
	/// tutorialAvailable is set only in Start for level-based modes. tutorialActive becomes true on
	/// the first Play press at startup and false again on the second.
	/// </summary>
	bool tutorialAvailable;
	bool tutorialActive;
	
	public bool suggestSpeedChange;
	public bool idleMessage;
	
	/// <summary>
	/// The two manager lookups must come before ReInitStartupStuff, which reads both masterScript
	/// and progressScript.
	/// </summary>
	void Start () {
		
		rectAoutline.draw = false;
		rectBoutline.draw = false;
		rectCoutline.draw = false;
		
		SetColours(iconFinish, Color.white, false);
		SetColours(iconShinies, Color.white, false);
		SetColours(iconPerfect, Color.white, false);
		
		textFinish.displayText = string.Empty;
		textShinies.displayText = string.Empty;
		textPerfect.displayText = string.Empty;
		
		progressScript = GameObject.Find("_PlayerProgress").GetComponent<PlayerProgress>();
		masterScript = GameObject.Find("__Master").GetComponent<MasterScript>();
		
		textA = GameObject.Find("TextA").GetComponent<VectorText>();
		textB = GameObject.Find("TextB").GetComponent<VectorText>();
		textC = GameObject.Find("TextC").GetComponent<VectorText>();
		
		// Level-based modes get a level header and medal records. ENDURANCE and SURVIVAL instead
		// get fixed rule text, and their medal rows stay hidden as set above.
		if( masterScript.gameType != "SURVIVAL" && masterScript.gameType != "ENDURANCE" )
		{

			ReInitStartupStuff();
			
			if( tutorialPrefab != null || startupMessage != null )
			{
				if( masterScript.noTutorial == false )
				{
					tutorialAvailable = true;
				}
			}
		}else
		if( masterScript.gameType == "ENDURANCE" )
		{
				startupText = "=== ENDURANCE ===\n\n\n";
				startupText += "PORTALS ARE POINTS, HIT THEM.\n\n";
				startupText += "SPEED IS SLOWLY GOING UP.\n\n";
				startupText += "CRASH TO END IT ALL.\n\n\n\n";
				startupText += "TO WIN, NEVER GIVE UP.";
		}else
		{
			
			// Example: with survivalLevel 3 the text reads "=== LEVEL 3 ===" and "2 OF N LEVELS
			// SURVIVED.", where N is survivalTotalLevels. Level 1 gets the introduction text
			// instead.
			if( masterScript.survivalLevel > 1 )
			{
				startupText = "=== LEVEL "+masterScript.survivalLevel+" ===\n\n\n";
				startupText += (masterScript.survivalLevel-1) +" OF "+masterScript.survivalTotalLevels+" LEVELS SURVIVED.\n\n";
				startupText += masterScript.survivalLives +" LIVES REMAINING.\n\n";
				startupText += "\n\n...\n\n";
				string randomText = "ARE YOU READY?";
				// The integer overload of Random.Range excludes its upper bound, so it yields 0 to
				// 5 and every case is reachable. The initial value is only a fallback.
				switch( Random.Range(0, 6) )
				{
				case 0:
					randomText = "ARE YOU READY?";
					break;
				case 1:
					randomText = "PREPARE YOURSELF!";
					break;
				case 2:
					randomText = "DO YOUR BEST!";
					break;
				case 3:
					randomText = "GIVE IT YOUR ALL!";
					break;
				case 4:
					randomText = "DON'T BLINK!";
					break;
				case 5:
					randomText = "YOUR ENTIRE LIFE HAS BEEN\nLEADING UP TO THIS POINT,\n\nMAKE IT COUNT!";
					break;	
				}
				startupText += randomText;
			}else
			{
				startupText = "=== SURVIVAL MODE ===\n\n\n";
				startupText += "EVERY LEVEL IN THE GAME LIES BEFORE YOU.\n\n\n";
				startupText += "YOU HAVE 10 LIVES TO GET THROUGH THEM ALL.\n\n";
				startupText += "REPLENISH LIVES BY GETTING SHINIES AND GRAZING CORNERS.\n\n";
				startupText += "USING SLOWDOWN LOSES YOU SOME LIFE.\n\n\n...\n\n\n";
				startupText += "ARE YOU UP TO THE CHALLENGE?";
			}
		}
	}
	
	/// <summary>
	/// Builds the level header from currentLevelIndex, which is zero-based and shown plus one. For
	/// each of the three records it shows the best speed class or "NO RECORD", then colours the
	/// icon and text white when that record is at least the selected speed class and gray
	/// otherwise. Example: bestCompletedClass 3 with currentSpeedClass 5 shows "SPEED 3" in gray.
	/// Update calls this again after each speed change so the colours follow the new class.
	/// </summary>
	void ReInitStartupStuff()
	{
		startupText = "=== LEVEL " + (masterScript.currentLevelIndex+1) + " - " + progressScript.levels[masterScript.currentLevelIndex].levelName +" ===\n\n\n";
		if( progressScript.levels[masterScript.currentLevelIndex].bestCompletedClass > 0 )
		{
			textFinish.displayText = "FINISHED:\nSPEED " + progressScript.levels[masterScript.currentLevelIndex].bestCompletedClass;
		}else
		{
			textFinish.displayText = "FINISHED:\nNO RECORD";
		}
		
		if( progressScript.levels[masterScript.currentLevelIndex].bestCompletedClass >= masterScript.currentSpeedClass )
		{
			SetColours(iconFinish, Color.white, true);
			textFinish.col = Color.white;
		}else
		{
			SetColours(iconFinish, Color.gray, true);
			textFinish.col = Color.gray;
		}
		
		if( progressScript.levels[masterScript.currentLevelIndex].bestPerfectedClass > 0 )
		{
			textPerfect.displayText = "NO-CRASH:\nSPEED " + progressScript.levels[masterScript.currentLevelIndex].bestPerfectedClass;
		}else
		{
			textPerfect.displayText = "NO-CRASH:\nNO RECORD";
		}
		
		if( progressScript.levels[masterScript.currentLevelIndex].bestPerfectedClass >= masterScript.currentSpeedClass )
		{
			SetColours(iconPerfect, Color.white, true);
			textPerfect.col = Color.white;
		}else
		{
			SetColours(iconPerfect, Color.gray, true);
			textPerfect.col = Color.gray;
		}
		
		if( progressScript.levels[masterScript.currentLevelIndex].bestAllShiniesClass > 0 )
		{
			textShinies.displayText = "ALL-SHINIES:\nSPEED " + progressScript.levels[masterScript.currentLevelIndex].bestAllShiniesClass;
		}else
		{
			textShinies.displayText = "ALL-SHINIES:\nNO RECORD";
		}
		
		if( progressScript.levels[masterScript.currentLevelIndex].bestAllShiniesClass >= masterScript.currentSpeedClass )
		{
			SetColours(iconShinies, Color.white, true);
			textShinies.col = Color.white;
		}else
		{
			SetColours(iconShinies, Color.gray, true);
			textShinies.col = Color.gray;
		}
	}
	
	/// <summary>
	/// Order matters here. Outlines are cleared first, then the mode branch writes labels. The
	/// tutorial and fireworks overrides blank parts of that output, and the hit tests run last so
	/// they see this frame's rectangle draw flags.
	/// </summary>
	void Update () {
		// Always lock cursor if no menu displayed
		if( menuToShow == "NONE" )
		{
			Screen.showCursor = false;
			Screen.lockCursor = true;
		}else
		{
			Screen.showCursor = true;
			Screen.lockCursor = false;
		}
		
		// Outlines start hidden every frame. Only the button currently under the mouse turns its
		// own back on during the hit tests below.
		rectAoutline.draw= false;
		rectBoutline.draw= false;
		rectCoutline.draw= false;
		
		// Instantiate tutorialPrefab GameObject
		if( tutorialActive )
		{
			// The tutorial object is created once and placed at the score panel's parent, position
			// and rotation. Clearing startupText stops the panel text from drawing over it. With
			// no prefab, the startup message asset's text is shown instead; Start only sets
			// tutorialAvailable when the prefab or that message is assigned.
			if( tutorialPrefab != null && tutorialObj == null )
			{
				tutorialObj = (GameObject)Instantiate(tutorialPrefab);
				tutorialObj.transform.parent= scoreBG.transform.parent;
				tutorialObj.transform.localPosition = scoreBG.transform.localPosition;
				tutorialObj.transform.localEulerAngles = scoreBG.transform.localEulerAngles;
				startupText = string.Empty;
			}else
			if( tutorialPrefab == null )
			{
				// Runs every frame while the tutorial is active, so startupText keeps the message
				// asset's text even if something else overwrites it.
				startupText = startupMessage.text;
			}
		}

		// Speed Selection Buttons when specific levels
		if( masterScript.gameType != "SURVIVAL" && masterScript.gameType != "ENDURANCE" && menuToShow == "STARTUP" && tutorialActive == false )
		{
			// The up arrow is tested first, and the down arrow only when up is not hit. Both clamp
			// the speed class to 1 through 7. Pressing up at 7 leaves it at 7 but still re-applies
			// player speed and refreshes the medal colours.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit = new RaycastHit();
			if( speedClassUp.collider.Raycast(ray, out hit, 999) )
			{				
				speedClassUpDS.col = Color.yellow;
				if( masterScript.KeyPressed() )
				{
					masterScript.currentSpeedClass++;
					if( masterScript.currentSpeedClass > 7 )
					{
						masterScript.currentSpeedClass = 7;
					}	
					
					// The player is found by name on each press. Its speed settings are updated
					// before the medal records are recoloured for the new class.
					GameObject.Find("Player").GetComponent<PlayerScript>().SetSpeedStuff();
					
					ReInitStartupStuff();
				}
			}else
			{			
				speedClassUpDS.col = Color.white;	
				if( speedClassDown.collider.Raycast(ray, out hit, 999) )
				{
					speedClassDownDS.col = Color.yellow;
					if( masterScript.KeyPressed() )
					{
						masterScript.currentSpeedClass--;
						if( masterScript.currentSpeedClass < 1 )
						{
							masterScript.currentSpeedClass = 1;
						}
						
						GameObject.Find("Player").GetComponent<PlayerScript>().SetSpeedStuff();
						
						ReInitStartupStuff();
					}
				}else
				{
					speedClassDownDS.col = Color.white;
				}
			}
			speedClassText.displayText = masterScript.currentSpeedClass.ToString();
			speedClassUIText.displayText = "SET SPEED CLASS:";
		}else
		{
			// Outside level startup the arrows and their labels are hidden. The arrow hover
			// colours are not updated in that case.
			speedClassDownDS.draw = false;
			speedClassUpDS.draw = false;
			speedClassText.displayText = string.Empty;
			speedClassUIText.displayText = string.Empty;
		}
		
		
		
		if( menuToShow == "NONE" )
		{
			textA.displayText = string.Empty;
			rectA.draw = false;
			textB.displayText = string.Empty;
			rectB.draw = false;
			textC.displayText = string.Empty;
			rectC.draw = false;
			scoreText.displayText = string.Empty;
			scoreBG.draw = false;
			
			// Medal icons are hidden during play and their texts emptied. Reaching the STARTUP
			// branch does not restore them; only ReInitStartupStuff or the FINISH branch does.
			SetColours(iconFinish, Color.gray, false);
			SetColours(iconShinies, Color.gray, false);
			SetColours(iconPerfect, Color.gray, false);
			
			textFinish.displayText = string.Empty;
			textPerfect.displayText = string.Empty;
			textShinies.displayText = string.Empty;			
			
		}else
		if( menuToShow == "STARTUP" )
		{
			// In survival the same A and C buttons read "ROCK ON!" and "GIVE UP". Quit turns C
			// into ending the survival run.
			if( masterScript.gameType != "SURVIVAL" )
			{
				textA.displayText = "PLAY";
			}else
			{
				textA.displayText = "ROCK ON!";
			}
			rectA.draw = true;
			textB.displayText = string.Empty;
			rectB.draw = false;
			if( masterScript.gameType != "SURVIVAL" )
			{
				textC.displayText = "MENU";
			}else
			{
				textC.displayText = "GIVE UP";
			}
			rectC.draw = true;
			scoreText.displayText = startupText;
			scoreBG.draw = true;
		}else
		if( menuToShow == "PAUSE" )
		{	
			textA.displayText = "RESUME";
			rectA.draw = true;
			textB.displayText = "RESTART";
			rectB.draw = true;
			textC.displayText = "MENU";
			rectC.draw = true;
			
			// When both flags are set, the speed-change suggestion wins over the idle message.
			if( suggestSpeedChange == false && idleMessage == false )
			{
				scoreText.displayText = string.Empty;
				scoreBG.draw = false;
			}else
			if( suggestSpeedChange == true )
			{
				scoreText.displayText = "\nSORRY TO INTERRUPT, BUT YOU SEEM TO HAVE CRASHED\n\n";
				scoreText.displayText += "A FEW TIMES ON THIS LEVEL. THAT'S COOL, BUT IF\n\n";
				scoreText.displayText += "YOU WANT, YOU CAN TOTALLY RESTART AND CHANGE THE\n\n";
				scoreText.displayText += "SPEED CLASS. :)\n\n";
				scoreText.displayText += "\n\n\n";
				scoreText.displayText += "ALSO, IF YOU'D RATHER, YOU CAN QUIT TO THE MENU AND\n";
				scoreText.displayText += "TRY A DIFFERENT LEVEL.\n";
				scoreText.displayText += "\n\n\n";
				scoreText.displayText += "AGAIN, SORRY ABOUT THIS, I WONT DO IT AGAIN!\n";
				scoreBG.draw = true;
			}else
			if( idleMessage == true )
			{
				scoreText.displayText = "\nLOOKS LIKE YOU LEFT THE GAME FOR A BIT\n\n\n";
				scoreText.displayText += "YOU CRASHED A FEW TIMES WITHOUT PRESSING ANYTHING\n\n\n";
				scoreText.displayText += "I FIGURED I'D PAUSE FOR YOU, WE CAN CARRY ON WHEN\n\n";
				scoreText.displayText += "YOU'RE READY AGAIN. :)\n\n";
				scoreBG.draw = true;
			}
		}else
		if( menuToShow == "FINISH" )
		{	
			// For each record met at the selected class, the icon is white. If the matching
			// isRecord flag is set, it gets a new random colour every frame, which makes it
			// flicker. Records below the class are gray.
			if( progressScript.levels[masterScript.currentLevelIndex].bestCompletedClass >= masterScript.currentSpeedClass )
			{
				if( !isRecordFinish )
				{
					SetColours(iconFinish, Color.white, true);
				}else
				{
					SetColours(iconFinish, new Color(Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f)), true);
				}
			}else
			{
				SetColours(iconFinish, Color.gray, true);
			}
			
			if( progressScript.levels[masterScript.currentLevelIndex].bestAllShiniesClass >= masterScript.currentSpeedClass )
			{
				if( !isRecordShinies )
				{
					SetColours(iconShinies, Color.white, true);
				}else
				{
					SetColours(iconShinies, new Color(Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f)), true);
				}
			}else
			{
				SetColours(iconShinies, Color.gray, true);
			}
			
			if( progressScript.levels[masterScript.currentLevelIndex].bestPerfectedClass >= masterScript.currentSpeedClass )
			{
				if( !isRecordPerfect )
				{
					SetColours(iconPerfect, Color.white, true);
				}else
				{
					SetColours(iconPerfect, new Color(Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f)), true);
				}
			}else
			{
				SetColours(iconPerfect, Color.gray, true);
			}
			
			textFinish.displayText = medalFinishText;
			textPerfect.displayText = medalPerfectText;
			textShinies.displayText = medalShiniesText;
			
			// NEXT is hidden on the last level and, in demo builds, on index 20. The A handler
			// repeats this test, and the hidden rectangle also fails the rectA.draw check in the
			// hit test.
			if( masterScript.currentLevelIndex != masterScript.lastLevelIndex )
			{
				if( masterScript.demo == false || (masterScript.demo == true && masterScript.currentLevelIndex != 20 ) )
				{
					textA.displayText = "NEXT";
					rectA.draw = true;
				}else
				{
					textA.displayText = string.Empty;
					rectA.draw = false;
				}
			}else
			{
				textA.displayText = string.Empty;
				rectA.draw = false;
			}
			
			textB.displayText = "RESTART";

			rectB.draw = true;
			textC.displayText = "MENU";
			rectC.draw = true;
			scoreText.displayText = finishText;
			scoreBG.draw = true;
		}else
		if( menuToShow == "SURVIVALFINISH" )
		{	
			textA.displayText = string.Empty;
			rectA.draw = false;
			textB.displayText = "NEXT...";
			rectB.draw = true;
			textC.displayText = string.Empty;
			rectC.draw = false;
			scoreText.displayText = finishText;
			scoreBG.draw = true;
		}else
		if( menuToShow == "SURVIVALGAMEOVER" )
		{	
			textA.displayText = string.Empty;
			rectA.draw = false;
			textB.displayText = "MENU";
			rectB.draw = true;
			textC.displayText = string.Empty;
			rectC.draw = false;
			// Rebuilt every frame from current survival counters. A survivalLevel above
			// survivalTotalLevels counts as having cleared every level.
			finishText = "=== SURVIVAL OVER ===\n\n\n";
			if( masterScript.survivalLevel > masterScript.survivalTotalLevels )
			{
				finishText += "ALL "+masterScript.survivalTotalLevels +" LEVELS BESTED!\n\n";
				finishText += "DIED "+masterScript.survivalTotalDeaths+" TIMES.";
			}else
			{
				finishText += "SURVIVED "+(masterScript.survivalLevel-1)+" OF "+masterScript.survivalTotalLevels+" LEVELS.";
			}
			scoreText.displayText = finishText;
			scoreBG.draw = true;
		}else
		if( menuToShow == "ENDURANCEGAMEOVER" )
		{	
			textA.displayText = "AGAIN";
			rectA.draw = true;
			textB.displayText = string.Empty;
			rectB.draw = false;
			textC.displayText = "MENU";
			rectC.draw = true;
			finishText = "=== ENDURANCE OVER ===\n\n\n";
			// The endurance controller is looked up by name every frame this mode is shown.
			finishText += "SCORE: "+GameObject.Find("_EnduranceControl").GetComponent<EnduranceControl>().portalsHit+" PORTALS\n\n";
			finishText += "RECORD: "+masterScript.enduranceRecord+" PORTALS\n\n";
			scoreText.displayText = finishText;
			scoreBG.draw = true;
		}
		
		// Runs after the mode branch so it blanks the medal rows that Start and ReInitStartupStuff
		// filled, leaving room for the tutorial.
		if( tutorialActive && menuToShow == "STARTUP" )
		{
			SetColours(iconFinish, Color.gray, false);
			SetColours(iconShinies, Color.gray, false);
			SetColours(iconPerfect, Color.gray, false);
			
			textFinish.displayText = string.Empty;
			textPerfect.displayText = string.Empty;
			textShinies.displayText = string.Empty;		
		}
		
		
		// Fireworks override everything drawn above, including all buttons. They end after the
		// countdown or on a left click, whichever comes first.
		if( fireworks && fireworksTime > 0.0f )
		{
			fireworksTime-= Time.deltaTime;
			SetColours(iconFinish, Color.gray, false);
			SetColours(iconShinies, Color.gray, false);
			SetColours(iconPerfect, Color.gray, false);
			
			textFinish.displayText = string.Empty;
			textPerfect.displayText = string.Empty;
			textShinies.displayText = string.Empty;
			
			textA.displayText = string.Empty;
			rectA.draw = false;
			textB.displayText = string.Empty;
			rectB.draw = false;
			textC.displayText = string.Empty;
			rectC.draw = false;
			scoreText.displayText = string.Empty;
			scoreBG.draw = false;
			
			if( Input.GetKeyDown( KeyCode.Mouse0 ) )
			{
				fireworks = false;
			}
			
			if( fireworksTime <= 0.0f )
			{
				fireworks = false;
			}
			
		}
		
		// Skipped while fireworks are running, so no button can be triggered while they hide the
		// panel.
		if( menuToShow != "NONE" && fireworks == false )
		{	
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit = new RaycastHit();
			// Checking rectA.draw first keeps a hidden button from being hovered or clicked. Its
			// collider may still be in place.
			if( rectA.draw && rectA.gameObject.collider.Raycast(ray, out hit, 50) )
			{
				rectA.outlineCol = Color.yellow;
				textA.col = Color.yellow;
				rectAoutline.draw = rectA.draw;
				
				if( masterScript.KeyPressed() )
				{
					pressedA = true;
				}
				// The action fires on release only if the press also began over this button.
				if( masterScript.KeyReleased() && pressedA == true )
				{
					if( menuToShow == "STARTUP" )
					{
						Play();
					}else
					if( menuToShow == "PAUSE" )
					{
						Resume();
					}else
					if( menuToShow == "FINISH" )
					{
						if( masterScript.currentLevelIndex != masterScript.lastLevelIndex )
						{
							if( masterScript.demo == false || (masterScript.demo == true && masterScript.currentLevelIndex != 20 ) )
							{
								Next();
							}
						}
					}else		
					if( menuToShow == "ENDURANCEGAMEOVER" )
					{
						Restart();
					}	
				}
			}else
			{
				rectA.outlineCol = Color.white;
				textA.col = Color.white;
			}
			
			Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit2 = new RaycastHit();
			
			if( rectB.draw && rectB.gameObject.collider.Raycast(ray2, out hit2, 50) )
			{
				rectB.outlineCol = Color.yellow;
				textB.col = Color.yellow;
				rectBoutline.draw = rectB.draw;
				if(  masterScript.KeyPressed() )
				{
					pressedB = true;
				}
				if( masterScript.KeyReleased() && pressedB == true )
				{
					// Nothing happens for B at startup; the STARTUP branch hides B anyway.
					if( menuToShow == "STARTUP" )
					{
					}else
					if( menuToShow == "PAUSE" )
					{
						Restart();
					}else
					if( menuToShow == "FINISH" )
					{
						Restart();
					}else
					if( menuToShow == "SURVIVALGAMEOVER" )
					{
						Quit();
					}else
					if( menuToShow == "SURVIVALFINISH" )
					{
						masterScript.NextSurvivalLevel();
					}
				}
			}else
			{
				rectB.outlineCol = Color.white;
				textB.col = Color.white;
			}
			
			Ray ray3 = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit3 = new RaycastHit();
			
			if( rectC.draw && rectC.gameObject.collider.Raycast(ray3, out hit3, 50) )
			{
				rectC.outlineCol = Color.yellow;
				textC.col = Color.yellow;
				rectCoutline.draw = rectC.draw;
				if(  masterScript.KeyPressed() )
				{
					pressedC = true;
				}
				if(  masterScript.KeyReleased() && pressedC == true )
				{
					// C quits in every mode. Quit decides between ending a survival run and
					// loading the menu scene.
					Quit();
				}
			}else
			{
				rectC.outlineCol = Color.white;
				textC.col = Color.white;
			}
			
			
			// Runs after all three buttons have been checked. Any release, wherever it happens,
			// clears every pending press.
			if(  masterScript.KeyReleased() )
			{
				pressedA = false;
				pressedB = false;
				pressedC = false;
			}
			
		}
	}
	
	/// <summary>
	/// At startup with a tutorial available, the first press only switches the tutorial on and the
	/// game stays paused. The next press unpauses the game, clears tutorialActive and destroys the
	/// spawned tutorial object if one exists.
	/// </summary>
	void Play(){
		if( menuToShow != "STARTUP" )
		{
			GetComponent<PlayerScript>().Unpause();
		}else
		{
			if( tutorialAvailable && tutorialActive == false )
			{
				tutorialActive = true;
			}else
			{
				GetComponent<PlayerScript>().Unpause();
				tutorialActive = false;
				if( tutorialObj != null )
				{
					Destroy(tutorialObj);
				}
			}
		}
	}
	
	void Next()
	{
		masterScript.LoadNextLevel();
	}
	
	/// <summary>
	/// Clears the speed-change suggestion so it is not shown on the next pause. idleMessage is left
	/// unchanged.
	/// </summary>
	void Resume(){
		suggestSpeedChange = false;
		GetComponent<PlayerScript>().Unpause();
	}
	
	/// <summary>
	/// Endurance restarts by reloading its scene by name. All other modes reload the current level
	/// index through MasterScript.
	/// </summary>
	void Restart(){
		
		if( masterScript.gameType != "ENDURANCE" )
		{
			masterScript.LoadLevel( masterScript.currentLevelIndex );
		}else
		{
			Application.LoadLevel("EnduranceScene");
		}
	}
	
	/// <summary>
	/// In survival, quitting from any screen other than game over ends the run through
	/// MasterScript, for example "GIVE UP" at startup. From survival game over and in all other
	/// modes it loads the menu scene directly.
	/// </summary>
	void Quit(){
		if( masterScript.gameType == "SURVIVAL" && menuToShow != "SURVIVALGAMEOVER" )
		{
			masterScript.EndSurvival();
		}else
		{
			Application.LoadLevel("menu_scene");
		}
	}
}
