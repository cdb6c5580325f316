/*
 * Drives a legacy Animation clip by hand, writing its time every frame from an accumulated delta.
 * play starts the clip at zero and playHalf starts it at half the clip length, and both store the
 * clip length as the end point. Update then moves delta forward, or back and forth when pingPong
 * is set, using scaled or unscaled time. It sets animationDone whenever an end is reached.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour
{
	public string animationName= string.Empty;
	public bool loop;
	public bool clampForever;
	public bool pingPong;
	public bool playOnStart;
	bool ponged;
	public bool timeScaled;
	public float speed=1f;
	public bool animationDone;

	public Animation animation;
	float delta;
	float delay;

	void Start()
	{
		animation = GetComponent<Animation>();
		
		if(playOnStart)
			playHalf(animationName);
	}
	
	void Update()
	{
		if(pingPong)
		{
			if(ponged)
			{
				if(timeScaled)
					delta -= Time.deltaTime;
				else
					delta -= Time.unscaledDeltaTime;

				animation[animationName].time = delta;

				if(delta <=0)
				{
					ponged = false;
					animationDone=true;

					// In ping-pong mode, both clampForever and loop pin delta at the start, so the
					// next frame plays forward again.
					if(clampForever)
						delta=0;

					if(loop)
						delta=0;
				}
			}
			else
			{
				if(timeScaled)
					delta += Time.deltaTime;
				else
					delta += Time.unscaledDeltaTime;

				animation[animationName].time = delta;

				if(delta >= delay)
				{
					ponged = true;
					animationDone=true;

					if(clampForever)
						delta=delay;

					if(loop)
						delta=delay;
				}
			}
		}
		else
		{
			if(timeScaled)
				delta += Time.deltaTime;
			else
				delta += Time.unscaledDeltaTime;

			animation[animationName].time = delta;
			
			if(delta >= delay)
			{
				animationDone=true;

				if(clampForever)
					delta=delay;
				
				// Without clampForever or loop, delta keeps growing past the clip length and
				// animationDone stays true.
				if(loop)
					delta=0;
			}
		}
	}

	public void play(string name)
	{
		if(!animation)
			animation = GetComponent<Animation>();

		animationName = name;
		delay = animation[name].length;
		
		delta = 0f;
		animation[name].time = delta;
		animation.Play(name);

		animationDone = false;
	}

	public void playHalf(string name)
	{
		if(!animation)
			animation = GetComponent<Animation>();

		animationName = name;
		delay = animation[name].length;
		
		// For a 2-second clip, playback starts at 1 s and runs to 2 s.
		delta = (animation[name].length)/2f;
		animation[name].time = delta;
		animation.Play(name);

		animationDone = false;
	}
}
