/*
 * Moves the player's ball. Each click on a collider kicks it, adds a point, refreshes the score
 * and plays the kick sound, while trigger hits end the round or collect stars.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	[SerializeField]
	Rigidbody2D rb;

	public float vy;
	public float vx;
	public float rot;
	// Use this for initialization
	void Start () {
		SetInfo();
	}
	
	void Update(){
		if(Input.GetMouseButtonDown(0)){
			Vector2 mousePos = 
				Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D ray = Physics2D.Raycast(mousePos,Vector2.zero);
			if(ray.collider != null){
				Vector2 rayPosition = ray.collider.transform.position;
				
				// direction runs from the click point to the collider's centre, and dividing x by
				// 4 damps the sideways aim.
				Vector2 direction = rayPosition - ray.point;
				direction.x = direction.x / 4;
				
				// A click above the centre gives a fixed diagonal kick away from the clicked side,
				// and a click below it pushes along direction at speed vy. Example: centre (0,0)
				// and click (0.4,0.2) give direction (-0.1,-0.2), so velocity (-3,19) and spin
				// 500.
				if(direction.y < 0){
					if(direction.x <0 ){
						rb.angularVelocity = rot;
						rb.velocity = new Vector2(- vx,vy);
					}else{
						rb.angularVelocity = - rot;
						
						rb.velocity = new Vector2(vx,vy);
					}
				}else{
					rb.velocity = direction.normalized * vy;	
				}
				
				GameManager.instance.score ++;
				GUIScore.instance.UpdateScore();
				AudioManager.instance.PlayKick();
			}
		}
	}
	
	/// <summary>
	/// GameManager.LetStart calls this to reset the tuning values, launch the ball straight up at
	/// 22 and spawn the first star.
	/// </summary>
	public void FirstKick(){
		SetInfo();
		rb.velocity = new Vector2(0,22);
		AudioManager.instance.PlayKick();
		GameManager.instance.GenStar();
	}

	void SetInfo(){
		vy = 19;
		vx = 3;
		rot = 500;
	}
	/// <summary>
	/// Death ends the round and removes this ball. Star removes the pickup, spawns the next one and
	/// banks one persistent star.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.CompareTag("Death")){
			AudioManager.instance.PlayFailed();
			GameManager.instance.GameOver();
			Destroy(gameObject);
		}else if(other.gameObject.CompareTag("Star")){
			AudioManager.instance.PlayScore();
			Destroy(other.gameObject);
			GameManager.instance.GenStar();
			WinBallsCollection.instance.AddStar(1);
			GUIManager.instance.UpdateTxtStar();
		}
	}

	private void OnCollisionEnter2D(Collision2D other) {
		AudioManager.instance.PlayKick();
	}
}
