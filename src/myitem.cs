using UnityEngine;

public class myitem : item {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	
	
}
