/*
 * Fades the splash sprite from black to full brightness over one second, holds it for two seconds,
 * and fades it back to black. It then resets player data and loads the main menu. Both fades pass
 * their value through tweenOnUpdateCallBack, which writes it to the SpriteRenderer as an equal
 * grey tint on all three channels.
 */
using UnityEngine;

public class splashscreen : MonoBehaviour {
	public GameObject Splash;
	public UILabel l;
	float brightness;
	bool flashShown;
	
	void Start () {
		brightness = 0;
		iTween.ValueTo( Splash, iTween.Hash ( "from", brightness, "to", 1f, "time", 1f, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack", "oncompletetarget", this.gameObject, "oncomplete", "showFlash", "easetype", iTween.EaseType.easeOutQuad ) );
	}
	
	void tweenOnUpdateCallBack( float newValue ) {
		brightness = newValue;
		Splash.GetComponent<SpriteRenderer>().color = new Color(brightness, brightness, brightness);
	}
	
	void showFlash () {
		flashShown = true;
		brightness = 1;
		iTween.ValueTo( Splash, iTween.Hash ( "delay", 2, "from", brightness, "to", 0f, "time", 1f, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack", "oncompletetarget", this.gameObject, "oncomplete", "showFlashCompleted", "easetype", iTween.EaseType.easeOutQuad ) );
	}
	
	void showFlashCompleted () {
		player.initialize();
		Application.LoadLevel("mainmenu");
	}
} 
