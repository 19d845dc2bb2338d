using UnityEngine;

/// <summary>
/// Points forward along the camera-to-object direction, so the object faces away from the camera.
/// </summary>
public class AlwaysFaceCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 vectorToCamera = transform.position - Camera.main.transform.position;
		transform.LookAt (transform.position + vectorToCamera);
	}
}
