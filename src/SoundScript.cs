/*
 * Plays sound effects chosen by a key string passed to PlaySFX, which picks the clip, the
 * AudioSource, the volume and the pitch, and playSFX gates every call. DontDestroyOnLoad in Start
 * keeps this object across scene loads. Most clips play through the component's own audio source,
 * while random-pitched tings use dingSource and quiet graze sounds use grazeSource.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {
	public AudioClip sfx_crash;
	public AudioClip sfx_ting;
	public AudioClip sfx_boost;
	public AudioClip sfx_bim;
	public AudioClip sfx_checkpoint;
	public AudioClip sfx_turn;
	public AudioClip sfx_grazeCorner;
	public AudioClip sfx_cSwitchA;
	public AudioClip sfx_cSwitchB;
	public AudioClip sfx_finish;
	public AudioClip sfx_fireworkA;
	public AudioClip sfx_fireworkB;
	public AudioClip sfx_fireworkC;
	public AudioSource dingSource;
	public AudioSource grazeSource;

	public float sfx_volume=1.0f;
	public bool playSFX=true;

	void Start(){
		DontDestroyOnLoad(this);
	}

	public void PlaySFX(string sfxString) {
		if(playSFX){
			// The pitch is reset on every call because "bimB" raises it to 1.1, and later clips on
			// this source would otherwise keep that pitch.
			audio.pitch=1.0f;
			switch(sfxString){
			case "crash":
				audio.PlayOneShot(sfx_crash, sfx_volume);
				break;
			case "firework":
				// A uniform draw over 0–300 is split into three equal bands, so each firework clip
				// has equal odds; for example, a draw of 150 plays clip B.
				float fireRand = Random.Range(0.0f,300.0f);
				if(fireRand<100){
					audio.PlayOneShot(sfx_fireworkA, sfx_volume);
				}else if(fireRand<200){
					audio.PlayOneShot(sfx_fireworkB, sfx_volume);
				}else{
					audio.PlayOneShot(sfx_fireworkC, sfx_volume);
				}
				break;
			case "graze":
				float grazeRand = Random.Range(0.0f,300.0f);
				if(grazeRand<100){
					// Graze reuses the three firework clips at 8% of sfx_volume, on its own
					// source.
					grazeSource.PlayOneShot(sfx_fireworkA, sfx_volume*0.08f);
				}else if(grazeRand<200){
					grazeSource.PlayOneShot(sfx_fireworkB, sfx_volume*0.08f);
				}else{
					grazeSource.PlayOneShot(sfx_fireworkC, sfx_volume*0.08f);
				}
				break;
			case "ting":
				// Seven equal bands each pick a fixed pitch multiplier; for example, a draw of 350
				// falls in the fourth band and plays at 1.3352 times normal pitch.
				float tingRand = Random.Range(0.0f,700.0f);
				if(tingRand<100){//1
					tingRand=1.0f;
				}else if(tingRand<200){//2
					tingRand=1.1223f;
				}else if(tingRand<300){//3
					tingRand=1.2599f;
				}else if(tingRand<400){//4
					tingRand=1.3352f;
				}else if(tingRand<500){//5
					tingRand=1.4985f;
				}else if(tingRand<600){//6
					tingRand=1.6819f;
				}else{//7
					tingRand=1.8881f;
				}
				dingSource.pitch=tingRand;
				dingSource.PlayOneShot(sfx_ting, sfx_volume);
				break;
			case "boost":
				audio.PlayOneShot(sfx_boost, sfx_volume);
				break;
			case "bimA":
				audio.PlayOneShot(sfx_bim, sfx_volume);
				break;
			case "bimB":
				audio.pitch=1.1f;
				audio.PlayOneShot(sfx_bim, sfx_volume);
				break;
			case "checkpoint":
				audio.PlayOneShot(sfx_checkpoint, sfx_volume);
				break;
			case "turn":
				audio.PlayOneShot(sfx_turn, sfx_volume);
				break;
			case "corner":
				audio.PlayOneShot(sfx_grazeCorner, sfx_volume);
				break;
			case "cSwitchA":
				audio.PlayOneShot(sfx_cSwitchA, sfx_volume);
				break;
			case "cSwitchB":
				audio.PlayOneShot(sfx_cSwitchB, sfx_volume);
				break;
			case "finish":
				audio.PlayOneShot(sfx_finish, sfx_volume);
				break;
			// Unknown keys play nothing.
			default:
				break;
			}
		}
	}

}
