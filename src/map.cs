/*
 * Builds a 7-by-9 grid of recycled item objects and lets the player rotate the four neighbours of
 * any inner cell. Every change schedules a delayed check. When items.check returns true,
 * slideItems moves inactive items above the field, drops the active ones down, scores them, then
 * refills and checks again, so cascades chain. GameItems[x,y] and each item's own setMyPos
 * coordinates must always agree. canIRotate blocks input while a cascade runs, and notRotated
 * counts refills since the last rotation for the score bonus and camera shake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class map : MonoBehaviour {
	public GameObject GameItem;
	public controller CameraControl;

	/// <summary>
	/// Indexed [column x, row y] and static, so it is reachable without a map reference; Start
	/// replaces it.
	/// </summary>
	public static GameObject[,] GameItems;
	public static int fieldHorizontal = 7;
	public static int fieldVertical = 9;
	
	/// <summary>
	/// Distance in world units between neighbouring cells on both axes.
	/// </summary>
	float spacing = 0.64f;
	float startX;

	int countCheck;
	int modifierfound;
	int notRotated = 0; // how many times the items did not rotate
	bool canIRotate;

	private List<string> tempList = new List<string>();
	
	public int score;
	public UILabel scoreLabel;
	public int pointsPerItem = 100; // points you get for removing total items combo; items * 100
	public int pointsPerMultiplier = 10; // points you get per multiplier used; items * 10
	
	public timer Timer;
	
	private FacebookManager fbManager;
	private GameManager gameManager;
	
	// Use this for initialization
	void Start () {
		UserManager.coinsWonOnField = 0;
		
		scoreLabel.text = score.ToString();
		
		CameraControl = Camera.main.transform.GetComponent<controller>();

		this.notRotated = 0;
		
		this.score = 0;

		// Centres the columns on the map's origin: Floor(7/2) = 3, so startX = -1.92, and the
		// columns run from -1.92 to 1.92.
		startX = Mathf.Floor(fieldHorizontal/2f) * spacing * -1;

		GameItems = new GameObject[fieldHorizontal,fieldVertical];
		
		fbManager = GameObject.FindGameObjectWithTag("manager").GetComponent<FacebookManager>();
		gameManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();

		Timer.startTimer();

		createField();
	}

	// the more items you remove, the more points you win
	// plus the more multipliers you use, the more points you win
	void addScore ( int totalItems ) {
		// This bonus grows with each refill that happened without a rotation in between;
		// rotateItems resets it to zero.
		int pointsForMultipliers = pointsPerMultiplier * notRotated;
		// Example with 6 items and notRotated 2: 6*100 + 6*10 + 6*20 = 600 + 60 + 120 = 780
		// points.
		int itemsMoreThanFive = (totalItems-5) * pointsPerMultiplier;
		int sum = (totalItems * pointsPerItem) + (totalItems * itemsMoreThanFive) + (totalItems * pointsForMultipliers);
		
		score += sum;
		scoreLabel.text = score.ToString();
	}
	
	void createField () {
		for ( int row = 0; row < fieldHorizontal; row++ ) {
			for ( int col = 0; col < fieldVertical; col++ ) {
				// Here row is the horizontal index x and col the vertical index y.
				Vector3 pos = transform.position + new Vector3 ( startX + row * spacing, 0 + col * spacing, 0 );
				GameItems[row,col] = Instantiate( GameItem, pos, Quaternion.identity ) as GameObject;
				GameItems[row,col].transform.parent = transform;
				
				// The upper bound is exclusive, so types run from 1 to 6.
				int clr = Random.Range ( 1,7 );
				item Item = GameItems[row,col].GetComponent<item>();
				
				Item.setMyPos ( row, col );
				Item.setType ( clr );
				modifiers.randomModifier ( Item );
			}
		}
		
		canIRotate = true;
		this.checkItemsAfter(0.5f);
	}
    
	private void checkItems() {
		if ( items.check () ) {
			// After the round time runs out, the timer waits for timeOut before ending, so each
			// cascade postpones the end by two seconds.
			Timer.timeOut = 2;
			StartCoroutine ( slideItems () );
		}
	}
	
	private IEnumerator slideItems () {
		gameManager.soundManager.onItemRemove();
		
		// Stays false until the refill below finishes, so rotateItems is ignored mid-cascade.
		canIRotate = false;
		
		int CoinsFound = 0;

		int TotalItemsDestroyed = 0;
		
		for ( int row = 0; row < fieldHorizontal; row++ ) {
			// Counts the removed items in this column so far, so each one is stacked higher above
			// the field: 13.36, then 12.72, and so on.
			int colDisabled = 0;
			
			for ( int col = 0; col < fieldVertical; col++ ) {
				GameObject thisItem = GameItems[row,col];
				
				if ( !thisItem.GetComponent<item>().isActive () ) { // DISABLED ITEMS GET PUT AT TOP OF FIELD
					TotalItemsDestroyed += 1;
					colDisabled++;
					
					if ( thisItem.GetComponent<item>().coinActive ) { CoinsFound++; }
					
					thisItem.GetComponent<item>().setExplosion();
					thisItem.transform.position = new Vector3 ( startX + row * spacing, 14 - (spacing * colDisabled), 0);
				}
				
                if ( thisItem.GetComponent<item>().isActive() ) {
                    // Gravity: scan down for the nearest active item and swap into the slot just
                    // above it, or into slot 0 if none is found. Example: inactive at y 0 and 1,
                    // active at y 2: the y 2 item moves to 0. Then y 3 finds y 2 empty and moves
                    // to 1.
                    if ( col > 0 && ! GameItems[row,(col-1)].GetComponent<item>().isActive() ) {
                        for ( int i = col-1; i >= 0; i-- ) {
                            if ( GameItems[row,i].GetComponent<item>().isActive() ) {
                                switch_coords( GameItems[row,(i+1)], thisItem );
                                break;
                            }

                            if ( i == 0 ) {
                                switch_coords( GameItems[row,i], thisItem );
                            }
                        }
                    }
				}
			}
		}
		
		// Each removed item that carried a coin is worth 10 coins.
		UserManager.coinsWonOnField += CoinsFound * 10;
		addScore( TotalItemsDestroyed );
		
		// The pending coin is later put on a newly generated item by modifiers.coinChance.
		if ( TotalItemsDestroyed > 6 ) {
			UserManager.coinsToBeAdded += 1;
		}
		
		// Gives the 0.2-second slide tweens time to finish before the refill starts.
		yield return new WaitForSeconds(0.5f);
		
		for ( int row = 0; row < fieldHorizontal; row++ ) {
			for ( int col = 0; col < fieldVertical; col++ ) {
				GameObject thisItem = GameItems[row,col];
				item thisItemScript = thisItem.GetComponent<item>();
				// After sliding, every inactive item sits above its column. It gets a new type and
				// modifier and then tweens down to its grid row y * spacing.
				if ( !thisItemScript.isActive () ) {
					int clr = Random.Range ( 1,7 );
					thisItemScript.setType ( clr );
					modifiers.randomModifier ( thisItemScript );
					thisItemScript.setActive();
					setItemPosition( thisItem, transform.TransformPoint(new Vector3 ( thisItem.transform.position.x, thisItemScript.getY () * spacing, 0 )), 0.4f );
					yield return null; // wait one frame before handling the next item
				}
			}
		}
		
		canIRotate = true;
		// Receives the count from before the increment, so the first refill after a rotation
		// passes 0.
		CameraControl.setShake(this.notRotated );
		notRotated += 1; // dont rotated = increase score on next succesfull removal
		// Another match repeats this coroutine; otherwise the field waits for the next rotation.
		this.checkItemsAfter(0.5f);
	}
	
	private void switch_coords ( GameObject from, GameObject to ) {
		item fromScript = from.GetComponent<item>();
		item toScript = to.GetComponent<item>();
		
		// Swaps both the array slots and the items' stored coordinates. Only `to` is tweened,
		// because in every call `from` is an inactive item already placed above the field.
		GameItems[fromScript.getX(), fromScript.getY()] = to;
		GameItems[toScript.getX(), toScript.getY()] = from;

		int tempX = fromScript.getX();
		int tempY = fromScript.getY();

		fromScript.setMyPos(toScript.getX(), toScript.getY());
		toScript.setMyPos( tempX, tempY );

		setItemPosition ( to, transform.TransformPoint(new Vector3 ( to.transform.position.x, toScript.getY () * spacing, 0 )), 0.2f );
	}
	
	private void moveAndSet( GameObject item, int col, int row ) {
	}

	private void setItemPosition ( GameObject g, Vector3 Pos, float speed ) {
		iTween.MoveTo( g, Pos, speed );
	}
	
	public void rotateItems( int x, int y ) {
		if ( Timer.timeFinished || ! canIRotate ) return;
		// Edge cells have no four neighbours, so they cannot be rotated.
		if ( x == 0 || x == fieldHorizontal-1 || y == 0 || y == fieldVertical-1 ) return;

		/* 
				row
				col+1
		col : row	col+1 : row
				col-1
				row  			*/		

		GameObject TopItemObject = GameItems[x,y+1];
		GameObject RightItemObject = GameItems[x+1,y];
		GameObject BottomItemObject = GameItems[x,y-1];
		GameObject LeftItemObject = GameItems[x-1,y];

		// Local targets using the createField layout, converted to world space below.
		Vector3 TopItemPos = new Vector3(startX + x * spacing, (y + 1) * spacing, 0);
		Vector3 RightItemPos = new Vector3(startX + (x + 1) * spacing, (y) * spacing, 0);
		Vector3 BottomItemPos = new Vector3(startX + x * spacing, (y - 1) * spacing, 0);
		Vector3 LeftItemPos = new Vector3(startX + (x - 1) * spacing, (y) * spacing, 0);

		// Set static coords
		GameItems[x,y+1] = LeftItemObject;
		GameItems[x+1,y] = TopItemObject;
		GameItems[x,y-1] = RightItemObject;
		GameItems[x-1,y] = BottomItemObject;

		// Set movable coords
		setItemPosition( GameItems[x,y+1], transform.TransformPoint( TopItemPos ), 0.2f );
		setItemPosition( GameItems[x+1,y], transform.TransformPoint( RightItemPos ), 0.2f );
		setItemPosition( GameItems[x,y-1], transform.TransformPoint( BottomItemPos ), 0.2f );
		setItemPosition( GameItems[x-1,y], transform.TransformPoint( LeftItemPos ), 0.2f );

		// Set movable inner variable data
		GameItems[x,y+1].transform.GetComponent<item>().setMyPos( x, y + 1 );
		GameItems[x+1,y].transform.GetComponent<item>().setMyPos( x + 1, y );
		GameItems[x,y-1].transform.GetComponent<item>().setMyPos( x, y - 1 );
		GameItems[x-1,y].transform.GetComponent<item>().setMyPos( x - 1, y );
		
		// A rotation resets the refill bonus and the shake strength.
		notRotated = 0;
        this.checkItemsAfter(0.5f);
	}

	private float checkItemsTime = 0f;
	private bool needToCheckItems = false;

	/// <summary>
	/// Only one deadline is kept, so a later call pushes back a check that has not run yet, and one
	/// check follows the latest change.
	/// </summary>
	void checkItemsAfter(float time){
		this.checkItemsTime = Time.time + time;
		this.needToCheckItems = true;

	}
	void ItemChecker(){
		if(this.needToCheckItems && Time.time >= this.checkItemsTime){
			this.checkItems();
			this.needToCheckItems = false;


		}
	}

	// Update is called once per frame
	void Update () {
        this.ItemChecker();
	}
	
	public void RemoveField() {
		// The score is saved only above UserManager.highScore; if fbManager.saveMyScore returns
		// false, it is stored locally under "score".
		if ( UserManager.highScore < score ) {
			if ( fbManager.saveMyScore( score ) == false ) {
				PlayerPrefs.SetInt("score", score);
			}
		}
		
		// Fades the whole field to transparent over half a second.
		iTween.FadeTo( this.gameObject, 0, 0.5f );
	}

	public void MainMenu() {
		gameManager.soundManager.onBtnClick();
		gameManager.mainMenu();
	}
}
