/*
 * Plays its clip once through the shared PlaySFX, either in Start or, without playOnStart, on the
 * second Update, and then disables itself.
 */
using UnityEngine;

public class PlayTCISFX : MonoBehaviour {
	
	public AudioClip sfx;
	public bool playOnStart;
	private bool firstFrame;
	
	void Start()
	{
		if(playOnStart)
			playSound();
	}
	
	void Update()
	{
		if(firstFrame && !playOnStart)
			playSound();
		else
			firstFrame=true;
		
	}
	
	void playSound()
	{
		PlaySFX.playSFX.PlayAudioClip(sfx,false,transform,false);
		enabled=false;
	}
}
