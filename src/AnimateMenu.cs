using UnityEngine;

public class AnimateMenu : MonoBehaviour {

	public void showMe(){
		gameObject.SetActive(true);
	}

	public void hideMe(){
		gameObject.SetActive(false);
	}
}
