/*
 * Turns an on-screen steering wheel with a touch on the left half of the screen. Each frame, the
 * touch state goes through Settings.returnState. On press, the touch's angle around the wheel is
 * recorded. While the touch is held, the change in angle is added to totalSpin, clamped to
 * minSpin..maxSpin, and the wheel is re-rotated from its original rotation by that total.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	static public SteeringWheel instance;

	[HideInInspector]
	public Vector3 position;

	[HideInInspector]
	public float angle;
	[HideInInspector]
	public float previousAngle;

	public float totalSpin;
	public float spinAmount;
	public float maxSpin = 360;
	public float minSpin =-360;
	Camera camera;

	float offsetZRotation;

	public bool pushing;
	public int pushingState;

	Quaternion originalRot;

	void Start ()
	{
		instance = this;	
		// The camera is read from the parent, so this wheel must be the child of a Camera.
		camera = transform.parent.GetComponent<Camera>();
		originalRot = transform.localRotation;
	}
	
	
	void Update ()
	{	
		spinAmount = 0;
		Vector3 position = new Vector3(0,0,0);
		pushing = false;

		if(Input.touchCount > 0)
		{
			for(int index = 0; index < Input.touchCount; index++)
			{
				Vector3 touchPosition = Input.touches[index].position;
				
				// Later touches overwrite earlier ones, so the last left-side touch wins.
				if(touchPosition.x < Screen.width/2f)
				{
					position = touchPosition;pushing = true;		
				}
			}
		}
		
		pushingState = Settings.returnState(pushing,pushingState);
			
		if(pushingState == 1) if(position.x/2 < Screen.width/2f)
		{
			this.position = camera.ScreenToWorldPoint(new Vector3 (position.x, position.y, transform.localPosition.z));
			angle = calculateAngle();
		}
		
		if(pushingState == 2) if(position.x/2 < Screen.width/2f)
		{
			this.position = camera.ScreenToWorldPoint(new Vector3 (position.x, position.y, transform.localPosition.z));
			
			float angleOffsetValue = angleOffset();

			totalSpin += angleOffsetValue;

			// The wheel is rotated only inside the limits; the clamp below then pins totalSpin so
			// the next frame continues from the limit.
			if(totalSpin <= maxSpin && totalSpin >= minSpin)
			{
				transform.localRotation = originalRot;
				transform.RotateAround(transform.position,transform.GetChild(0).up,totalSpin);
			}

			if(totalSpin <=minSpin)
				totalSpin = minSpin;
			else if(totalSpin >= maxSpin)
				totalSpin = maxSpin;
		}

		// With the default limits of ±360, a totalSpin of -360, 0 or 360 gives a spinAmount of 0,
		// 0.5 or 1.
		spinAmount = ((totalSpin+maxSpin)/maxSpin)*2/4;

		// A touch exactly at the wheel centre gives a zero side in FindDegree, and the resulting
		// NaN would otherwise stay in totalSpin.
		if(float.IsNaN(spinAmount))
		{
			spinAmount = 0;
			totalSpin = 0;
			transform.localRotation = originalRot;
		}
	}
	
	float calculateAngle()
	{
		// The triangle joins the wheel centre, the touch and a point one unit along the parent's
		// right; FindDegree returns the angle at the centre.
		angle = FindDegree((Vector3.Distance(position, transform.position + transform.parent.right)), 
		                                  Vector3.Distance(transform.position, position), 
		                                  Vector3.Distance(transform.position, transform.position + transform.parent.right));
		
		// Acos covers only 0..180, so touches below the centre are mirrored into 180..360.
		if(position.y < transform.position.y)
			angle = 360 - angle;
		
		return angle;
	}
	
	public float angleOffset()
	{

		float offset = 0;
		// The angle field still holds last frame's value here, because calculateAngle overwrites
		// it on the next line.
		float previousAngle = angle;
		float currentAngle = calculateAngle();
		
		// Handles the wrap at 0/360: 350→10 gives +20, not -340, and 10→340 gives -30.
		if(previousAngle > 270 && currentAngle < 90)
			offset = 360 - previousAngle + currentAngle;
		else if(previousAngle < 90 && currentAngle > 270)		   
		   offset = currentAngle - 360 - previousAngle;
		else   
			offset = currentAngle - previousAngle;
		
		// The sign is flipped before totalSpin accumulates the offset.
		return -offset;
	}
	

	public static float FindDegree(float a, float b, float c)
	{
		float value = (Mathf.Acos((Mathf.Pow(b, 2) + Mathf.Pow(c, 2) - Mathf.Pow(a, 2)) / (2 * b * c))) * Mathf.Rad2Deg;
		return value;
	}
}
