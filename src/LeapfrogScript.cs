/*
 * Runs a two-frog leapfrog game as a string-keyed state machine inside Update, moving through
 * TITLE, prep, RUN, flying, swap and GAMEOVER. The current frog runs, aims with a swinging angle
 * and flies. Landing beyond the other frog scores and SwapFrogs hands control to that frog.
 * Landing short, a foot hit reported through FootCrash, or running into the other frog ends the
 * run. Outside TITLE, Update also culls and spawns ground pieces and shineys around the frogs, and
 * DrawNow renders them as GL lines together with the aim arc and particle trails.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeapfrogScript : MonoBehaviour{

	public GameObject shineyPrefab;
	public VectorText jumpCountText;
	/// <summary>
	/// X position of the current frog at takeoff; the distance flown from it, divided by 4 and
	/// rounded, is both the jump score and the floating counter.
	/// </summary>
	float jumpStartX;

	//objects
	public GameObject frogA;
	public GameObject frogAanim;
	public GameObject frogB;
	public GameObject frogBanim;
	/// <summary>
	/// Frog under player control, set to frogA at game start and flipped by SwapFrogs;
	/// currentFroganim must always be the animation object that belongs to it.
	/// </summary>
	GameObject currentFrog;
	GameObject currentFroganim;
	public GameObject camObj;
	public GameObject[] linePrefabs;
	/// <summary>
	/// Ground pieces are appended at increasing x, so the spawn check treats the last element as
	/// the rightmost and DrawNow joins consecutive pieces into one ground line.
	/// </summary>
	public List<GameObject> lineObjs = new List<GameObject>();
	public List<GameObject> shineyObjs = new List<GameObject>();
	/// <summary>
	/// State names are compared as exact strings with mixed case ("TITLE", "prep", "RUN", "flying",
	/// "swap", "GAMEOVER"), so any new comparison must match the spelling exactly.
	/// </summary>
	public string gameState = "TITLE";



	//title mode
	Vector3 frogATitlePos;
	Vector3 frogBTitlePos;
	Quaternion frogATitleRot;
	Quaternion frogBTitleRot;



	//game variables
	float preptime;
	/// <summary>
	/// Euler angles shared by the title orbit and the game-over pan; y is reset to 0 when a game
	/// starts.
	/// </summary>
	Vector3 camAngle = Vector3.zero;
	float runSpeed;
	float maxRunSpeed = 20.0f;
	float runAcceleration= 20.0f;
	bool aiming = false;
	/// <summary>
	/// Degrees from straight up: at 0 the launch is vertical and at 70 it leans forward. The sign
	/// of aimAngleChange flips at each bound, so the angle sweeps back and forth at 100 degrees per
	/// second.
	/// </summary>
	float aimAngle = 0.0f;
	float aimAngleChange = 100.0f;
	float maxAimAngle = 70.0f;
	float minAimAngle = 0.0f;
	Vector3 flyDirection = Vector3.zero;
	public VectorText gameOverText;
	string gameoverMessage= "";

	//scores
	public VectorText scroreText;
	public VectorText recordText;
	int score;
	int record;
	/// <summary>
	/// Shown values climb at 20 per second toward the real ones and snap down when they overshoot.
	/// </summary>
	float displayscore;
	float displayrecord;

	//visuals
	List<LFarticle> particles = new List<LFarticle>();
	Vector3 lastFlyPos;
	/// <summary>
	/// Takes the values "none", "crash" or "pointy"; GAMEOVER checks for "pointy" to spurt blood
	/// and settle the frog.
	/// </summary>
	string deathtype  = "none";
	/// <summary>
	/// Countdown in seconds between blood spurts during a spike game over.
	/// </summary>
	float spurtTime;
	public VectorText[] titles;
	SoundScript soundScript;

	//mode 2p
	bool mode2P = false;
	public VectorText mode2Ptext;

	//collision
	bool waitedAFrame = false;
	bool footCollision;

	//old school uni
	Material mat;


	//Start is called once when the game starts
	void Start(){

		// The best score persists under the PlayerPrefs key "LFrecord" and reads as 0 when the key
		// is absent.
		record = PlayerPrefs.GetInt("LFrecord",0);
		displayrecord = record;

		camObj.GetComponent<DrawSelfList>().leapfrogScript = this;

		// Title poses are taken from the scene placement and restored on every TITLE frame.
		frogATitlePos = frogA.transform.position;
		frogBTitlePos = frogB.transform.position;
		frogATitleRot = frogA.transform.rotation;
		frogBTitleRot = frogB.transform.rotation;

		// Both "_Sound" and "_Music" must exist in the scene, otherwise GetComponent is called on
		// a null result.
		soundScript = GameObject.Find("_Sound").GetComponent<SoundScript>();

		GameObject.Find("_Music").GetComponent<MusicScript>().lfmode = true;

	}//start

	
	//Update is called once per frame
	void Update(){
		
		// Escape reloads "resetScene" from any state.
		if(Input.GetKeyDown("escape")){
			Application.LoadLevel("resetScene");
		}//esc

		//rolling display scores
		if(displayscore < score){
			displayscore += 20.0f * Time.deltaTime;
		}
		if(displayscore > score){
			displayscore = score;
		}

		//rolling display scores
		if(displayrecord < record){
			displayrecord += 20.0f * Time.deltaTime;
		}
		if(displayrecord > record){
			displayrecord = record;
		}

		//particles
		for(int i = 0;i < particles.Count;i++){
			particles[i].LFarticleUpdate();

			//remove if done
			if(particles[i].trail != null){
				if(particles[i].trail.Count == 0){
					particles.RemoveAt(i);
					if(i>0)i--;
				}//trail empty
			}//trail != null
		}//for each particle
		
		//clear texts
		jumpCountText.displayText = "";
		// The record follows the score live, gets a size pop and is saved on every frame the score
		// is ahead of it.
		if(score > record){
			record = score;
			recordText.fontSize = 0.5f;
			PlayerPrefs.SetInt("LFrecord",record);
		}

		scroreText.displayText = "SCORE: " + Mathf.Round(displayscore).ToString();
		recordText.displayText = "RECORD: " + Mathf.Round(displayrecord).ToString();

		// The font size eases back to 0.3 by removing 2·dt of the gap each frame; at 60 fps a 0.2
		// gap shrinks by about 3.3% per frame.
		scroreText.fontSize -= (scroreText.fontSize - 0.3f) * Time.deltaTime * 2;
		recordText.fontSize -= (recordText.fontSize - 0.3f) * Time.deltaTime * 2;

		//forget title
		for(int i = 0;i<titles.Length;i++){
			titles[i].draw = false;
		}
		
		mode2Ptext.draw= false;
		

		//STATE MACHINE==============================================
		if(gameState == "TITLE"){

			//mode2P change
			
			if(Input.GetKeyDown("tab")){
				mode2P =!mode2P;
			}
			
			mode2Ptext.draw= true;
			// In 2P mode the frogs are tinted red and cyan so the players can tell them apart;
			// otherwise both are white.
			if(mode2P){
				frogAanim.GetComponent<CollectionDraw>().col = Color.red;
				frogBanim.GetComponent<CollectionDraw>().col = Color.cyan;
				mode2Ptext.displayText = "2P MODE (TAB TO CHANGE)";
			}else{
				frogAanim.GetComponent<CollectionDraw>().col = Color.white;
				frogBanim.GetComponent<CollectionDraw>().col = Color.white;
				mode2Ptext.displayText = "1P MODE (TAB TO CHANGE)";
			}

			//draw titles
			for(int i = 0;i<titles.Length;i++){
				titles[i].draw = true;
			}
			
			//forget particles
			for(int i = 0;i < particles.Count;i++){
				particles.RemoveAt(i);
				if(i>0)i--;
			}
			
			//titile poses
			frogA.transform.position = frogATitlePos;
			frogB.transform.position = frogBTitlePos;
			frogA.transform.rotation = frogATitleRot;
			frogB.transform.rotation = frogBTitleRot;
			frogAanim.animation.Play("idle");
			frogBanim.animation.Play("idle");
			
			//cam rotation / position
			camObj.transform.position = Vector3.up;
			camAngle.y -= 15 * Time.deltaTime; 
			camAngle.x = 11; 
			camObj.transform.eulerAngles = camAngle; 
			camObj.transform.Translate (0, 0, -12);
			
			//start
			if(Input.GetKeyDown("mouse 0")){
				score = 0;
				camAngle.y = 0;
				gameState = "prep";
				currentFrog = frogA;
				currentFroganim = frogAanim;
				preptime = Time.time;
				deathtype = "none";

				//set up landscape
				for(int i = 0;i < lineObjs.Count;i++){
					Destroy(lineObjs[i]);
				}//i < lines.size
				for(int i = 0;i < shineyObjs.Count;i++){
					Destroy(shineyObjs[i]);
					shineyObjs.RemoveAt(i);
					i--;
				}
				lineObjs = new List<GameObject>();

				for(int i = -50;i<50;i++){

					//mess it
					lineObjs.Add((GameObject)Instantiate(linePrefabs[ Random.Range(0,linePrefabs.Length-1 ) ]));
					lineObjs[lineObjs.Count-1].transform.position = new Vector3(i*3 + Random.Range(-1.0f,1.0f),0,0);
					
				}


				//frst shiney
				GameObject shinTemp = (GameObject)Instantiate(shineyPrefab);
				// The first shiney is placed at x 200, at a random height between 6 and 14.
				shinTemp.transform.position = new Vector3(200.0f,Random.Range(6.0f,14.0f),0.0f);
				shineyObjs.Add(shinTemp);


			}//start jump
			
		}//TITLE
		
		
		//PREP==================================================
		else if(gameState == "prep"){
			
			//frogA pose
			Vector3 frogApos = frogA.transform.position;
			Quaternion frogArot = frogA.transform.rotation;
			frogA.transform.position = new Vector3(0,2,0);
			frogA.transform.LookAt(frogA.transform.position + Vector3.right);
			frogA.transform.position = Vector3.Lerp(frogApos,frogA.transform.position,2.0f*Time.deltaTime);
			frogA.transform.rotation = Quaternion.Slerp(frogArot,frogA.transform.rotation,4.0f*Time.deltaTime);
			
			//frogB pose
			Vector3 frogBpos = frogB.transform.position;
			Quaternion frogBrot = frogB.transform.rotation;
			frogB.transform.position = new Vector3(30,2,0);
			frogB.transform.LookAt(frogB.transform.position + Vector3.right);
			frogB.transform.position = Vector3.Lerp(frogBpos,frogB.transform.position,2.0f*Time.deltaTime);
			frogB.transform.rotation = Quaternion.Slerp(frogBrot,frogB.transform.rotation,4.0f*Time.deltaTime);
			
			//camera pull back
			Vector3 farCamPos = camObj.transform.position;
			Quaternion farCamRot = camObj.transform.rotation;
			camObj.transform.position = new Vector3(5,3,-15);
			camObj.transform.eulerAngles = new Vector3(0,0,0);
			camObj.transform.position = Vector3.Lerp(farCamPos,camObj.transform.position,2.0f*Time.deltaTime);
			camObj.transform.rotation = Quaternion.Slerp(farCamRot,camObj.transform.rotation,4.0f*Time.deltaTime);
			
			//jump decision
			if(preptime + 1.0f< Time.time){
				//jump
				gameState = "RUN";
				runSpeed = 0;
			}
			
		}//prep
		
		
		//run==============================================
		
		else if(gameState == "RUN"){
			//camera
			camObj.transform.eulerAngles = new Vector3(0,0,0);
			camObj.transform.position = new Vector3(5,3,-15);


			// In 1P mode the mouse controls both frogs; in 2P mode frogA uses the mouse and frogB
			// uses space.
			if( 
				( !mode2P && Input.GetKeyDown("mouse 0") )
				||
				( mode2P && Input.GetKeyDown("mouse 0") && currentFrog == frogA)
				||
				( mode2P && Input.GetKeyDown("space") && currentFrog == frogB)
		    ){
				aiming = true;
			}
			
			// Speed grows by 20 per second squared and is capped at 20, so a frog reaches full
			// speed after one second. While aiming, the frog stands still and runSpeed is held.
			if (!aiming) {
				//speed
				runSpeed += runAcceleration * Time.deltaTime;
				if(runSpeed > maxRunSpeed)runSpeed = maxRunSpeed;
				
				//go!
				currentFrog.transform.position += Vector3.right * Time.deltaTime * runSpeed;
				
				//animation
				currentFroganim.animation.CrossFade("run");
				currentFroganim.animation["run"].speed = runSpeed*0.1f;
			}
			else {
				//aim angle
				aimAngle += aimAngleChange * Time.deltaTime;
				if(aimAngle > maxAimAngle){
					aimAngleChange *= -1;
					aimAngle = maxAimAngle;
				}
				if(aimAngle < minAimAngle){
					aimAngleChange *= -1;
					aimAngle = minAimAngle;
				}
				currentFroganim.animation.CrossFade("prejump");
			}
			
			//camera
			camObj.transform.position =  Vector3.right * currentFrog.transform.position.x + new Vector3(5+runSpeed*0.5f,3,-15 - runSpeed *0.8f);


			//crashing
			if(currentFrog == frogA){
				if(frogA.transform.position.x > frogB.transform.position.x - 1.0f){
					gameState = "GAMEOVER";
					gameoverMessage = "YOU CRASHED INTO YOUR BUDDY";
					soundScript.PlaySFX("crash");
					deathtype = "crash";
					frogBanim.animation.Play("bumped");
					frogBanim.animation["bumped"].speed = 2.5f;
					frogAanim.animation.CrossFade("ohno");
					for(int i = 0;i < 10;i++){
						MakeCrashParticle(currentFrog.transform.position);
					}
				}
			}
			else{
				if(frogB.transform.position.x > frogA.transform.position.x - 1.0f){
					gameState = "GAMEOVER";
					gameoverMessage = "YOU CRASHED INTO YOUR BUDDY";
					soundScript.PlaySFX("crash");
					deathtype = "crash";
					frogAanim.animation.Play("bumped");
					frogAanim.animation["bumped"].speed = 2.5f;
					frogBanim.animation.CrossFade("ohno");
					for(int i = 0;i < 10;i++){
						MakeCrashParticle(currentFrog.transform.position);
					}
				}
			}
			
			//flying
			if( 
				( aiming && !mode2P && !Input.GetKey("mouse 0") )
				||
				( aiming && mode2P && !Input.GetKey("mouse 0") && currentFrog == frogA)
				||
				( aiming && mode2P && !Input.GetKey("space") && currentFrog == frogB)
			){
				aiming = false;
				gameState = "flying";
				
				flyDirection.x = Mathf.Sin(aimAngle*Mathf.Deg2Rad);
				flyDirection.y = Mathf.Cos(aimAngle*Mathf.Deg2Rad);
				flyDirection.Normalize();
				flyDirection *= runSpeed;
				flyDirection.x += runSpeed * 0.2f;


				flyDirection *= 1.2f;//a boost
				
				// Records the launch x, which later turns flight distance into points.
				lastFlyPos = currentFrog.transform.position + currentFrog.transform.up * 2;
				jumpStartX = currentFrog.transform.position.x;
			}
		}//run



		//SWAP=============================================
		else if(gameState == "swap"){

			//camera
			Vector3 origCamPosi = camObj.transform.position;
			// The camera eases onto the new frog; after 0.7 seconds from SwapFrogs the new frog
			// starts running from speed 0.
			camObj.transform.position = Vector3.right * currentFrog.transform.position.x + new Vector3(5,3,-15);
			camObj.transform.position = Vector3.Lerp(origCamPosi,camObj.transform.position,6.0f*Time.deltaTime);


			if(preptime + 0.7f < Time.time){
				gameState = "RUN";
			}
			
		}//swap



		//FLYING===========================================
		else if(gameState == "flying"){
			
			//move
			flyDirection.y -= 20 * Time.deltaTime;
			currentFrog.transform.position += flyDirection * Time.deltaTime;
			currentFrog.transform.LookAt(currentFrog.transform.position + new Vector3(flyDirection.x+0.5f,-flyDirection.y*0.5f,0));

			//camera
			camObj.transform.position =  Vector3.right * currentFrog.transform.position.x + new Vector3(5+runSpeed*0.5f,3,-15 - runSpeed *0.8f);
			
			//animation
			if(flyDirection.y > 0){
				currentFroganim.animation.CrossFade("rise");
			}else{
				currentFroganim.animation.CrossFade("fall");
			}


			//reaction
			if(Vector3.Distance(frogA.transform.position,frogB.transform.position) < 5.0f){
				if(currentFrog == frogA){
					frogBanim.animation.CrossFade("duck");
				}else{
					frogAanim.animation.CrossFade("duck");
				}

			}else{
				if(currentFrog == frogA){
					frogBanim.animation.CrossFade("idle");
				}else{
					frogAanim.animation.CrossFade("idle");
				}
			}

			//switching to downstroke
			if(flyDirection.y > 0 ){
				footCollision = false;
			}


			//landing
			if(!footCollision){
				if(currentFrog.transform.position.y < 2){

					//wait one frme before booting to swap positions
					if(waitedAFrame){
						waitedAFrame = false;
						
						//boot to ground
						currentFrog.transform.position = new Vector3(currentFrog.transform.position.x,2.0f,0);
						currentFrog.transform.LookAt(currentFrog.transform.position + Vector3.right);
						currentFroganim.animation.Play("duck");


						//score
						if(currentFrog == frogA){


							// A landing passes only if the frog ends strictly beyond the other
							// frog's x. Example: takeoff at 0 and landing at 40 scores round(40/4)
							// = 10.
							if(frogA.transform.position.x > frogB.transform.position.x ){
								score += (int)Mathf.Round( ( currentFrog.transform.position.x - jumpStartX ) / 4);
								scroreText.fontSize = 0.5f;
								soundScript.PlaySFX("corner");
								SwapFrogs();
							}else{
								gameState = "GAMEOVER";
								gameoverMessage = "YOU DIDN'T JUMP OVER YOUR BUDDY";
								soundScript.PlaySFX("bimA");
								frogAanim.animation.CrossFade("slump");
								frogBanim.animation.CrossFade("ohno");
							}
						}else{

							if(frogB.transform.position.x > frogA.transform.position.x ){
								score += (int)Mathf.Round( ( currentFrog.transform.position.x - jumpStartX ) / 4);
								scroreText.fontSize = 0.5f;
								soundScript.PlaySFX("corner");
								SwapFrogs();
							}else{
								gameState = "GAMEOVER";
								gameoverMessage = "YOU DIDN'T JUMP OVER YOUR BUDDY";
								soundScript.PlaySFX("bimA");
								frogBanim.animation.CrossFade("slump");
								frogAanim.animation.CrossFade("ohno");
							}
						}

					}else{
						waitedAFrame = true;
					}
				}

			}else{

				//overwrite with death
				gameState = "GAMEOVER";
				gameoverMessage = "DON'T LAND ON THE POINTY";
				soundScript.PlaySFX("turn");
				deathtype = "pointy";
				//fun
				if(currentFrog == frogA){
					frogAanim.animation.Play("spiked");
					frogBanim.animation.CrossFade("ohno");
				}else{
					frogBanim.animation.Play("spiked");
					frogAanim.animation.CrossFade("ohno");
				}

				for(int i = 0;i < 20;i++){
					MakeBloodParticle(currentFrog.transform.position);
				}

			}
			
			//jump counter
			lastFlyPos = currentFrog.transform.position - currentFrog.transform.up * 1;
			jumpCountText.displayText = Mathf.Round( ( currentFrog.transform.position.x - jumpStartX ) / 4).ToString();
			jumpCountText.transform.position = lastFlyPos + Vector3.right*3 + Vector3.up*4;
		}//flying



		//GAMEOVER=======================================
		else if(gameState == "GAMEOVER"){

			//time
			spurtTime-= Time.deltaTime;
			if(spurtTime < 0){
				spurtTime = 0.2f;
				if(deathtype == "pointy"){
					MakeBloodParticle(currentFrog.transform.position - Vector3.up);
				}
			}


			//spiked
			if(deathtype == "pointy"){
				// The spiked frog slowly sinks toward y 2 and turns to a 90-degree yaw.
				Vector3 frogPos = currentFrog.transform.position;
				Quaternion frogRot = currentFrog.transform.rotation;
				currentFrog.transform.position = new Vector3(currentFrog.transform.position.x,2,0);
				currentFrog.transform.eulerAngles = new Vector3(0,90.0f,0);
				currentFrog.transform.position = Vector3.Lerp(frogPos,currentFrog.transform.position,1.0f*Time.deltaTime);
				currentFrog.transform.rotation = Quaternion.Slerp(frogRot,currentFrog.transform.rotation,10.0f*Time.deltaTime);
			}


			//stop anim
			frogAanim.animation["idle"].speed = 0.0f;
			frogAanim.animation["run"].speed = 0.0f;
			frogAanim.animation["rise"].speed = 0.0f;
			frogAanim.animation["fall"].speed = 0.0f;
			frogBanim.animation["idle"].speed = 0.0f;
			frogBanim.animation["run"].speed = 0.0f;
			frogBanim.animation["rise"].speed = 0.0f;
			frogBanim.animation["fall"].speed = 0.0f;

			//camera pan around
			Vector3 camaPos = camObj.transform.position;
			Quaternion camaRot = camObj.transform.rotation;
			camObj.transform.position = currentFrog.transform.position;
			camObj.transform.eulerAngles = camAngle; 
			camAngle.y -= 20 * Time.deltaTime; 
			camObj.transform.Translate (0, 0, -15);
			camObj.transform.position = Vector3.Lerp(camaPos,camObj.transform.position,1.0f*Time.deltaTime);
			camObj.transform.rotation = Quaternion.Slerp(camaRot,camObj.transform.rotation,1.0f*Time.deltaTime);


			//restart
			if(Input.GetKeyDown("mouse 0")){
				// Ground pieces are destroyed here, while shineys stay until the next start clears
				// them.
				gameState = "TITLE";
				for(int i = 0;i < lineObjs.Count;i++){
					Destroy(lineObjs[i]);
				}//i < lines.size
				lineObjs = new List<GameObject>();
				
				//anim
				frogAanim.animation.CrossFade("idle");
				frogBanim.animation.CrossFade("idle");
				
				//anim speed
				frogAanim.animation["idle"].speed = 1.0f;
				frogAanim.animation["run"].speed = 1.0f;
				frogAanim.animation["rise"].speed = 1.0f;
				frogAanim.animation["fall"].speed = 1.0f;
				frogBanim.animation["idle"].speed = 1.0f;
				frogBanim.animation["run"].speed = 1.0f;
				frogBanim.animation["rise"].speed = 1.0f;
				frogBanim.animation["fall"].speed = 1.0f;
			}
		}//GAMEOVER
		//END STATE MACHINE==========================================



		//overwrite game over
		if(gameState == "GAMEOVER"){
			gameOverText.displayText = gameoverMessage;
		}else{
			gameOverText.displayText = "";
		}



		//world management
		if(gameState != "TITLE"){
			
			//find leftmost frog
			float leftFrogX = frogA.transform.position.x;
			if(frogB.transform.position.x < leftFrogX){
				leftFrogX = frogB.transform.position.x;
			}//leftmost
			
			//cull off lineObjs
			for(int i = 0; i < lineObjs.Count; i++){
				if(lineObjs[i].transform.position.x < leftFrogX - 50){
					Destroy(lineObjs[i]);
					lineObjs.RemoveAt(i);
				}
				
			}//i < lines
			
			//cull off shineys
			for(int i = 0; i < shineyObjs.Count; i++){
				if(shineyObjs[i].transform.position.x < leftFrogX - 50){
					Destroy(shineyObjs[i]);
					shineyObjs.RemoveAt(i);
				}
				
			}//i < shineys


			//find rightmost frog
			float rightFrogX = frogA.transform.position.x;
			if(frogB.transform.position.x > rightFrogX){
				rightFrogX = frogB.transform.position.x;
			}//rightmost
			
			///place new lineObjs
			if(rightFrogX+50 -  lineObjs[lineObjs.Count-1].transform.position.x > 3 ){
				
				int newL = -1;
				float pr = Random.Range(0.0f,100.0f);
				if(score < 500){
					if(pr < 45){newL = 0;}
					else if(pr < 85){newL = 1;}
					else if(pr < 90){newL = 2;}
				}else if(score < 1000){
					if(pr < 45){newL = 0;}
					else if(pr < 75){newL = 1;}
					else if(pr < 90){newL = 2;}	
				}else if(score < 1500){
					if(pr < 30){newL = 0;}
					else if(pr < 60){newL = 1;}
					else if(pr < 90){newL = 2;}	
				}else{
					if(pr < 25){newL = 0;}
					else if(pr < 45){newL = 1;}
					else if(pr < 90){newL = 2;}			
				}//score
				if(newL != -1){
					lineObjs.Add((GameObject)Instantiate(linePrefabs[ newL ]));
					lineObjs[lineObjs.Count-1].transform.position = new Vector3(rightFrogX+50 +Random.Range(-1.0f,1.0f),0,0);
				}
				
				//add shiney
				if(Random.Range(0,100) > 94){
					GameObject shinTemp = (GameObject)Instantiate(shineyPrefab);
					shinTemp.transform.position = new Vector3(rightFrogX + 50 +Random.Range(-1.0f,1.0f),Random.Range(6.0f,14.0f),0.0f);
					shineyObjs.Add(shinTemp);
				}
				
				
			}//add lineObj
			
		}//world
	}//update


	//LISTENERS========================================

	public void FootCrash(bool a){
		if(a){
			if(currentFrog == frogA){
				footCollision = true;
			}
		}else{
			if(currentFrog == frogB){
				footCollision = true;
			}
		}
	}



	//HELPERS===========================================


	//other helper functions
	void MakeCrashParticle(Vector3 particleStart){
		
		// Integer ranges give whole-number velocities from -20 to 19 sideways and 10 to 29 upward,
		// and lifetime is jittered by ±1 around the particle's default.
		LFarticle tempPart = new LFarticle();
		tempPart.moveDir.x = Random.Range(-20,20);
		tempPart.moveDir.z = Random.Range(-20,20);
		tempPart.moveDir.y = Random.Range(10,30);
		tempPart.pos = particleStart;
		tempPart.life += Random.Range(-1.0f,1.0f);
		particles.Add(tempPart);
		
	}
	
	//other helper functions
	void MakeBloodParticle(Vector3 particleStart){
		
		// Same as a crash particle but red, with a narrower sideways spread.
		LFarticle tempPart = new LFarticle();
		tempPart.moveDir.x = Random.Range(-10,10);
		tempPart.moveDir.z = Random.Range(-10,10);
		tempPart.moveDir.y = Random.Range(10,30);
		tempPart.pos = particleStart;
		tempPart.col = Color.red;
		tempPart.life += Random.Range(-1.0f,1.0f);
		particles.Add(tempPart);
		
	}
	

	//shiney taken
	public void HitShiney(LFshineyTrigger shiney){
		
		//mkae fun shapes
		for(int i = 0;i < 20; i++){
			
			// Bursts 20 flashy short-trail particles in all directions, adds 50 points, then
			// removes the shiney from the list and destroys it.
			LFarticle tempPart = new LFarticle();
			tempPart.moveDir.x = Random.Range(-30,30);
			tempPart.moveDir.z = Random.Range(-30,30);
			tempPart.moveDir.y = Random.Range(-30,30);
			tempPart.trailTime = 0.1f;
			tempPart.pos = shiney.transform.position;
			tempPart.flashy = true;
			tempPart.life += Random.Range(-1.0f,1.0f);
			particles.Add(tempPart);
			
		}
		
		//add points
		score+=50;
		scroreText.fontSize = 0.5f;
		
		//special sfx
		soundScript.PlaySFX("ting");
		
		//destroy it and remove it
		for(int i = 0;i<shineyObjs.Count;i++){
			if(shineyObjs[i] == shiney.gameObject){
				shineyObjs.RemoveAt(i);
			}
		}
		Destroy(shiney.gameObject);
		
	}//shiney

	
	//do a swap
	void SwapFrogs(){
		
		// Hands control to the other frog from speed 0 and enters swap, restarting preptime for
		// the 0.7-second wait.
		if(currentFrog == frogA){
			currentFroganim.animation.CrossFade("idle");
			currentFrog = frogB;
			currentFroganim = frogBanim;
			runSpeed = 0; //ease in speed
		}else{
			currentFroganim.animation.CrossFade("idle");
			currentFrog = frogA;
			currentFroganim = frogAanim;
			runSpeed = 0; //ease in speed
		}
		gameState = "swap";
		preptime = Time.time;
	}

	//draw in GL
	public void DrawNow(bool invertCols){
		
		//don't self draw during title
		if(gameState == "TITLE"){
			// Nothing is drawn on the title screen; invertCols switches the lines to black and
			// inverts plain particle colours.
			return;
		}
		
		//materials
		if (!mat) {
			// The material is built once on first use and flagged to stay hidden and unsaved.
			mat = new Material( "Shader \"Lines/Colored Blended\" {" +
			                   "SubShader { Pass { " +
			                   "    Blend SrcAlpha OneMinusSrcAlpha " +
			                   "    ZWrite Off Cull Off Fog { Mode Off } " +
			                   "    BindChannels {" +
			                   "      Bind \"vertex\", vertex Bind \"color\", color }" +
			                   "} } }" );
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}//materials
		mat.SetPass(0);
		
		
		// GL.LINES takes vertices in pairs, and each pair forms one segment.
		GL.Begin(GL.LINES);
		
		if(!invertCols){
			GL.Color(Color.white);
		}else{
			GL.Color(Color.black);
		}
		
		//each line set
		Vector3 lastPos = new Vector3(camObj.transform.position.x-50,0,0);
		for(int i = 0; i < lineObjs.Count; i++){
			
			//transition first
			
			
			Vector3[] lines = lineObjs[i].GetComponent<VectorObj>().GetLines();
			GL.Vertex(lastPos);
			GL.Vertex(lines[0]);
			
			for(int j = 0; j < lines.Length;j+=2){
				GL.Vertex(lines[j]);
				GL.Vertex(lines[j+1]);
			}//j<lines
			lastPos = lines[lines.Length -1];
		}//i<lineObjs.size
		GL.Vertex(lastPos);
		GL.Vertex(new Vector3(camObj.transform.position.x+50,0,0));

		//aiming
		if(aiming){
			float angle1 = 0;
			float angle2 = 0;
			Vector3 v1 = Vector3.zero;
			Vector3 v2 = Vector3.zero;
			// Draws the aim arc from 0 to 70 degrees in 3-degree chords, with radius 2.5, centred
			// 2 units above the frog.
			for(float angle = minAimAngle;angle <= maxAimAngle;angle += 3){
				angle1 = angle* Mathf.Deg2Rad;
				angle2 = (angle + 3)* Mathf.Deg2Rad;	
				v1.x = Mathf.Sin(angle1);
				v1.y = Mathf.Cos(angle1);
				v2.x = Mathf.Sin(angle2);
				v2.y = Mathf.Cos(angle2);
				
				GL.Vertex(currentFrog.transform.position + v1*2.5f + Vector3.up*2);
				GL.Vertex(currentFrog.transform.position + v2*2.5f +  Vector3.up*2);
				
			}//angles	
			
			//current aim point
			v1.x = Mathf.Sin(aimAngle* Mathf.Deg2Rad);
			v1.y = Mathf.Cos(aimAngle* Mathf.Deg2Rad);
			GL.Vertex(currentFrog.transform.position + v1*2 + Vector3.up*2);
			GL.Vertex(currentFrog.transform.position + v1*4+ Vector3.up*2);
			v2 = Vector3.Cross(v1,Vector3.forward);
			GL.Vertex(currentFrog.transform.position + v1*4 +  Vector3.up*2);
			GL.Vertex(currentFrog.transform.position + v1*3.7f +  Vector3.up*2 + v2*0.2f);
			GL.Vertex(currentFrog.transform.position + v1*4 + Vector3.up*2);
			GL.Vertex(currentFrog.transform.position + v1*3.7f +  Vector3.up*2 - v2*0.2f);
			
		}//aiming

		//particles
		for(int i = 0; i < particles.Count;i++){
			// Flashy particles get a random bright colour every frame, and each trail is drawn as
			// a chain of segments.
			GL.Color(particles[i].col);

			//inverts
			if(invertCols && !particles[i].flashy){
				Color tempCol = particles[i].col;
				tempCol.r = tempCol.r * -1 + 1;
				tempCol.g = tempCol.g * -1 + 1;
				tempCol.b = tempCol.b * -1 + 1;
				GL.Color(tempCol);
			}else if(particles[i].flashy){
					Color tempCol = particles[i].col;
					tempCol.r = Random.Range(0.5f,1.0f);
					tempCol.g = Random.Range(0.5f,1.0f);
					tempCol.b = Random.Range(0.5f,1.0f);
					GL.Color(tempCol);
			}


			
			if(particles[i].trail != null){
				for(int j = 0; j < particles[i].trail.Count - 1;j++){
					GL.Vertex(particles[i].trail[j]);
					GL.Vertex(particles[i].trail[j+1]);
				}//j< trail
			}
			
			
			
		}//particles
		
		
		
		GL.End();
		
	}//drawnow
	
	//returns a single unit line
	Vector3[] GetLines(){
		// Returns a single segment from the origin to one unit along +x.
		Vector3[] lines = new Vector3[2];
		lines[0] = Vector3.zero;
		lines[1] = Vector3.right;
		return lines;
	}//get lines
	
}//class
