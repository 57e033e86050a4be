using UnityEngine;

/// <summary>
/// Creates a manager only when no object tagged "manager" exists.
/// </summary>
public class managerCreate : MonoBehaviour {
	public GameObject manager;
	// Use this for initialization
	void Awake () {
		GameObject go = GameObject.FindGameObjectWithTag("manager");
		if(go==null){
			Instantiate(manager, transform.position, Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
