/*
 * Slides a UI element between an off-screen point and the position it was placed at. Initialize
 * takes the scene position as the target and builds a start point one screen width or height away.
 * Update then eases the element toward whichever point the current state selects. The enter flag
 * sets that state, and it changes either directly or through delayed Invoke calls. Each started
 * instance joins a shared static list, so one call can send every live instance off screen.
 */
using UnityEngine;
using System.Collections;

public class ButtonAnimationControl : MonoBehaviour
{
	public EnterDirection enterDirection;
	public enum EnterDirection{Left,Right,Top,Bottom};
	/// <summary>
	/// 0 pins the element at startPos, 1 eases it toward endPos, and 2 eases it toward startPos.
	/// </summary>
	int state = 0;
	Vector3 startPos;	Vector3 endPos;	Vector3 destination;
	bool initialized = false;
	public bool enter = true;
	/// <summary>
	/// Initialize sets previousEnter to the opposite of enter, so the first checkEnter always sees
	/// a change and picks state 1 or 2.
	/// </summary>
	public bool randomStartTime = true;	bool previousEnter = true;
	public float damp = 1;
	/// <summary>
	/// Every started instance is added here; destroyed ones are dropped when the exit animations run.
	/// </summary>
	public static ArrayList buttonAnimationControls = new ArrayList();
    void Start()
    {
        Initialize();
        startEnterAnimation();
		buttonAnimationControls.Add(this);
	}
	
	void OnEnable()
	{
		// On the first enable Start has not run yet, so the entry is skipped until Initialize has
		// set the positions; later enables replay it.
		if(initialized)
		{
			startEnterAnimation();
		}
	}
	public void setComponent(bool ans)
	{
		// The argument is not read. A destroyed instance tests false and is left out of the
		// rebuilt list.
		ArrayList ar = new ArrayList();
		foreach(ButtonAnimationControl b in buttonAnimationControls)
		{
			if(b)
			{
				b.startExitAnimation();
				
				ar.Add(b);
			}
		}
		buttonAnimationControls = ar;
	}
    
    public void startEnterAnimation()
    {
        transform.position = startPos;

        if (randomStartTime)
        {
            enter = false;
            
            // Invoke counts scaled time, so a near-paused game could stall the delay; the flag is
            // set at once instead.
            if (Time.timeScale <= 0.1f)
            {
                enter = true;
            }
            else
            {
                Invoke("forceEntry", Random.Range(0.0f, 0.2f));
            }
        }

    }

	public void startExitAnimations()
	{
		setComponent(false);
    }

    public void startExitAnimation()
    {
        if (randomStartTime)
        {
            // Setting enter to true before forceExit clears it means checkEnter later sees a drop
            // to false, which selects state 2.
            enter = true;
            Invoke("forceExit", Random.Range(0.0f, 0.2f));
        }
    }

    void Initialize()
    {
        previousEnter = !enter;
        endPos = transform.position;
        
        if (enterDirection == EnterDirection.Left)
        {
            // Example: an element placed at (100, 50, 0) on an 800 px wide screen gets a Left
            // start of (-700, 50, 0).
            startPos = endPos + Vector3.left * Screen.width;
        }
        else if (enterDirection == EnterDirection.Right)
        {
            startPos = endPos + Vector3.right * Screen.width;
        }
        else if(enterDirection == EnterDirection.Top)
    	{
    		startPos = endPos + Vector3.up * Screen.height;
    	}
    	else if(enterDirection == EnterDirection.Bottom)
    	{
    		startPos = endPos + Vector3.down * Screen.height;
    	}
        initialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        // A state chosen in checkEnter is only applied by checkStates on the next frame.
        checkStates();
        checkEnter();
    }
    void checkEnter()
    {
        if (previousEnter != enter)
        {
            previousEnter = enter;
            state = 2;
            if (enter)
            {
                state = 1;
            }
        }
    }
    void checkStates()
    {
        switch (state)
        {
            case 1:
                destination = endPos;
                break;

            case 2:
                destination = startPos;
                break;

            default:
                transform.position = startPos;
                destination = startPos;
                break;

        }
        // Unscaled time keeps the element moving while the game is paused. Each frame closes about
        // unscaledDeltaTime/damp of the remaining gap, for example 1/60 at 60 fps with damp 1, so
        // a larger damp is slower.
        transform.position = Vector3.Lerp(transform.position, destination, Time.unscaledDeltaTime / damp);
        
        // The snap ends the otherwise endless approach once the element is within one unit.
        if (Vector3.Distance(transform.position, destination) < 1)
        {
            transform.position = destination;
        }
    }

    void forceEntry()
    {
        enter = true;
        // Turns the component back on if it was off, since Update drives the motion.
        enabled = true;
    }
    void forceExit()
    {
        enter = false;
        enabled = true;
    }
}
