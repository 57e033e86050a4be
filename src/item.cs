/*
 * A single board tile holding its grid position, type, optional modifier or coin overlay, and an
 * active flag. setType picks the sprite and activates the tile. A click passes the tile's position
 * to the map component on the parent, which rotates items around it. Hovering scales active tiles
 * up and back with iTween. Found deactivates the tile, and setExplosion clears its overlay and
 * spawns the explosion prefab.
 */
using UnityEngine;

public class item : MonoBehaviour {
    
	int myPosX;
	int myPosY;
		
	public int myType;


	public bool imActive;

	public int modifier;
	public bool coinActive;

	public GameObject graphics;
	public GameObject modifierGraphics;
    public GameObject explosion;
	public Sprite[] sprites;
	public Sprite[] modifiers;
	public Sprite coin;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Types 1 to 6 map to sprites[0] to sprites[5]. Any other type leaves the current sprite
	/// unchanged.
	/// </summary>
	private void setColors(){
		switch(myType) {
		    
			case 1:
				graphics.GetComponent<SpriteRenderer>().sprite = sprites[0];
			break;
			case 2:
				graphics.GetComponent<SpriteRenderer>().sprite = sprites[1];
			break;
			case 3:
				graphics.GetComponent<SpriteRenderer>().sprite = sprites[2];
			break;
			case 4:
				graphics.GetComponent<SpriteRenderer>().sprite = sprites[3];
			break;
			case 5:
				graphics.GetComponent<SpriteRenderer>().sprite = sprites[4];
			break;
			case 6:
				graphics.GetComponent<SpriteRenderer>().sprite = sprites[5];
			break;

		}
	}

	/// <summary>
	/// A positive value indexes modifiers one-based, so 2 shows modifiers[1]. Zero or a negative
	/// value clears the modifier and hides the overlay.
	/// </summary>
	public void setModifier(int modifierType){
		if(modifierType > 0){
			modifier = modifierType;
			this.modifierGraphics.GetComponent<SpriteRenderer>().sprite = modifiers[modifierType-1];
			this.modifierGraphics.GetComponent<SpriteRenderer>().enabled = true;
		}else{
			this.modifier = 0;
			this.modifierGraphics.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Shares the overlay renderer with modifiers, so the coin sprite replaces any modifier sprite
	/// while the modifier value stays.
	/// </summary>
	public void setCoin(){
		this.coinActive = true;
		this.modifierGraphics.GetComponent<SpriteRenderer>().sprite = this.coin;
		this.modifierGraphics.GetComponent<SpriteRenderer>().enabled = true;
	}
	
	public void setMyPos(int x, int y){
		this.myPosX = x;
		this.myPosY = y;
	}
	
	public void setType(int type){
		this.myType = type;
		this.setColors();
		this.imActive = true;
	}
	/// <summary>
	/// For example, position (3, 5) gives '3_5'.
	/// </summary>
	public string getUniqueID(){
		return this.myPosX.ToString() + "_" + this.myPosY.ToString();
	}
	
	public static void actionOnType(int itemType, string Action, int newType=0){
		
	}
	
	public void onRollOver(){
		if(this.imActive)
			iTween.ScaleTo(this.gameObject,new Vector3(1.2f,1.2f,0),0.2f);
	}
	
	public void onRollOut(){
		if(this.imActive)
			iTween.ScaleTo(this.gameObject,new Vector3(1f,1f,0),0.2f);
	}

	/// <summary>
	/// Requires the parent to carry a map component.
	/// </summary>
	void OnClick(){
		transform.parent.GetComponent<map>().rotateItems(myPosX, myPosY);
	}

	void OnHover(bool isOver){
		if(isOver)
			onRollOver();
		else
			onRollOut();
	}
	
	public void Found(){
		this.imActive = false;
	}
	
	/// <summary>
	/// Leaves imActive unchanged.
	/// </summary>
	public void setExplosion(){
		this.setModifier(0);
		this.coinActive = false;
		Instantiate(this.explosion,transform.position,transform.rotation);
	}

	public void setActive(){
		this.imActive = true;
	}
	public bool isActive(){
		return imActive;
	}
	/// <summary>
	/// Runs regardless of imActive.
	/// </summary>
	public void notFound(){
		iTween.ScaleTo(this.gameObject,new Vector3(1.05f,1.05f,0),0.2f);
	}

	public int getItemType(){
		return this.myType;
	}
	
	public int getX(){
		return this.myPosX;
	}
	public int getY(){
		return this.myPosY;
	}

	

}
