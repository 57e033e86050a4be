/*
 * Animates a bar sprite's width toward a target derived from a percentage, one pixel per frame;
 * each new request restarts the slide.
 */
using System.Collections;
using UnityEngine;

public class xpbar : MonoBehaviour {

	public int maxWidth;
	public int minWidth;
	public UISprite bar;

	int setWidthTo;

	public void setXpTo(int procent){
		int tempwidth = maxWidth - minWidth;
		// For example, max 200, min 100 and 50 percent give 50, so the target is 150.
		float inbetweencalc = (tempwidth / 100.0f) * procent;
		int procentvalue = Mathf.RoundToInt(inbetweencalc);
		setWidthTo = minWidth + procentvalue;
		StopCoroutine ("slidebar");
		StartCoroutine ("slidebar");
	}

	IEnumerator slidebar(){
		Debug.Log(setWidthTo);
		if (bar.width < setWidthTo) {
						while (bar.width < setWidthTo) {
								bar.width += 1;
								yield return null;
						}
		} else {
						while (bar.width > setWidthTo) {
								bar.width -= 1;
								yield return null;
						}
		}
	}


}
