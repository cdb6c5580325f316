/*
 * Plays one-shot sound effects by adding a fresh AudioSource to this object for each call and
 * tracking it in audioSources. Update prunes that list every frame and destroys sources that have
 * finished. When the static volume changes, Update saves it to the SFXVolume preference and
 * applies it to the sources still playing. PlayAudioClip and updateVolume scale a sound by its
 * distance from the main camera.
 */
using UnityEngine;
using System.Collections;

public class PlaySFX : MonoBehaviour
{
	public static PlaySFX playSFX;
	public AudioClip[] audioClips;	
	public ArrayList  audioSources = new ArrayList();
	public float maxWorldDistance = 30;
	public static float volume;
	private float previousVolume = 0;
	
	// Use this for initialization
	void Start () 
	{
		playSFX = GetComponent<PlaySFX>();

		if(PlayerPrefs.HasKey("SFXVolume"))
			volume = PlayerPrefs.GetFloat("SFXVolume");
		else
		{
			PlayerPrefs.SetFloat("SFXVolume", 1);
			volume = 1;
		}
	}
	
	void Update()
	{
		ArrayList newSources = new ArrayList();

		foreach (AudioSource sound in audioSources) 
		{
			// Sources that were already destroyed test false and are dropped without a second
			// Destroy.
			if(sound)
			{
				if(sound.isPlaying)
					newSources.Add(sound);
				else 
					Destroy(sound);
			}
		}
		// The list is rebuilt rather than edited in place, because removing items while iterating
		// over an ArrayList throws.
		audioSources = newSources;
		if(previousVolume != volume)
		{
			previousVolume = volume;
			PlayerPrefs.SetFloat("SFXVolume",volume);

			if(PlayerPrefs.HasKey("SFXVolume"))
			{
				
			}
			else
			{
				volume = 1;
				PlayerPrefs.SetFloat("SFXVolume", volume);
			}
			foreach (AudioSource sound in audioSources) 
			{
				// This applies the plain volume, so any distance factor set by PlayAudioClip or
				// updateVolume is lost until updateVolume runs again.
				sound.volume=volume;
			}
		}
	}

	public void PlaySfxPitch(int sfxNum, float pitch)
	{

		AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();

		// Registering the source is what lets Update destroy it once playback ends.
		audioSources.Add(newAudioSource);
		
		newAudioSource.clip=audioClips[sfxNum];
		newAudioSource.loop=false;
		newAudioSource.volume = volume;
		newAudioSource.pitch = pitch;
		newAudioSource.Play ();		
	}

	public void PlaySfx(int sfxNum)
	{

		AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();

		audioSources.Add(newAudioSource);
		
		newAudioSource.clip=audioClips[sfxNum];
		newAudioSource.loop=false;
		newAudioSource.volume = volume;
		newAudioSource.Play ();		
	}	
	
	public AudioSource PlayAudioClip(AudioClip audioClip,bool sound3D,Transform objectSource, bool randomizePitch)
	{
		AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();
		audioSources.Add(newAudioSource);
		
		newAudioSource.clip=audioClip;
		newAudioSource.loop=false;
		float distanceMult = 1;

		if(sound3D)
		{

			Transform cameraPos = Camera.main.transform;
			float dist = Vector3.Distance(objectSource.position,cameraPos.position);
		
			if(dist > maxWorldDistance)
			{
				distanceMult = 0;
			}
			else
			{
				// The fall-off is linear: with maxWorldDistance at 30, a source 12 units away
				// plays at 0.6 of volume, and beyond 30 units it is silent.
				distanceMult = 1-(dist/maxWorldDistance);
			}
		}

		if(randomizePitch)
			newAudioSource.pitch = Random.Range(0.85f,1.15f);
		newAudioSource.volume = volume * distanceMult;
		newAudioSource.Play ();

		// The caller can keep this source and pass it to updateVolume as the emitter moves.
		return newAudioSource;
	}

	public void updateVolume(AudioSource audioSource,bool sound3D,Transform objectSource)
	{

		float distanceMult = 1;
		
		if(sound3D)
		{
			Transform cameraPos = Camera.main.transform;
			float dist = Vector3.Distance(objectSource.position,cameraPos.position);
			
			if(dist > maxWorldDistance)
			{
				distanceMult = 0;
			}
			else
			{
				distanceMult = 1-(dist/maxWorldDistance);
			}
		}

		audioSource.volume =  volume * distanceMult;

	}
}
