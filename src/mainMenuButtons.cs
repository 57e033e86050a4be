/*
 * Handles main-menu button presses. Each press plays the click sound through the persistent
 * GameManager, then switches panels with AnimateMenu or hands off to GameManager and
 * FacebookManager. The manager is found by the 'manager' tag at Start, so that object must already
 * exist. Next chooses the route: with shards it opens modifier selection if any modifiers are
 * owned and otherwise plays at once; without shards it shows the no-shards panel. A coroutine
 * refreshes the shard timer and count every half second while the menu lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mainMenuButtons : MonoBehaviour {

    private GameManager gameManager;
    public UITable modifierField;
	public UITable shopfield;
	public GameObject[] buttons;
    public GameObject[] shopItems;
    public GameObject Main_Menu;
    public GameObject Modifier_Menu;
    public GameObject Shop_Menu;
    public GameObject No_Shards_Menu;
    public GameObject how_do_i_play_screen;
	/// <summary>
	/// Hidden while the how-to-play screen is open. On close it returns only if Facebook is
	/// connected.
	/// </summary>
	public GameObject myFaceBookFriendsList;
	public UILabel Shard_Timer;
	// Use this for initialization
	void Start () {
		init();
	}

	void init(){
		this.gameManager = GameObject.FindWithTag("manager").GetComponent<GameManager>();
		StartCoroutine(ShardCounter());
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickPlay(){
        this.gameManager.soundManager.onBtnClick();
        this.gameManager.play();
	}
    public void OnClickShop()
    {
        this.gameManager.soundManager.onBtnClick();
        // Filled before fading in, so the shown counts are current.
        this.fillShop();
        AnimateMenu mainFade = Main_Menu.GetComponent<AnimateMenu>();
        AnimateMenu shopFade = Shop_Menu.GetComponent<AnimateMenu>();
        mainFade.hideMe();
        shopFade.showMe();
    }

    public void onCloseModifiers()
    {
        this.gameManager.soundManager.onBtnClick();
        AnimateMenu mainFade = Main_Menu.GetComponent<AnimateMenu>();
        AnimateMenu modFade = Modifier_Menu.GetComponent<AnimateMenu>();
        modFade.hideMe();
        mainFade.showMe();
    }

    public void onCloseShards()
    {
        this.gameManager.soundManager.onBtnClick();
        AnimateMenu mainFade = Main_Menu.GetComponent<AnimateMenu>();
        AnimateMenu shardFade = No_Shards_Menu.GetComponent<AnimateMenu>();
        shardFade.hideMe();
        mainFade.showMe();
    }

    public void OnCloseShop()
    {
        this.gameManager.soundManager.onBtnClick();
        AnimateMenu mainFade = Main_Menu.GetComponent<AnimateMenu>();
        AnimateMenu shopFade = Shop_Menu.GetComponent<AnimateMenu>();
        shopFade.hideMe();
        mainFade.showMe();
    }
    public void OnCloseHowDoI()
    {
		if(this.gameManager.facebookManager.IsConnected){
			this.myFaceBookFriendsList.SetActive(true);
		}
        this.gameManager.soundManager.onBtnClick();
        how_do_i_play_screen.SetActive(false);
    }
    public void OnShowHowDoI()
    {
		this.myFaceBookFriendsList.SetActive(false);
        this.gameManager.soundManager.onBtnClick();
        how_do_i_play_screen.SetActive(true);
    }

	public void OnClickRetry(){
	}
	public void OnClickMenu(){
	}


	public void OnExit(){
		Application.Quit();
	}
	public void OnClickNext(){
        this.gameManager.soundManager.onBtnClick();
		AnimateMenu mainFade = Main_Menu.GetComponent<AnimateMenu>();
		mainFade.hideMe();
		// The main menu is already hidden at this point, so each branch must show another panel or
		// leave the scene.
		if(UserManager.shards > 0){
            if(ReadWriteModifiers.getTotalModifierCount() > 0)
            {
                this.setCurrentModifiers();
                Modifier_Menu.GetComponent<AnimateMenu>().showMe();
            }
            else
            {
                this.gameManager.play();
            }
		}else{
			No_Shards_Menu.GetComponent<AnimateMenu>().showMe();
		}
	}

	public void OnClickFacebook(){
        this.gameManager.soundManager.onBtnClick();
		this.gameManager.facebookManager.UseFacebook();
	}

	public void InviteFacebook(){
        this.gameManager.soundManager.onBtnClick();
		this.gameManager.facebookManager.Invite();
	}

	public void onToggle(){

	}

	/// <summary>
	/// One shop item is created per modifier, from the prefab at the same index in shopItems, so
	/// shopItems needs at least as many entries as there are modifiers.
	/// </summary>
	public void fillShop(){
		foreach (Transform child in shopfield.transform) {
			Destroy(child.gameObject);
		}
		int c = 0;
		foreach(myModifier mod in ReadWriteModifiers.myModifiers){
			var newItem = Instantiate(shopItems[c],Vector3.zero,Quaternion.identity) as GameObject;
			c++;
			shopitem item = newItem.GetComponent<shopitem>();
			item.setCount(mod.modifierCount);
			newItem.transform.parent = this.shopfield.transform;
			newItem.transform.localScale = new Vector3(1,1,1);
		}
		shopfield.Reposition();

	}

	/// <summary>
	/// Only modifiers with a positive count get a button. c still advances for every modifier, so
	/// the prefab and the one-based modifierType stay aligned. For example, counts 0,2,0,1,0 give
	/// buttons of type 2 and 4.
	/// </summary>
	public void setCurrentModifiers(){
		foreach (Transform child in modifierField.transform) {
			Destroy(child.gameObject);
		}
		int c = 0;
		
		foreach(myModifier mod in ReadWriteModifiers.myModifiers){
			if(mod.modifierCount > 0){
				var newItem = Instantiate(buttons[c],Vector3.zero,Quaternion.identity) as GameObject;
				var item = newItem.GetComponent<ModifierSelection>();
                item.modifierType = c + 1;
				newItem.transform.parent = this.modifierField.transform;
				newItem.transform.localScale = new Vector3(1,1,1);
			}
			c++;
		}
		this.modifierField.Reposition();
	}

	/// <summary>
	/// Loops until the menu object is destroyed, which stops the coroutine.
	/// </summary>
	IEnumerator ShardCounter(){
		while(true){
			System.TimeSpan tspan = (UserManager.shardTime - System.DateTime.Now);
			// Minutes left within the current 7-minute shard. For example, 16 minutes 5 seconds
			// remaining gives 16 - 7*2 = 2, displayed as 2:05.
			int mins = (int)tspan.TotalMinutes - (7*Mathf.FloorToInt((int)tspan.TotalMinutes/7.0f));
			int sec  = tspan.Seconds;
			Shard_Timer.text = mins.ToString()+":"+((sec.ToString().Length == 1) ? "0" +sec.ToString() : sec.ToString());
			// Recomputes the available shards on every tick, keeping the icons in step with the
			// timer.
			gameManager.updateShards();
			yield return new WaitForSeconds(0.5f);
		}
	}


}
