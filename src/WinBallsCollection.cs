/*
 * Runs the ball collection screen. Awake builds the nine-ball catalogue and loads saved stars,
 * unlocks and the used ball from PlayerPrefs. Start fills the labels, shows lock icons and scrolls
 * to the used ball. The scroll view reports its position to ItemChanged, which turns it into an
 * index and raises IndexChangedEvent to refresh the labels and buttons. Unlocking either spends
 * stars or opens WinReward to earn them, and the chosen ball reaches GameManager through
 * CurentBallInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;

public class WinBallsCollection : MonoBehaviour
{
	[SerializeField]
	Button btPlay;
	[SerializeField]
	Button btUnlock;
	[SerializeField]
	Button btUsed;
	[SerializeField]
	Text txtMass;
	[SerializeField]
	Text txtBounceness;
	[SerializeField]
	Text txtName;

	[SerializeField]
	Text txtStar;

	[SerializeField]
	HorizontalScrollSnap hss;

	[SerializeField]
	List<Image> avatarImages;

	[SerializeField]
	List<Image> lockImages;

	[SerializeField]
	Button btNext;
	[SerializeField]
	Button btPrev;

	[SerializeField]
	Image imgUsed;

	/// <summary>
	/// index is the slot last reported by ItemChanged, and preIndex keeps the one before it.
	/// </summary>
	int preIndex;
	int index;
	float itemDX;

	public enum BallType{
		Basketball,
		BaseBall,
		Bowling,
		KidBall,
		Tennis,
		FootBall,
		PoolBall,
		Moon,
		Earth
	}

	/// <summary>
	/// One catalogue entry: _massStr is display text, _mass the number, and _locked defaults to
	/// true.
	/// </summary>
	public class BallInfo{
		public string _name;
		public float _bounce;
		public float _mass;
		public string _massStr;
		public int _cost;
		public BallType _type;
		public bool _locked;
		public BallInfo(BallType type,string name,float bounce,float mass,string massStr,int cost,bool locked = true){
			_type = type;
			_name = name;
			_bounce = bounce;
			_mass = mass;
			_massStr = massStr;
			_cost = cost;
			_locked = locked;
		}
	}

	/// <summary>
	/// PlayerPrefs keys: STAR holds the total, BALL plus an index holds 0 once that ball is
	/// unlocked, and USED_INDEX holds the chosen slot.
	/// </summary>
	const string STAR = "star";
	const string BALL = "ball";
	const string USED_INDEX = "ui";

	public List<BallInfo> ballInfos;
	public static WinBallsCollection instance = null;
	public int star;
	void Awake(){
		instance = this;

		// List order is screen order, so it must match avatarImages, lockImages and the scroll
		// pages. Costs rise from 0 to 10000.
		ballInfos = new List<BallInfo>(9);
		ballInfos.Add(new BallInfo(BallType.FootBall,"Soccer Ball",0.7f,1.2f,"1 Kg",0));
		ballInfos.Add(new BallInfo(BallType.Basketball,"Basketball Ball",0.5f,1.15f,"0.5 Kg",100));
		ballInfos.Add(new BallInfo(BallType.Bowling,"Bowling Ball",0.4f,1.3f,"3 Kg",200));
		ballInfos.Add(new BallInfo(BallType.KidBall,"Color Ball",0.9f,1f,"0.1 Kg",400));
		ballInfos.Add(new BallInfo(BallType.BaseBall,"Baseball Ball",0.6f,1.1f,"0.4 Kg",800));
		ballInfos.Add(new BallInfo(BallType.Tennis,"Tennis Ball",0.8f,1.25f,"1.2 Kg",1600));
		ballInfos.Add(new BallInfo(BallType.PoolBall,"8 Ball",0.3f,1f,"0.8 Kg",2000));
		ballInfos.Add(new BallInfo(BallType.Moon,"Moon",0.2f,1f,"100 T Ton",5000));
		ballInfos.Add(new BallInfo(BallType.Earth,"Earth",0.15f,1f,"1000 T Ton",10000));

		LoadInfo();
	}

	public BallInfo CurentBallInfo;
	
	void Start () {
		WinReward.instance.gameObject.SetActive(false);
		IndexChangedEvent += WinBallsCollection_IndexChangedEvent;
		hss = transform.GetChild(0).GetComponent<HorizontalScrollSnap>();
		itemDX = 1/8.0f;
		
		BallInfo ball = ballInfos[0];
		txtName.text = ball._name;
		txtBounceness.text = "Bounciness : " + ball._bounce;
		txtMass.text = "Mass : " + ball._massStr;

		for(int i = 0; i< avatarImages.Count;i++){
			Transform c = avatarImages[i].transform;
			 c.rotation = Quaternion.identity;
			c.DORotate(new Vector3(0,0,180),5,RotateMode.Fast)
			.SetLoops(-1,LoopType.Incremental)
			.SetEase(Ease.Linear);
		}

		//Lock

		int i1 = 0;
		// lockImages is walked in step with ballInfos, so it needs at least as many entries.
		foreach(BallInfo b in ballInfos){
			if(b._locked){
				lockImages[i1].gameObject.SetActive(true);
			}else{
				lockImages[i1].gameObject.SetActive(false);
			}
			i1++;
		}
		
		txtStar.text = star.ToString();

		// At either end of the list, the button that would step past the end is hidden.
		if(ballUsedIndex == 0){
			btUsed.interactable = false;
			btPrev.gameObject.SetActive(false);
		}else if(ballUsedIndex == ballInfos.Count-1){
			btNext.gameObject.SetActive(false);
		}

		hss.GoToScreen(ballUsedIndex);
		CurentBallInfo = ballInfos[ballUsedIndex];
	}

	public void LoadInfo(){
		// A new player starts with 50 stars and every ball but slot 0 locked. Slot 0 is forced
		// unlocked whatever is saved.
		star = PlayerPrefs.GetInt(STAR,50);
		for(int i = 1; i< ballInfos.Count;i++){
			int isLocked = PlayerPrefs.GetInt(BALL + i,1);
			if(isLocked == 0){
				ballInfos[i]._locked = false;
			}
		}
		ballInfos[0]._locked = false;
		ballUsedIndex = PlayerPrefs.GetInt(USED_INDEX,0);
	}

	void CalculateBallInfo(){
		
	}
	/// <summary>
	/// Ignores indexes outside the list. A locked ball offers Unlock; an unlocked one offers Use,
	/// which is disabled and shows the used badge if it is already the chosen ball.
	/// </summary>
	void WinBallsCollection_IndexChangedEvent(int index){
		if(index > -1 && index < ballInfos.Count){
			BallInfo ball = ballInfos[index];
			CurentBallInfo = ball;
			txtName.text = ball._name;
			txtBounceness.text = "Bounciness : " + ball._bounce;
			txtMass.text = "Mass : " + ball._massStr;

			if(ball._locked){
				btUsed.gameObject.SetActive(false);
				btUnlock.gameObject.SetActive(true);
				imgUsed.gameObject.SetActive(false);
			}else{
				btUnlock.gameObject.SetActive(false);
				btUsed.gameObject.SetActive(true);
				if(ballUsedIndex != index){
						imgUsed.gameObject.SetActive(false);
						btUsed.interactable = true;
					}else{
						imgUsed.gameObject.SetActive(true);
						btUsed.interactable = false;
					}
			}

			if(index == 0){
				btPrev.gameObject.SetActive(false);
			}else if(index == ballInfos.Count-1){
				btNext.gameObject.SetActive(false);
			}else{
				btNext.gameObject.SetActive(true);
				btPrev.gameObject.SetActive(true);
			}
		}
	}
	public void btPlay_clicked(){
		// Plays with the chosen ball, not the one currently scrolled to.
		CurentBallInfo = ballInfos[ballUsedIndex];
		SceneManager.LoadScene("Game");
	}
	public void btUnlock_clicked(){
		
		// With too few stars this opens the reward window to watch an ad; otherwise it buys the
		// ball at index.
		if(star < CurentBallInfo._cost){	//Not buy
			Debug.Log("Not buy");
			WinReward.instance.gameObject.SetActive(true);
			WinReward.instance.ShowWatch(true);
		}else{								//Buy
			Debug.Log("Buy");
			UnlockBall();
		}
	}
	public void btBack_clicked(){
			SceneManager.LoadScene("Main");
	}
	public void btUsed_clicked(){
		// Saves the choice so later sessions and GameManager start with this ball.
		ballUsedIndex = index;
		imgUsed.gameObject.SetActive(true);
		btUsed.interactable = false;
		SaveBallUsed();
	}
	void UnlockBall(){
		if(UnlockBallInfo(index)){
			btUnlock.gameObject.SetActive(false);
			btUsed.gameObject.SetActive(true);
			btUsed.interactable = true;
			lockImages[index].gameObject.SetActive(false);
			txtStar.text = star.ToString();
		}
	}

	void UpdateInfo()
	{
		
	}

	public int ballUsedIndex;

	delegate void IndexChangedDel(int index);
	event IndexChangedDel IndexChangedEvent;
	public void ItemChanged(Vector2 v){
		
		// With itemDX of 1/8 the position is truncated to a slot: 0.5 gives 4, 0.99 gives 7 and
		// 1.0 gives 8. The event fires only when the slot changes.
		int id = (int)(v.x/itemDX);
		if(id != index){
			preIndex = index;
			index = id;
			IndexChangedEvent(index);
		}
	}

	/// <summary>
	/// Unlocks the ball, charges its cost and saves the flag. Indexes outside the list change
	/// nothing and return false.
	/// </summary>
	public bool UnlockBallInfo(int index){
		if(index > -1 && index < ballInfos.Count){
			ballInfos[index]._locked = false;
			SubStar(ballInfos[index]._cost);
			PlayerPrefs.SetInt(BALL + index,0);
			return true;
		}
		return false;
	}
	public void AddStar(int value){
		star += value;
		PlayerPrefs.SetInt(STAR,star);
	}
	public void UpdateTxtStar(){
		txtStar.text = star + "";
	}
	/// <summary>
	/// The total is clamped at 0 before saving, so it never goes negative.
	/// </summary>
	public void SubStar(int value){
		star -= value;
		if(star < 0){
			star = 0;
		}
		PlayerPrefs.SetInt(STAR,star);
	}
	public void SaveBallUsed(){
		PlayerPrefs.SetInt(USED_INDEX,ballUsedIndex);
	}

}
