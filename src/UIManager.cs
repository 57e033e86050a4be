/*
 * Writes UserManager's static values into the main-menu widgets and manages the Facebook
 * leaderboard bars and the loading overlay. updateUI refreshes coins, shard icons, level, xp
 * percentage, progress bar and high score in one pass, and GameManager and FacebookManager call it
 * after stats load. Loading shows the Loader object with a new message, and Loading_End hides it.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	public UILabel lvlLabel;
	public UILabel coinsLabel;
	public UILabel lvlProcent;
	public GameObject lvlBar;

	public UILabel coins;

	public UISprite[] shards;

	public GameObject faceBookScoreContainer;
	public GameObject facebookScore;
	public GameObject facebookBtn;
	public GameObject Loader;

	// Use this for initialization
	void Start () {
	}

	public void updateUI(){
		setCoins();
		setShards();
		setLvl(UserManager.lvl);
		setlvl_procent();
		setlvl_progress_barr();
		setScore();
	}
	
	public void setCoins(){
		this.coins.text = UserManager.coins.ToString();
	}

	private void setlvl_procent(){
		// Rounds xp to a whole percent. For example, 40 of 150 is 26.67, shown as 27%. The cast
		// makes this float division.
		int lvl_procent = Mathf.RoundToInt( ((float)UserManager.curr_xp / UserManager.max_xp)*100.0f );
		this.lvlProcent.text = lvl_procent.ToString() + "%";
	}

	private void setlvl_progress_barr(){
		int lvl_procent = Mathf.RoundToInt( ((float)UserManager.curr_xp / UserManager.max_xp)*100.0f );
		xpbar xp = this.lvlBar.GetComponent<xpbar>();
		xp.setXpTo(lvl_procent);
	}

	private void setScore(){
		// Skipped when no FacebookGUI-tagged object exists. Otherwise the first UILabel under it
		// receives the high score.
		GameObject go = GameObject.FindWithTag("FacebookGUI");
		if(go!=null){
			var labels = go.GetComponentsInChildren<UILabel>();
			labels[0].text = UserManager.highScore.ToString();
		}
	}

	/// <summary>
	/// Enables the first UserManager.shards icons and hides the rest. For example, 3 shards with 5
	/// icons enables indices 0 to 2.
	/// </summary>
	public void setShards(){
		for(int i =0; i < this.shards.Length; i ++){
			this.shards[i].enabled = i < UserManager.shards;
		}
	}

	private void setLvl(int lvl){
		this.lvlLabel.text = lvl.ToString();
	}

	/// <summary>
	/// Relies on the prefab's label order: index 1 gets the rank, and index 0 gets the name and
	/// score. Scale is reset after reparenting, and the table repositions on every call. Returns
	/// the bar's UITexture so a later picture can replace the placeholder.
	/// </summary>
	public UITexture addFriendBar(int nr, string name, string score, Texture img){
		var grid = this.faceBookScoreContainer.GetComponent<UITable>();
		var newBar = Instantiate(facebookScore,Vector3.zero,Quaternion.identity) as GameObject;

		var labels = newBar.GetComponentsInChildren<UILabel>();
		var pic = newBar.GetComponentInChildren<UITexture>();
		labels[1].text = nr.ToString();
		labels[0].text = name+"\nScore: "+score;
		pic.mainTexture = img;
		newBar.transform.parent = this.faceBookScoreContainer.transform;
		newBar.transform.localScale = new Vector3(1,1,1);
		grid.Reposition();
		return pic;
	}

	public void resetFriends(){
		foreach (Transform child in faceBookScoreContainer.transform) {
			// Destroy takes effect at the end of the frame, so the old bars still exist until
			// then.
			Destroy(child.gameObject);
		}
	}

	public void showFriends(){
		facebookBtn.SetActive(false);
		// Hides the connect button and activates the container's grandparent, the panel that holds
		// the leaderboard.
		faceBookScoreContainer.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
	}

	public void Loading(string loading_txt){
		Loader.SetActive(true);
		UILabel label = Loader.GetComponentInChildren<UILabel>();
		label.text = loading_txt;
	}

	public void Loading_End(){
		Loader.SetActive(false);
	}
}
