/*
 * Chains levels one after another. Awake picks a random starting exit direction and points the
 * player to match. Each PlaceLevel call destroys the current level, instantiates a prefab whose
 * entrance direction equals the last exit direction, and stores that prefab's exit direction for
 * the next call.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnduranceControl : MonoBehaviour
{
	public int portalsHit = 0;
	
	public GameObject[] levelPrefabs;
	
	private int thisLevel = -1;
	private int lastLevel = -1;
	
	public int currentExitDirection;
	
	private GameObject currentLevel;
	
	public bool pingPong = true;
	
	// Use this for initialization
	void Awake ()
	{
		// Integer Random.Range excludes 100, so 51 to 99 (49 of 100 values) pick direction 1 and
		// reverse the player's axes; otherwise direction 3 is chosen.
		if (Random.Range(0, 100) > 50)
		{
			currentExitDirection = 1;
			GameObject.Find("Player").GetComponent<PlayerScript>().horizDirection = - Vector3.right;
			GameObject.Find("Player").GetComponent<PlayerScript>().vertDirection = - Vector3.up;
		}
		else
		{
			currentExitDirection = 3;
			GameObject.Find("Player").GetComponent<PlayerScript>().horizDirection = Vector3.right;
			GameObject.Find("Player").GetComponent<PlayerScript>().vertDirection = Vector3.up;
		}
	}
	
	void Start()
	{
		PlaceLevel();
	}
	
	public void PlaceLevel()
	{
		Vector3 levelPos = Vector3.zero;
		
		// Alternates the spawn point between the origin and 100 units right: with pingPong
		// starting true, successive calls place levels at 0, 100, 0, and so on.
		if (!pingPong)
		{
			levelPos += Vector3.right * 100;
		}
		
		pingPong = !pingPong;
		
		int chosenLevel = -1;
		
		//make a list of all the levels with id == currentexitdirection, then pick one from those.
		List<int> idList = new List<int>();
		for (int i = 0; i < levelPrefabs.Length; i++)
		{
			// Skips the current and previous levels, so neither of the last two levels is chosen
			// again.
			if (levelPrefabs[i].GetComponent<EnduranceLevel>().entranceDirection == currentExitDirection && i != thisLevel && i != lastLevel)
			{
				idList.Add(i);
			}
		}
		
		chosenLevel = idList[Random.Range(0, idList.Count)];
		
		lastLevel = thisLevel;
		thisLevel = chosenLevel;
		
		if (chosenLevel == -1)
		{
			print ("ERRORERRORERROR ENDURANCE LEVEL NOT FOUND :(");
		}
		
		if (currentLevel != null)
		{
			Destroy(currentLevel);
		}
		currentLevel = (GameObject)Instantiate(levelPrefabs[chosenLevel]);
		currentLevel.transform.position = levelPos;
		
		//set the variable for next level
		currentExitDirection = currentLevel.GetComponent<EnduranceLevel>().exitDirection;
		
	}
}
