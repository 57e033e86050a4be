using UnityEngine;
using System.Collections;

public class timer : MonoBehaviour {
	public UILabel myTimer;
	public float maxTime = 10;
	public GameObject timeIsUP;
	public GameObject stats_end;
	public GameObject mainmenu;
	
	public bool timeFinished; // time boolean
	
	public map Map;
	
	private bool running;
	
	public float timeOut;
	
	/// <summary>
	/// Static so that addTime can extend the running countdown without a reference to the timer.
	/// </summary>
	private static float endTime;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void startTimer () {
		endTime = Time.time + maxTime;
		running = true;
	}

	public static void addTime ( float time ) {
		endTime += time;
	}
	
	// check if time has not passed.
	// when the time has passed then let the afterpart know that the time is out
	void Update(){
		if ( ! running ) return;
		if ( ! timeFinished ) {
			// Rounded up, so the label reads 1 in the last second and the round ends at 0.
			int countDown = Mathf.CeilToInt( endTime-Time.time );
			
			if ( countDown > 0 ) {
				myTimer.text = countDown.ToString();
			} else {
				myTimer.text = "0";
				timeFinished = true;
				// Grace period before the field is removed; map also sets this to 2 during clears,
				// which delays the end while the timer is running down.
				timeOut = 2;
				timeIsUP.SetActive( true );
			}
		} else {
			if ( timeOut <= 0 ) {
				Map.RemoveField ();
				running = false;
				StartCoroutine ( show_stats () );
			} else {
				// Counts down only after time is up, so the value map sets earlier is overwritten
				// when the timer expires.
				timeOut -= Time.deltaTime;
			}
		}
	}
	
	IEnumerator show_stats () {
		yield return new WaitForSeconds(1.5f);
		Animator anim = timeIsUP.GetComponent<Animator>();
		anim.SetBool("finished", true);
		yield return new WaitForSeconds(0.5f);
		AnimateMenu menu = stats_end.GetComponent<AnimateMenu>();
		menu.showMe();
		yield return new WaitForSeconds(0.5f);
		CalculateGameStats calc = stats_end.GetComponent<CalculateGameStats>();
		calc.CalculateTotal();
	}
}
