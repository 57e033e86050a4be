/*
 * Plays the click, item-removal and coin clips on aSource unless effects are muted. Background
 * music on bSource starts in Start. Muting music sets its volume to 0 instead of stopping it, so
 * the track keeps its position.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource aSource;
	public AudioSource bSource;
	public AudioClip btnClick;
	public AudioClip itemRemove;
	public AudioClip coins;
	
	public bool mutesfx;

	public void onBtnClick(){
		if(!mutesfx)
			aSource.PlayOneShot(this.btnClick);
	}

	public void onItemRemove(){
		if(!mutesfx)
			aSource.PlayOneShot(this.itemRemove);
	}
	public void onCoins(){
		if(!mutesfx)
			aSource.PlayOneShot(this.coins);
	}

	public void muteSound(bool active){
		mutesfx = active;
	}
	public void muteMusic(bool active){
		if(!active){
			bSource.volume = 1;
		}else{
			bSource.volume = 0;
		}
	}

	// Use this for initialization
	void Start () {
		mutesfx = false;
		bSource.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
