using UnityEngine;

public class ModifierSelection : MonoBehaviour {
	public int modifierType;
	public string toggletype = "modifier";
	public bool state;

	void OnClick(){
		state = !state;
		GameObject.FindWithTag("manager").GetComponent<GameManager>().toggleButton(toggletype, modifierType, state);
	}
}
