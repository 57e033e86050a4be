/*
 * Tallies a finished round: CalculateTotal takes the map's score and UserManager's counters,
 * credits coins, XP and levels in UserManager at once, starts the online save, then starts a
 * coroutine that animates the labels. The animation only changes local copies and label text, so
 * the stored stats are final before the labels finish counting.
 */
using UnityEngine;
using System.Collections;

public class CalculateGameStats : MonoBehaviour {
	
	public UILabel newScoreLabel;
	public UILabel newCoinsLabel;
	public UILabel currScoreLabel;
    public UILabel currHighScore;

    public GameObject scoreShareButton;
    public GameObject levelShareButton;

	int totalScore;
    int currentSavedHighScore;
    float coins;
	int coinsWonOnField;

    GameManager gm;

    public GameObject Map;

    public void CalculateTotal(){

		gm = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();

        coins = UserManager.coins;
        coinsWonOnField = UserManager.coinsWonOnField;
        totalScore = Map.GetComponent<map>().score;
		currentSavedHighScore = UserManager.highScore;

        // The field coins were copied above, so clearing them here keeps a later call from
        // crediting them twice.
        UserManager.coinsWonOnField = 0;
        // With a score of 2300 and coinsBasedOnScore of 1000, this adds 2 coins.
        UserManager.coins += Mathf.FloorToInt(totalScore / (float)UserManager.coinsBasedOnScore);
        UserManager.coins += coinsWonOnField;
		
		calcLevel();
        if(gm.facebookManager.IsConnected){
            StartCoroutine(UserManager.save_my_stats_online(true, FB.UserId));	
		}else{
            StartCoroutine(UserManager.save_my_stats_online(false, "0"));	
		}

		StartCoroutine(calculatescores());

	}

	void calcLevel(){

        int XPforLvl = UserManager.curr_xp + Mathf.FloorToInt(totalScore / (float)UserManager.xpBasedOnScore);
		
		
		// At most one level is gained per call, and surplus XP carries over: 120 XP against a
		// max_xp of 100 gives one level with 20 left.
		if(XPforLvl > UserManager.max_xp){
            levelShareButton.SetActive(true);
			UserManager.lvl++;
            XPforLvl -= UserManager.max_xp;
			
		}
        UserManager.curr_xp = XPforLvl;
	}

	IEnumerator calculatescores(){
		// Each frame moves 500 points between the labels and adds half a coin; the rest, at most
		// 500, is moved after the loop. newScoreLabel must hold integer text for int.Parse.
		while (totalScore > 500){
			
			totalScore = totalScore - 500;
			currScoreLabel.text = totalScore.ToString();

			newScoreLabel.text = (int.Parse(newScoreLabel.text) + 500).ToString();

			coins += 0.5f;
			newCoinsLabel.text = Mathf.FloorToInt(coins).ToString();

			if(currentSavedHighScore > 0 && int.Parse(newScoreLabel.text) > currentSavedHighScore && !scoreShareButton.activeSelf)
			{
				scoreShareButton.SetActive(true);
			}
			gm.soundManager.onCoins();

			yield return null;
		}

        coins += coinsWonOnField;
        newCoinsLabel.text = Mathf.FloorToInt(coins).ToString();

		currScoreLabel.text = "0";
		newScoreLabel.text = (int.Parse(newScoreLabel.text) + totalScore).ToString();
		totalScore = 0;
    }
    
	public void OnClickShareScore(){
		gm.facebookManager.newHighScore(int.Parse(newScoreLabel.text));
	}

	public void OnClickShareLevel(){
		gm.facebookManager.newLevel();
	}

	void Start () {
		currHighScore.text = UserManager.highScore.ToString();
	}
	
}
