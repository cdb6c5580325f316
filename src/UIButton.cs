using UnityEngine;

public class UIButton : MonoBehaviour
{

	public int state; // 0:Nothing 1:DOWN 2:PUSHING 3:UP
	public bool pushing;

	public KeyCode key;

	// Update is called once per frame
	void Update () 
	{
		// pushing is cleared and set each frame by UIButtonControl. Held frames (state 2) leave
		// the scale as is.
		state = Settings.returnState(pushing ,state);
			
		if(state == 1)
			buttonDown();
		else if(state == 3)
			buttonUp();
	}

	void buttonDown()
	{
		transform.localScale = new Vector3(0.9f,0.9f,0.9f);
	}

	void buttonUp()
	{
		transform.localScale = Vector3.one;
	}
}
