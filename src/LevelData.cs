/*
 * Stores a level's scene, display name and best speed class per marker.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

	public int bestCompletedClass; public int bestPerfectedClass; public int bestAllShiniesClass;

public string sceneName = "sceney";
	public string levelName = "LEVEL-NAME";
}
