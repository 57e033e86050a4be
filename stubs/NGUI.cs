// Replacement for the NGUI widgets the menus use (labels, sprites, textures, buttons, tables):
// the members the scripts call, with NGUI's click message running a button's onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
	public int width;
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}

public class UI2DSprite : MonoBehaviour {
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick(){
		foreach(EventDelegate d in onClick) d.Execute();
	}
}

public class EventDelegate {
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName){
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute(){ engine.call(target, methodName); }
}

public class UITable : MonoBehaviour {
	/// <summary>Lays the children out in order, one under the other.</summary>
	public void Reposition(){
		int row = 0;
		foreach(Transform child in transform) child.position = transform.position + new Vector3(0, -row++, 0);
	}
}
