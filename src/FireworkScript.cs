/*
 * Flies a firework along a z arc, leaving a particle behind on each physics step, then bursts into
 * 20 flashy particles with a sound and destroys itself.
 */
using UnityEngine;

public class FireworkScript : MonoBehaviour
{
	private int life = 60;
	
	private Vector3 moveDir = Vector3.zero;
	
	private Vector3 rotDir = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
		moveDir.x = Random.Range(-0.04f, 0.04f);
		moveDir.y = Random.Range(-0.04f, 0.04f);
		moveDir.z = Random.Range(-0.3f, -0.40f); //give it a lil arc
		
		// Integer Random.Range excludes 20, so life starts between 41 and 60.
		life -= Random.Range(0, 20);
		
		rotDir.x = Random.Range(-10f, 10f);
		rotDir.y = Random.Range(-10f, 10f);
		//no z rotation
	}
	
	void FixedUpdate()
	{
		transform.position += moveDir;
		// z starts between -0.3 and -0.4 and rises by 0.01 per step, so after about 51 to 61 steps
		// it passes 0.2; life is then forced to 0, and the decrement below triggers the burst in
		// that same step.
		moveDir.z += 0.01f;
		
		if (moveDir.z > 0.2f)
		{
			life = 0;
			
		}
		
		transform.Rotate(rotDir.x, rotDir.y, rotDir.z);
		
		
		
		
		GameObject newTrail = new GameObject();
		newTrail.transform.position = transform.position;
		newTrail.AddComponent<Larticle>();
		newTrail.GetComponent<Larticle>().moveDirection = Vector3.forward;
		newTrail.GetComponent<Larticle>().moveSpeed = 1;
		
		
		
		life--;
		
		if (life < 0)
		{
			GameObject.Find("_Sound").GetComponent<SoundScript>().PlaySFX("firework");
			
			for (int i = 0; i < 20; i++)
			{
				GameObject newTrail2 = new GameObject();
				newTrail2.transform.position = transform.position;
				newTrail2.AddComponent<Larticle>();
				newTrail2.GetComponent<Larticle>().moveDirection = new Vector3(
					Random.Range(1f, -1f),
					Random.Range(1f, -1f),
					Random.Range(1f, -1f));
				newTrail2.GetComponent<Larticle>().moveSpeed = Random.Range(4f, 6f);
				newTrail2.GetComponent<Larticle>().flashy = true;
			}
			
			Destroy(gameObject);
		}
	}
}
