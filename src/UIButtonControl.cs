/*
 * Maps touches to child UIButtons each frame. Every button's pushing flag is cleared, then set for
 * any button lying close enough to a touch, and UIButton reads the flag in its own Update. The
 * component's own state tracks whether any touch exists.
 */
using UnityEngine;

public class UIButtonControl : MonoBehaviour
{

	public static UIButtonControl instance;
	public Transform[] buttons;
	public UIButton[] buttonsUI;
	public Vector3 position;
	public Vector3 worldPosition;
	public int state;
	public float buttonSize = 0.04f;

	void Awake()
	{
		instance = this;
		buttonsUI = GetComponentsInChildren<UIButton>();
		// This array also contains this object's own transform; only entries that carry a UIButton
		// are flagged.
		buttons = GetComponentsInChildren<Transform>();
	}

	// Update is called once per frame
	void Update () 
	{

		bool pushing = false;

		foreach (Transform button in buttons) 
		{
			UIButton uiButton = button.GetComponent<UIButton>();
			if(uiButton)
				uiButton.pushing=false;
		}

		if(Input.touchCount > 0)
		{
			for(int index = 0; index < Input.touchCount; index++)
			{
				foreach (Transform button in buttons) 
				{
					Vector3 position1 = button.position;
					Vector3 position2 = Input.touches[index].position;
					position= Input.touches[index].position;
					pushing = true;

					// The button position is compared directly with touch pixels; with buttonSize
					// at 0.04 on a 1000-pixel-wide screen, touches within 40 units count.
					if(Vector3.Distance(position1,position2) < Screen.width * buttonSize)
					if(button.GetComponent<UIButton>())
					button.GetComponent<UIButton>().pushing=true;
				}
			}
		}

		if(Camera.main)
			worldPosition = Camera.main.ScreenToWorldPoint(position);

		state = Settings.returnState(pushing, state);
	}
}
