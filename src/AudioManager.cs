/*
 * Plays the game's sound effects through two AudioSources. Other scripts reach it through the
 * static instance set in Awake. Kick and star sounds are skipped while their source is still
 * playing, so rapid taps don't stack.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	[SerializeField]
	AudioClip clipKick;
	[SerializeField]
	AudioClip cheer;
	
	[SerializeField]
	AudioClip clipFailed;
	[SerializeField]
	AudioClip clipStar;
	[SerializeField]
	AudioSource player;  
	[SerializeField]
	AudioSource scorePlayer;  
	public static AudioManager instance = null;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {	}
	
	public void PlayKick () {
		if(!player.isPlaying){
			player.PlayOneShot(clipKick);
		}
	}
	public void PlayerCheer(){
		player.PlayOneShot(cheer);
	}
	/// <summary>
	/// Plays scorePlayer's own assigned clip, not a one-shot clip.
	/// </summary>
	public void PlayScore(){
		if(!scorePlayer.isPlaying){
			scorePlayer.Play();
		}
	}
	public void PlayFailed(){
		scorePlayer.PlayOneShot(clipFailed);
	}
	public void PlayStar(){
		if(!scorePlayer.isPlaying){
			scorePlayer.PlayOneShot(clipStar);
		}
	}
}
