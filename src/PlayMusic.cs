/*
 * Plays looping background music from musicList on an AudioSource, adding one if it is missing,
 * and exposes itself through the static playMusic. The static volume is loaded from the
 * MusicVolume preference on enable. Update notices any change to it, saves it and applies it to
 * the source.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
	public static PlayMusic playMusic=null;	
	public AudioClip[] musicList;
	public int song;	
	private int previousSong = -1;
	public static float volume;
	public AudioSource music;
	private float previousVolume = 0;

	void OnEnable () 
	{
		playMusic=this;

		music = GetComponent<AudioSource>();
		if (!music)
			music = gameObject.AddComponent<AudioSource>();

		// This runs before the preference is read, so the first instant of playback uses whatever
		// the static already held.
		music.volume = volume;
		music.clip=musicList[song];
		music.Play ();
		music.loop=true;
		music.pitch = 1;
		if(PlayerPrefs.HasKey("MusicVolume"))
			volume = PlayerPrefs.GetFloat("MusicVolume");
		else
		{
			music.volume = 1;
			PlayerPrefs.SetFloat("MusicVolume", 1);
			volume = 1;
		}
		music.volume = volume;
	}
	
	void Update()
	{
		if(previousVolume != volume)
		{
			previousVolume = volume;
			PlayerPrefs.SetFloat("MusicVolume",volume);

			if(PlayerPrefs.HasKey("MusicVolume"))
				music.volume = volume;
			else
			{
				music.volume = 1;
				PlayerPrefs.SetFloat("MusicVolume", music.volume);
			}
		}
	}

	public void ChangeSong(int songNum)
	{

		// Because previousSong is reset first, the check below passes for any index other than -1,
		// and the clip restarts even if it is already playing.
		previousSong = -1;
		if(songNum != previousSong )
		{

			previousSong=songNum;
			music.clip=musicList[songNum];
			music.Play ();
			music.loop=true;
			music.pitch=1;		
		}

	}

	public void ChangeAudioClip(AudioClip song)
	{
		
		previousSong = -1;
		music.Stop();
		music.clip = song;
		music.Play ();
		music.loop=true;
		music.pitch=1;		
		
	}
	
	public void stop()
	{
		music.Pause();
	}
	
	public void resume()
	{
		music.UnPause();
	}
	
}
