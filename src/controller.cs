using UnityEngine;
using System.Collections;

public class controller : MonoBehaviour {
	Vector3 rest;

	void Start () {
		rest = transform.position;
	}

	// shakes the camera briefly, more for a larger strength, none for 0
	public void setShake(int strength){
		if(strength > 0)
			StartCoroutine(shake(strength * 0.05f));
	}

	IEnumerator shake(float amount){
		for(float t = 0; t < 0.3f; t += Time.deltaTime){
			transform.position = rest + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			yield return null;
		}
		transform.position = rest;
	}
}
