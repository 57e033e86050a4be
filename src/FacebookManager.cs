/*
 * Connects the player to Facebook, then loads their profile, saved progress and the friends' score
 * leaderboard into the main-menu UI. UseFacebook starts a chain of callbacks: init, then login if
 * needed, then two Graph API requests for the name and the picture. Whichever of the two finishes
 * second calls setMyProfile. That fetches progress from the game server, parses it into
 * UserManager, then requests the app scores and builds one friend bar per entry. The uiManager
 * loader message is updated at each stage and hidden on the failure paths handled here or at the
 * end, and IsConnected turns true only once the scores arrive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Facebook;
using Facebook.MiniJSON;

public class FacebookManager : MonoBehaviour {

	public GameManager gameManager;
	public Texture noProfilePic;
	/// <summary>
	/// Stays null until the name response is parsed. GetMyPicture treats a non-empty dictionary as
	/// the sign that the name has arrived.
	/// </summary>
	private Dictionary<string,string> myProfile;
	/// <summary>
	/// Set by GetMyPicture. GetMyProfileName checks it for non-null to tell whether the picture
	/// came first.
	/// </summary>
	private Texture myProfilePic;
	public UIManager uiManager;
	/// <summary>
	/// Turns true only after the friends' score list loads. saveMyScore, saveMyStats and the menu's
	/// friends list all depend on it.
	/// </summary>
	public bool IsConnected;
	/// <summary>
	/// One counter shared by the name and picture requests and reset in ShowUser. Failures of
	/// either request increment it, so together they get three re-requests before loading ends.
	/// </summary>
	private int retries;

	/// <summary>
	/// Rebuilt from each score response. The picture callbacks in setMyPicture hold references to
	/// these entries and update them in place.
	/// </summary>
	List<myFriends> friends = new List<myFriends>();

	private void writeError(string error){
		Debug.Log(error);
	}

	/// <summary>
	/// Called when the stored facebook flag is 1 and from the menu's Facebook button. It looks up
	/// the UI manager first because every later step reports progress through it.
	/// </summary>
	public void UseFacebook(){
		uiManager = GameObject.FindWithTag("UI").GetComponent<UIManager>();
		uiManager.Loading("Connecting to facebook");

		FB.Init( OnFBInitiated );

	}

	private void OnFBInitiated() {

        // Skips the login dialog when a session already exists. Both branches end in ShowUser.
        if (FB.IsLoggedIn)
        {
			ShowUser();
        } else {
            FB.Login("email,publish_actions", OnFBUserLoggedIn);
        }
		
    }

    /// <summary>
    /// Goes on to ShowUser without inspecting the login result.
    /// </summary>
    private void OnFBUserLoggedIn(FBResult f) {
		
		ShowUser();
		
    }

	private void ShowUser(){

		// Reset before both requests are fired, because the two callbacks share the counter.
		retries = 0;
		// The two requests run concurrently and their callbacks can arrive in either order. Each
		// callback therefore checks for the other's data before calling setMyProfile.
		FB.API ("/me/", Facebook.HttpMethod.GET, GetMyProfileName);
		FB.API(GetPictureURL("me", 128, 128), Facebook.HttpMethod.GET, GetMyPicture);

	}

	private void scoreResult(FBResult r){
	}


	private void GetMyProfileName(FBResult response){

		uiManager.Loading("Receiving profile name");
		
		if (response.Error != null){
			// Post-increment means counter values 0, 1 and 2 re-issue the request. The next
			// failure, counted across both requests, logs the error and hides the loader.
			if(retries++ < 3){
				FB.API ("/me/", Facebook.HttpMethod.GET, GetMyProfileName);
			}else{
				writeError(response.Error);
				uiManager.Loading_End();
			}
			return;
		}
		
		uiManager.Loading("Received profile name");

		//Member profile data retrieved, decode JSON
		
		var dict = Json.Deserialize(response.Text) as Dictionary<string,object>;
		
		//Create new Dictionary of Member Profile Data
		this.myProfile = new Dictionary<string, string>();
		
		//Parse desired data
		object profileData;

		// Only the two name fields are copied. A missing key is left out of the dictionary rather
		// than stored as null.
		if ( dict.TryGetValue("first_name", out profileData) )
			this.myProfile["first_name"] = (string) profileData;
		if ( dict.TryGetValue("last_name", out profileData) )
			this.myProfile["last_name"] = (string) profileData;

		// Completes the profile only if the picture callback already ran; otherwise GetMyPicture
		// does it.
		if(this.myProfilePic!=null)
			setMyProfile();
	}

	private void GetMyPicture(FBResult response){

		if (response.Error != null){
			if(retries++ < 3){
				FB.API(GetPictureURL("me", 128, 128), Facebook.HttpMethod.GET, GetMyPicture);
			}else{
				writeError(response.Error);
				uiManager.Loading_End();
			}
			return;
		}
		
		myProfilePic = response.Texture;
		
		// Needs at least one name field. A name response with neither field leaves myProfile
		// empty, so setMyProfile is not reached from here.
		if(this.myProfile != null && this.myProfile.Count>0)
			setMyProfile();
	}

	/// <summary>
	/// Puts the picture into the first UITexture under the FacebookGUI-tagged object, then starts
	/// the progress download by coroutine name.
	/// </summary>
	private void setMyProfile(){
		var go = GameObject.FindWithTag("FacebookGUI");
		var label = go.GetComponentInChildren<UILabel>();
		var texture = go.GetComponentInChildren<UITexture>();
		texture.mainTexture = myProfilePic;

		uiManager.Loading("Getting user progress");
		StartCoroutine("userProgress");

	}

	private IEnumerator userProgress(){
		// Sends the Facebook user id plus a random t value from 0 to 99, since Range with ints
		// excludes the upper bound.
		WWW www = new WWW("http://www.puzzlegame.example/api/user.php?user_id=" + FB.UserId.ToString() + "&t=" + UnityEngine.Random.Range(0,100).ToString());
		yield return www;
		// The server reply is '*'-separated. A request error yields an empty array, so the length
		// check below treats it like a short reply.
		string[] data = string.IsNullOrEmpty(www.error) ? www.text.Split('*') : new string[0];
		// Fields 2 to 6 are read, so at least seven parts are needed. For example,
		// 'a*b*3*40*150*200*1,0,0,0,0' gives level 3, xp 40 of 150, 200 coins and modifiers
		// '1,0,0,0,0'.
		if(data.Length < 7){
			writeError("Could not get the user progress: " + (www.error ?? www.text));
			uiManager.Loading_End();
			yield break;
		}
		setStatsFromDb(data);
	}

	/// <summary>
	/// Index layout: 2 is level, 3 is current xp, 4 is max xp, 5 is coins and 6 is the modifier
	/// string. int.Parse throws on a non-numeric field, and nothing here catches it.
	/// </summary>
	private void setStatsFromDb(string[] data){
		ReadWriteModifiers.updateModifiersFromString(data[6]);
		UserManager.coins = int.Parse(data[5]);
		UserManager.lvl = int.Parse(data[2]);
		UserManager.curr_xp = int.Parse(data[3]);
		UserManager.max_xp= int.Parse(data[4]);
		getScores();
	}

	private void getScores(){
		// Asks for the app's score entries with the score and user fields of each.
		FB.API("/app/scores?fields=score,user.limit(20)", Facebook.HttpMethod.GET, getScoreList);
	}

	private void getScoreList(FBResult response){
		// On failure the menu is still refreshed from whatever UserManager already holds, and
		// IsConnected stays false.
		if(response.Error!=null){
			FbDebug.Log("Something went wrong with getting the scores");
			uiManager.Loading_End();
			uiManager.updateUI();
			return;
		}
		var dict = Json.Deserialize(response.Text) as Dictionary<string,object>;
		object Resultdata;
		List<object> data = new List<object>();
		// A response without a data key leaves the list empty, so the leaderboard is cleared and
		// no bars are added.
		if ( dict.TryGetValue("data", out Resultdata) )
			data = (List<object>)Resultdata;
		
		// Old bars and entries are cleared first, so a repeated load does not duplicate rows.
		uiManager.resetFriends();
		friends.Clear();

		// Each entry must have the shape {score, user:{id, name}}. The casts and indexers throw if
		// it differs.
		foreach(var myresult in data) {
			var result = (Dictionary<string,object>)myresult;
			var user = (Dictionary<string,object>)result["user"];
			var searchID = (string)user["id"];

			myFriends newFriend = new myFriends();
			newFriend.id = searchID;
			newFriend.name = (string)user["name"];
			newFriend.score = getScoreFromEntry(result).ToString();
			newFriend.profilepic = noProfilePic;
			friends.Add(newFriend);

			// The player's own entry becomes the high score shown on the menu.
			if(System.String.Equals(searchID, FB.UserId)){
				UserManager.highScore = getScoreFromEntry(result);
			}

		}
		// Stores the flag so GameManager reconnects automatically the next time the menu loads.
		PlayerPrefs.SetInt("facebook",1);
		IsConnected = true;

		showFriends();
	}

	/// <summary>
	/// Gives the picture to the first friend whose id matches and stops searching.
	/// </summary>
	private void setfriendpicture(string ID, Texture img){
		foreach(myFriends friend in friends){
			if(friend.id==ID){
				friend.profilepic = img;
				break;
			}
		}
	}

	/// <summary>
	/// Ranks the bars 1, 2, 3 and so on, in the order the server returned the entries. Each bar
	/// shows noProfilePic until its picture request replaces it.
	/// </summary>
	private void showFriends(){
		int counter = 1;
		foreach(myFriends friend in friends){
			friend.profileTexturePlacing = uiManager.addFriendBar(counter ,friend.name, friend.score, friend.profilepic);
			setMyPicture(friend);
			counter++;
		}
		uiManager.showFriends();
		uiManager.Loading_End();
		uiManager.updateUI();
	}

	private void setMyPicture(myFriends friend){
		// The lambda captures this friend, so each reply updates its own bar through the stored
		// UITexture even when replies arrive out of order. On error the placeholder stays.
		FB.API(GetPictureURL(friend.id, 128, 128), Facebook.HttpMethod.GET, pictureResult =>
		{
			if (pictureResult.Error != null)
			{
				writeError(pictureResult.Error);
			} 
			else
			{
				friend.profilepic = pictureResult.Texture;
				friend.profileTexturePlacing.mainTexture = friend.profilepic;
			}
		});
	}

	private int getScoreFromEntry(object obj){
		var entry = (Dictionary<string,object>)obj;
		// Convert.ToInt32 accepts the boxed numeric value from the JSON parser whatever its
		// numeric type, and throws if that value is outside the int range.
		return System.Convert.ToInt32(entry["score"]);
	}
	
	/// <summary>
	/// Builds a Graph path with an optional query. For example, ('me', 128, 128) gives
	/// '/me/picture?g&amp;width=128&amp;height=128'. With every option null, the result is just
	/// '/me/picture'.
	/// </summary>
	private string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null) {

		string url = string.Format("/{0}/picture", facebookID);

		string query = width != null ? "&width=" + width.ToString() : string.Empty;
		query += height != null ? "&height=" + height.ToString() : string.Empty;
		query += type != null ? "&type=" + type : string.Empty;
		query = (query == string.Empty) ? string.Empty : "?g" + query;
		url += query;
		return url;
	}

	/// <summary>
	/// Posts only when connected. The return value says whether a request was sent, not whether it
	/// succeeded.
	/// </summary>
	public bool saveMyScore(int score){

		if(IsConnected){
			Dictionary<string, string> scoreData = new Dictionary<string, string> ();
			scoreData.Add("score",score.ToString());
			FB.API("/me/scores", Facebook.HttpMethod.POST, scoreResult, scoreData);
			return true;
		}
		return false;

	}

	public bool saveMyStats(){

		if(IsConnected){
			return true;
		}
		return false;

	}

	/// <summary>
	/// Opens a feed share dialog with the score in the caption.
	/// </summary>
	public void newHighScore(int score){
		string msg = "I just got a new highscore: " + score.ToString() + "!, You think you can get a better score?";
		FB.Feed(
			linkCaption: msg,
			link: "https://www.facebook.com/ExamplePuzzleGamePage",
			linkName: "Come and check it out!",
			picture: "http://www.puzzlegame.example/img/braintwister_256.jpg"
			);
	}

	/// <summary>
	/// Reads the level from UserManager at the moment of the call.
	/// </summary>
	public void newLevel(){
		string msg = "I just reached level " + UserManager.lvl.ToString() + "!";
		FB.Feed(
			linkCaption: msg,
			link: "https://www.facebook.com/ExamplePuzzleGamePage",
			linkName: "Come and check it out!",
			picture: "http://www.puzzlegame.example/img/braintwister_256.jpg"
			);
	}
	
	/// <summary>
	/// Opens an app request dialog; inviteCallback does nothing with the result.
	/// </summary>
	public void Invite(){
		FacebookDelegate callback = inviteCallback;
		FB.AppRequest(
			message: "Come and try to beat my score in Brain Twister!",
			title: "Play some brain twister",
			callback: callback
			);
	}

	public void inviteCallback(FBResult result){
	}
	
	void Update() {
		
	}
	
}

/// <summary>
/// One leaderboard row. The score is kept as display text, and profilepic starts as the
/// placeholder. profileTexturePlacing is the bar widget set in showFriends so that the picture
/// callback can update it.
/// </summary>
public class myFriends {
	public string id;
	public string name;
	public string score;
	public Texture profilepic;
	public UITexture profileTexturePlacing;
}
