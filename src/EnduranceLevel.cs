using UnityEngine;

public class EnduranceLevel : MonoBehaviour
{
	/// <summary>
	/// Direction codes: 0 down, 1 left, 2 up, 3 right.
	/// </summary>
	public int entranceDirection = 0; //direction we need to go to enter this level
	public int exitDirection = 0;
	//2 = up
	//1 = left
	//0 = down
	//3 = right
	
	public PortalPad Entrance;
	public PortalPad Exit;
}
