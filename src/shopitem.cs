/*
 * Shop row for one item. At start it greys out and swaps the sprite when the player's level is
 * below the requirement. A purchase deducts coins, raises the shown and stored counts, and
 * refreshes the coin display.
 */
using UnityEngine;

public class shopitem : MonoBehaviour {

	public int price;
	public int lvlrequirement;
	public int itemID;
	public int amount;
	public UIButton addBtn;
	public UILabel coinLbl;
	public UILabel countLbl;
	public UISprite background;
	public UI2DSprite currSprite;
	public Sprite activeSprite;
	public Sprite inActiveSprite;
	GameManager gm;
	
	// Use this for initialization
	void Start(){
		setupBar();
		// gm is set only here, so addItem relies on Start having run.
		gm = GameObject.FindGameObjectWithTag ("manager").GetComponent<GameManager>();
	}
	
	void Update(){
		
	}
	
	void setupBar(){
		if(UserManager.lvl >= lvlrequirement){
			background.color = Color.white;
			currSprite.sprite2D = activeSprite;
		}else{
			background.color = Color.grey;
			currSprite.sprite2D = inActiveSprite;
		}
	}

	void updateBar(){
		
	}

	public void showCount(){
		countLbl.text = amount.ToString();
	}

	public void setCount(int c){
		amount = c;
		showCount();
	}

	public void addItem(){
		// Coins and level must both meet the item's thresholds, or the click does nothing.
		if(UserManager.coins >= price && UserManager.lvl >= lvlrequirement){
			amount++;
			showCount();
			UserManager.coins -= price;
			ReadWriteModifiers.addModifierCount(itemID,1);
			gm.uiManager.setCoins();
		}
	}


}
