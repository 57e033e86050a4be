/*
 * A persistent controller that survives scene loads and restores player state whenever scene 1
 * loads. Awake builds the modifier set, and Start keeps the object alive across loads.
 * OnLevelWasLoaded runs init for scene 1, which reads the shard timing and then either starts the
 * Facebook chain or loads progress from PlayerPrefs. Shards regenerate over time: shardTime is the
 * moment every spent shard is back, and each play moves it 7 minutes later.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public FacebookManager facebookManager;
    public SoundManager soundManager;
	public UIManager uiManager;
	public bool initialized = false;

	void init(){
		uiManager = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
		getUserStats();
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
	}

	void Awake () {
		ReadWriteModifiers.createModifiers();
		initialized = true;
	}

	/// <summary>
	/// Scene index 1 is the main menu; any other index is logged as the game field.
	/// </summary>
	void OnLevelWasLoaded(int level){
		switch(level){
			case 1:
				this.init();
				ReadWriteModifiers.disableAll();
				if(GoogleAnalytics.instance){
					GoogleAnalytics.instance.LogScreen("Main Menu");
				}
		
			break;
			default:
				if(GoogleAnalytics.instance){
					GoogleAnalytics.instance.LogScreen("Game Field");
				}
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The kind selects the action. For 'modifier', nr is the modifier index. For 'sound' and
	/// 'music', active is the mute flag. Any other kind is ignored.
	/// </summary>
	public void toggleButton(string toggletype, int nr, bool active){
		if(toggletype == "modifier"){
			ReadWriteModifiers.setActive(nr,active);
		}else if(toggletype == "sound"){
			soundManager.muteSound(active);
		}else if(toggletype == "music"){
			soundManager.muteMusic(active);
		}
	}

	/// <summary>
	/// Does nothing without a shard. Otherwise it fixes the modifier counts, spends a shard by
	/// advancing the timer, then loads the game field.
	/// </summary>
	public void play(){
		if(UserManager.shards > 0){
			ReadWriteModifiers.setNewModifierCounts();
			HandleShards(true);
			Application.LoadLevel("gamefield");
		}
	}
	
	public void mainMenu(){
		AdmobAd.Instance().LoadInterstitialAd();
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("mainmenu");
	}
	
	public void FbookConnect(){

	}

	/// <summary>
	/// A shardTime in the past is clamped to now, so unused recharge time does not bank. With add
	/// set, 7 minutes are appended and stored as text, which getUserStats parses back with
	/// DateTime.Parse.
	/// </summary>
	public int HandleShards(bool add){

		System.DateTime shardTime = UserManager.shardTime;
		System.DateTime now = System.DateTime.Now;
		if(shardTime < now){
			shardTime = now;
		}
		if(add){
			shardTime = shardTime.AddMinutes(7);
			PlayerPrefs.SetString( "shards", shardTime.ToString());
		}
		UserManager.shardTime = shardTime;
		// Returns the number of shards still recharging. For example, shardTime 10 minutes ahead
		// gives ceil(10/7) = 2, leaving 3 of 5 available.
		return Mathf.CeilToInt((float)(shardTime - now).TotalMinutes/7.0f);
	}

	public void updateShards(){
		// 5 is the shard capacity.
		UserManager.shards = 5 - this.HandleShards(false);
		uiManager.setShards();
	}
	
	private void getUserStats(){
		// A missing key defaults to now, which leaves nothing recharging and 5 shards available.
		UserManager.shardTime = System.DateTime.Parse(PlayerPrefs.GetString( "shards", System.DateTime.Now.ToString()) );
		UserManager.shards = 5 - HandleShards(false);
		// Facebook users get their stats from the server through the Facebook chain; everyone else
		// gets them from PlayerPrefs.
		if(PlayerPrefs.GetInt("facebook", 0) == 1){
			facebookManager.UseFacebook();
		}else{
			UserManager.lvl =PlayerPrefs.GetInt("lvl",1);
			UserManager.curr_xp =PlayerPrefs.GetInt("curr_xp",0);
			// max_xp is derived rather than stored. Level 1 needs 100, and each further level adds
			// 50, so level 4 needs 250.
			UserManager.max_xp = 100+50*(UserManager.lvl-1);
			UserManager.coins =PlayerPrefs.GetInt("coins",0);
			UserManager.highScore =PlayerPrefs.GetInt("score",0);
			ReadWriteModifiers.updateModifiersFromString(PlayerPrefs.GetString("modifiers","0,0,0,0,0"));
			uiManager.updateUI();
		}
	}

	
}
