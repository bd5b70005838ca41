/*
 * Runs one round of the ball game. Start loads the saved highscore, picks the prefab for the ball
 * chosen on the collection screen and calls Restart. Tapping the avatar calls LetStart, which
 * spawns and launches the ball. Ball reports stars and death back, and GameOver saves the
 * highscore and shows the game-over panel. Restart then resets everything for the next round.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public GameObject BallPrefab;
	public GameObject StarPrefab;
	public int score;
	public int highscore;
	public Ball ball;
	public GameObject BallInstance;
	public GameObject avatar;

	public GameObject[] BallPrefabs;
	public GameObject StarInstance;

	public static GameManager instance = null;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		highscore = PlayerPrefs.GetInt("highscore",0);

		// BallPrefabs must follow this mapping and hold at least nine entries; an unlisted type
		// falls back to slot 0.
		switch(WinBallsCollection.instance.CurentBallInfo._type){
			case WinBallsCollection.BallType.Basketball:
				BallPrefab = BallPrefabs[0];
				break;
			case WinBallsCollection.BallType.BaseBall:
				BallPrefab = BallPrefabs[1];
				break;
			case WinBallsCollection.BallType.Bowling:
				BallPrefab = BallPrefabs[2];
				break;
			case WinBallsCollection.BallType.KidBall:
				BallPrefab = BallPrefabs[3];
				break;
			case WinBallsCollection.BallType.Tennis:
				BallPrefab = BallPrefabs[4];
				break;
			case WinBallsCollection.BallType.FootBall:
				BallPrefab = BallPrefabs[5];
				break;
			case WinBallsCollection.BallType.PoolBall:
				BallPrefab = BallPrefabs[6];
				break;
			case WinBallsCollection.BallType.Moon:
				BallPrefab = BallPrefabs[7];
				break;
			case WinBallsCollection.BallType.Earth:
				BallPrefab = BallPrefabs[8];
				break;
			default:
				BallPrefab = BallPrefabs[0];
				break;
		}
		// The idle avatar copies the chosen prefab's sprite so it shows the same ball.
		avatar.GetComponent<SpriteRenderer>().sprite = BallPrefab.GetComponent<SpriteRenderer>().sprite;
		Restart();
	}
	
	public void Restart(){
		score = 0;

		avatar.SetActive(true);
		GUIScore.instance.ShowTxtCurrentBest(false);
		GUIManager.instance.UpdateHighscore();
		GUIManager.instance.ShowInfo(true);
		GUIScore.instance.UpdateScore();
		GUIManager.instance.ShowGUIGameOver(false);
		GUIManager.instance.UpdateTxtStar();
	}

	public void LetStart(){
		Debug.Log("Start");
		avatar.SetActive(false);
		// The ball starts where the avatar sat, and the avatar stays hidden while the ball is in
		// play.
		BallInstance =  Instantiate(BallPrefab);
		BallInstance.transform.position = avatar.transform.position;
		ball  = BallInstance.GetComponent<Ball>();
		ball.FirstKick();
		GUIManager.instance.ShowInfo(false);
		GUIScore.instance.ShowTxtCurrentBest(false);
	}

	public void GameOver(){
		Ads.instance.CheckForAds();
		// Only a beaten highscore is written to PlayerPrefs. The leaderboard always gets the
		// stored highscore, not this round's score.
		if(score > highscore){
			highscore = score;
			PlayerPrefs.SetInt("highscore",highscore);
			GUIManager.instance.UpdateHighscore();
		}
		//Leaderboard
		LeaderboardHelper.instance.OnAddScoreToLeaderBorad(highscore);
		GUIScore.instance.ShowTxtCurrentBest(true);
		GUIManager.instance.ShowGUIGameOver(true);
		// Removes the uncollected star so none is left on screen after the round.
		if(StarInstance != null){
			Destroy(StarInstance);
		}
	}

	public void GenStar(){
		// Random.Range with ints excludes the max. So x is one of -5..5 steps of 0.53 (up to
		// ±2.65), and y is one of -6..6 steps of 0.62 (up to ±3.72).
		float x = Random.Range(-5,6) * 0.53f;
		float y = Random.Range(-6,7) * 0.62f;
		StarInstance = Instantiate(StarPrefab,new Vector3(x,y,0),Quaternion.identity);
	}
}
