// Replacement for iTween: MoveTo, ScaleTo, FadeTo and ValueTo tween over their time, one component a
// tween on the target, sending ValueTo's value each frame and its completion message at the end.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutQuad }

	string kind;
	Vector3 from, to;
	float time, delay, elapsed;
	Hashtable args;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static void launch(GameObject target, string kind, Vector3 from, Vector3 to, float time, Hashtable args){
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.from = from;
		t.to = to;
		t.time = time;
		t.args = args;
		t.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time){
		launch(target, "move", target.transform.position, position, time, new Hashtable());
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time){
		launch(target, "scale", target.transform.localScale, scale, time, new Hashtable());
	}

	public static void FadeTo(GameObject target, float alpha, float time){
		SpriteRenderer r = target.GetComponentInChildren<SpriteRenderer>();
		launch(target, "fade", new Vector3(r == null ? 1 : r.color.a, 0, 0), new Vector3(alpha, 0, 0), time, new Hashtable());
	}

	public static void ValueTo(GameObject target, Hashtable args){
		launch(target, "value", new Vector3(System.Convert.ToSingle(args["from"]), 0, 0), new Vector3(System.Convert.ToSingle(args["to"]), 0, 0), System.Convert.ToSingle(args["time"]), args);
	}

	GameObject receiver(string key){ return (GameObject)args[key + "target"] ?? gameObject; }

	void Update(){
		if(delay > 0){
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		// Without an easetype entry this stub leaves the tween linear, while iTween itself
		// defaults to easeOutExpo. Only easeOutQuad is handled here.
		if(args["easetype"] is EaseType && (EaseType)args["easetype"] == EaseType.easeOutQuad) p = 1 - (1 - p) * (1 - p);
		Vector3 v = Vector3.Lerp(from, to, p);
		if(kind == "move") transform.position = v;
		else if(kind == "scale") transform.localScale = v;
		else if(kind == "fade")
			foreach(SpriteRenderer r in gameObject.GetComponentsInChildren<SpriteRenderer>()) r.color = new Color(r.color.r, r.color.g, r.color.b, v.x);
		else if(args.ContainsKey("onupdate")) receiver("onupdate").SendMessage((string)args["onupdate"], v.x);
		if(elapsed < time) return;
		Destroy(this);
		if(args.ContainsKey("oncomplete")) receiver("oncomplete").SendMessage((string)args["oncomplete"]);
	}
}
