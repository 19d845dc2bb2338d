/*
 * Keeps a table of 27 achievements, stores their unlocked flags in PlayerPrefs, and shows a
 * sliding popup for each new unlock. Start builds the table and then loads the saved flags, so
 * Start must have run before IsUnlocked, Unlock or the getters are used. Unlock sets a flag, asks
 * PlayerProgress to save, queues the index, and then checks whether index 25 is now earned. Update
 * shows queued popups one at a time through an idle, APPEAR and DISAPPEAR cycle, and also watches
 * for a click on pixel (1,1).
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementScript : MonoBehaviour {
	/// <summary>
	/// Achievement is a struct, so fields are changed through achievements[i] directly. Changing a
	/// copy held in a local variable would leave the array untouched.
	/// </summary>
	private struct Achievement {
		public string name;
		public string popupName;
		public string description;
		public bool unlocked;
	}
	/// <summary>
	/// Indexed by achievement index, so there must be an icon prefab for every index that can be
	/// queued for a popup.
	/// </summary>
	public GameObject[] achIcons;
	private Achievement[] achievements;
	/// <summary>
	/// FIFO of achievement indices waiting for a popup. It is created on the first unlock and stays
	/// null until then.
	/// </summary>
	private List<int> notifyList;
	private int currentNotification;
	private float notificationTime;
	/// <summary>
	/// Empty means idle; "APPEAR" and "DISAPPEAR" are the two sliding phases that Update checks
	/// for.
	/// </summary>
	private string notificationStage = string.Empty;
	public GameObject achievementWindow;
	public VectorText achievementTitleText;
	private GameObject notifyIcon;
	public void SaveAchievements() {
		for(int i  = 0; i < achievements.Length; i++) {
			if (achievements[i].unlocked) {
				// Each flag is stored under the key "Achievement" followed by its index, which is
				// the same key LoadAchievements reads.
				PlayerPrefs.SetInt ("Achievement"+i.ToString(), 1);
			} else {
				PlayerPrefs.SetInt ("Achievement"+i.ToString(), 0);
			}
		}
	}
	private void LoadAchievements() {
		for(int i  = 0; i < achievements.Length; i++) {
			// A missing key defaults to 0, so a fresh install starts fully locked. Any stored
			// value other than 1 also reads as locked.
			achievements[i].unlocked = PlayerPrefs.GetInt ("Achievement"+i.ToString(), 0) == 1;
		}
	}
	// Use this for initialization
	void Start () {
		// Keeps this object alive across scene loads, so the table and popup queue persist between
		// levels.
		DontDestroyOnLoad (this);
		// Gives 27 slots, indices 0 to 26. Adding an achievement means raising this size, filling
		// in its text, and adding an achIcons entry; CheckAllAchievements follows Length on its
		// own.
		achievements = new Achievement[26+1];
		for(int i  = 0; i < achievements.Length; i++) {
			achievements[i].unlocked = false;
		}
		//0
		achievements[0].name = "EASY FINISHER"; achievements[0].popupName = "EASY FINISHER"; achievements[0].description = "REACH ALL FINISH LINES (SPEED: ANY)";
		//1
		achievements[1].name = "COMMITTED FINISHER"; achievements[1].popupName = "COMMITTED FINISHER"; achievements[1].description = "REACH ALL FINISH LINES (SPEED: >= 4)";
		//2
		achievements[2].name = "$THE$ FINISHER"; achievements[2].popupName = "$THE$ FINISHER"; achievements[2].description = "REACH ALL FINISH LINES (SPEED: >= 6)";
		//3
		achievements[3].name = "JUST MOVE TO FINLAND ALREADY!"; achievements[3].popupName = "JUST MOVE TO\n\nFINLAND ALREADY!"; achievements[3].description = "REACH ALL FINISH LINES (SPEED: 7)";
		//4
		achievements[4].name = "NO SHINY LEFT BEHIND"; achievements[4].popupName = "NO SHINY LEFT BEHIND"; achievements[4].description = "COLLECT ALL SHINIES FROM EVERY LEVEL (SPEED: ANY)";
		//5
		achievements[5].name = "PERFECT"; achievements[5].popupName = "PERFECT"; achievements[5].description = "FINISH EVERY LEVEL WITHOUT CRASHING (SPEED: ANY)";
		//6
		achievements[6].name = "MEDALS"; achievements[6].popupName = "MEDALS"; achievements[6].description = "GET A NO-CRASH FINISH AND ALL SHINIES ON EVERY LEVEL (SPEED: ANY)";
		//7
		achievements[7].name = "$EVERY$ MEDAL"; achievements[7].popupName = "$EVERY$ MEDAL"; achievements[7].description = "GET A NO-CRASH FINISH AND ALL SHINIES ON EVERY LEVEL (SPEED: >= 6)";
		//8
		achievements[8].name = "FLAWLESS!"; achievements[8].popupName = "FLAWLESS!"; achievements[8].description = "BEAT A LEVEL WITH NO CRASHES AND GET ALL SHINIES (SPEED: >= 6, SHINIES: >=1)";
		//9
		achievements[9].name = "I'LL COME BACK FOR YOU!"; achievements[9].popupName = "I'LL COME BACK FOR YOU!"; achievements[9].description = "GET THE SHINY ON LEVEL 15 (SPEED: ANY)";
		//10
		achievements[10].name = "I WOULD DIE FOR YOU!"; achievements[10].popupName = "I WOULD DIE FOR YOU!"; achievements[10].description = "GET THE SHINY ON LEVEL 18 (SPEED: ANY)";
		//11
		achievements[11].name = "QUICK REACTIONS"; achievements[11].popupName = "QUICK REACTIONS"; achievements[11].description = "CHAIN 30 OR MORE PORTALS IN ENDURANCE MODE";
		//12
		achievements[12].name = "SUPER-HUMAN REACTIONS"; achievements[12].popupName = "SUPER-HUMAN REACTIONS"; achievements[12].description = "CHAIN 50 OR MORE PORTALS IN ENDURANCE MODE";
		//13
		achievements[13].name = "$$YOU ARE A MACHINE!$$"; achievements[13].popupName = "$$YOU ARE A MACHINE!$$"; achievements[13].description = "CHAIN 70 OR MORE PORTALS IN ENDURANCE MODE";
		//14
		achievements[14].name = "THIS IS THE SILLY ACHIEVEMENT"; achievements[14].popupName = "THIS IS THE\n\nSILLY ACHIEVEMENT"; achievements[14].description = "CLICK ON PIXEL 1,1";
		//15
		achievements[15].name = "CUTTING IT CLOSE"; achievements[15].popupName = "CUTTING IT CLOSE"; achievements[15].description = "GRAZE AGAINST WALLS THREE TIMES IN ONE LEVEL WITHOUT CRASHING";
		//16
		achievements[16].name = "I LIKE WALLS"; achievements[16].popupName = "I LIKE WALLS"; achievements[16].description = "SPEND MORE THAN 20 PERCENT OF TIME ON A LEVEL GRAZING";
		//17
		achievements[17].name = "IT WAS THE FASTEST LINE"; achievements[17].popupName = "IT WAS THE FASTEST LINE"; achievements[17].description = "GRAZE AROUND A CORNER";
		//18
		achievements[18].name = "I DID IT FOR THE PARTICLES"; achievements[18].popupName = "I DID IT FOR THE PARTICLES"; achievements[18].description = "GRAZE AROUND 4 CORNERS WITHOUT STOPPING GRAZING";
		//19
		achievements[19].name = "I KNOW A THING OR TWO ABOUT CONTROL"; achievements[19].popupName = "I KNOW A THING OR\n\nTWO ABOUT CONTROL"; achievements[19].description = "GRAZE AROUND A CORNER WHILST BOOSTING";
		//20
		achievements[20].name = "SURVIVAL TACTICS"; achievements[20].popupName = "SURVIVAL TACTICS"; achievements[20].description = "GET 20 LIVES IN SURVIVAL MODE";
		//21
		achievements[21].name = "MUTATING"; achievements[21].popupName = "MUTATING"; achievements[21].description = "SURVIVED 14 LEVELS IN SURVIVAL MODE";
		//22
		achievements[22].name = "EVOLVING"; achievements[22].popupName = "EVOLVING"; achievements[22].description = "SURVIVED 28 LEVELS IN SURVIVAL MODE";
		//23
		achievements[23].name = "DARWIN WOULD BE PROUD"; achievements[23].popupName = "DARWIN WOULD BE PROUD"; achievements[23].description = "SURVIVED ALL LEVELS IN SURVIVAL MODE";
		//24
		achievements[24].name = "$$THE FITTEST!$$"; achievements[24].popupName = "$$THE FITTEST!$$"; achievements[24].description = "SURVIVED ALL LEVELS IN SURVIVAL MODE (SPEED: >=5)";
		//25
		achievements[25].name = "$$$ SWIFT$STITCHER $$$"; achievements[25].popupName = "$$$ SWIFT$STITCHER $$$"; achievements[25].description = "GET ALL OTHER ACHIEVEMENTS";
		//26
		achievements[26].name = "ZAGI-ZIGI"; achievements[26].popupName = "ZAGI-ZIGI"; achievements[26].description = "GET ALL SHINIES AND FINISH WITHOUT CRASHING ON LEVEL 20 (SPEED: ANY)";
		// This must run after the loop above has cleared the flags, so saved flags override the
		// defaults. Only flags are persisted; the text is rebuilt here on every start.
		LoadAchievements ();
	}
	public void Unlock(int theIndex) {
		// The guard makes a repeat unlock a no-op, with no save, popup or meta check. It also ends
		// the recursion when CheckAllAchievements calls Unlock(25) a second time.
		if (!IsUnlocked (theIndex)) {
			achievements[theIndex].unlocked = true;
			// The flag is set first so the save that follows sees it. Then the popup is queued,
			// then the all-achievements check runs.
			GameObject.Find ("_PlayerProgress").GetComponent<PlayerProgress>().SaveProgress();
			AchievementUnlockMessage(theIndex);
			CheckAllAchievements();
		}
	}
	private void AchievementUnlockMessage(int theIndex) {
		if (notifyList == null) {
			notifyList = new List<int>();
		}
		notifyList.Add (theIndex);
	}
	public bool IsUnlocked(int theIndex) {
		// There is no range check, so an index outside 0 to 26 throws.
		return achievements[theIndex].unlocked;
	}
	public string GetName(int theIndex) {
		return achievements[theIndex].name;
	}
	public string GetDescription(int theIndex) {
		return achievements[theIndex].description;
	}
	public void CheckAllAchievements() {
		int total = 0;
		for (int i = 0; i < achievements.Length; i++) {
			if (achievements[i].unlocked) total += 1;
		}
		// With 27 entries, index 25 unlocks once 26 flags are set. Unlocking 25 then makes the
		// count 27, so this check does not fire again.
		if (total == achievements.Length-1) {
			Unlock(25);
		}
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("mouse 0")) {
			// Mouse position is in pixels, so this needs the primary button to go down with the
			// cursor exactly on x = 1 and y = 1.
			if (Input.mousePosition.x == 1f) { 
				if (Input.mousePosition.y == 1f) {
					Unlock (14);
				}
			}
		}
		// A new popup starts only when idle, so unlocks arriving close together are shown one
		// after another.
		if (notifyList != null && notifyList.Count > 0 && notificationStage == string.Empty) {
			notificationStage = "APPEAR";
			notificationTime = Time.time + 3f;
			currentNotification = notifyList[0];
			// popupName is shown here rather than name; some popup names carry "\n\n" to split
			// long titles over two lines.
			achievementTitleText.displayText = achievements[currentNotification].popupName;
			notifyList.RemoveAt(0);
			// Every popup starts from y = 8.6 and slides down to 4.6.
			achievementWindow.transform.localPosition = new Vector3(4.5f, 8.6f, 0f);
			notifyIcon = (GameObject) Instantiate (achIcons[currentNotification]);
			notifyIcon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			notifyIcon.transform.parent = achievementWindow.transform;
			// Only this local scale, set after parenting, stays in effect; the 0.6 scale set
			// before parenting is overwritten.
			notifyIcon.transform.localScale = new Vector3(0.1f, 0.3f, 60f);
			notifyIcon.transform.localPosition = new Vector3(-0.333f, -0.1f, 0f);
			notifyIcon.transform.localEulerAngles = new Vector3(0,0,0);
			foreach(Transform child in notifyIcon.transform) {
				// Marking children as overlays makes them register in
				// DrawSelfList.overlayDrawSelfs when their DrawSelf starts. Every child of the
				// icon prefab must have a DrawSelf.
				child.GetComponent<DrawSelf>().isOverlay = true;
			}
		}
		if (notificationStage == "APPEAR") {
			// The window slides its 4 units in one second along this object's up, not the window's.
			achievementWindow.transform.localPosition -= transform.up * Time.deltaTime * 4f;
			// Clamps the window at y = 4.6 so it stops there and waits until the timer ends.
			if (achievementWindow.transform.localPosition.y < 8.6f-4f) {
				achievementWindow.transform.localPosition = new Vector3(4.5f, 8.6f-4, 0f);
			}
			// The 3 seconds count from when the popup started, so they include the roughly
			// one-second slide in.
			if (Time.time > notificationTime) {
				notificationStage = "DISAPPEAR";
			}
		} else if (notificationStage == "DISAPPEAR") {
			achievementWindow.transform.localPosition += transform.up * Time.deltaTime * 4f;
			// Once the window passes its start height it is idle again, and the next queued popup
			// can begin on the following frame.
			if (achievementWindow.transform.localPosition.y > 8.6f) {
				notificationStage = string.Empty;
				achievementTitleText.displayText = string.Empty;
				Destroy (notifyIcon);
			}
		}
	}
}
