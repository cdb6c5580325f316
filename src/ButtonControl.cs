/*
 * Holds back a UI Button's click until a click animation has played. At start the Button is made
 * non-interactive. Once the object has a parent, it is wrapped in a new parent object that holds
 * an Animation with idle, hover and click clips; without createParent, the clips go on the
 * button's own object instead. Pointer enter and exit cross-fade between the looping idle and
 * hover clips. A click plays the click clip, and LateUpdate counts unscaled time until the clip's
 * length has passed. It then briefly makes the Button interactive and sends it a submit event, so
 * the Button's own handlers run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ButtonControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler, IPointerClickHandler
{

	/// <summary>
	/// Set just before each delayed submit, so other code can tell which button fired.
	/// </summary>
	public static ButtonControl lastButtonPressed;
   
    bool mouseOver;
    /// <summary>
    /// Starts out different from mouseOver, so the first LateUpdate cross-fades to the idle clip.
    /// </summary>
    bool previousMouseOver = true;
    public float delay = 1f;
    public AnimationClip idleAnim;
    public AnimationClip hoverOverAnim;
    public AnimationClip clickAnim;
    public bool clampButtonForever;
    public bool sendMes;
    public string message = string.Empty;
    public bool createParent = true;
	
	public bool delayOverride = false;
	
	public bool overrideTimeScale = false;
	
	public bool transition = false;
	
	public AudioClip clip;
	
    Animation animationComp;
    float delta;
    Button button;
    Transform parent;
    /// <summary>
    /// -1 waits to build the animation, 0 is idle, and 1 counts down a click.
    /// </summary>
    int state = -1;
    RectTransform rectTrans;
    bool opened;
    Vector3 buttonPos;
	
	public Transform prefab;
    void Start()
    {
        // OnEnable runs first and already captures the parent and position. Start adds the step
        // that turns off the Button's own transition and interactivity, so the Button does not
        // react to input by itself.
        if (!opened && createParent)
        {
            disableButtonParameters();
            state = -1;
            parent = transform.parent;
            rectTrans = GetComponent<RectTransform>();
            // This is the local position under the original parent. The wrapper is later given it,
            // so the wrapper sits where the button was.
            buttonPos = rectTrans.localPosition;
        }
        else if (!opened)
        {
            disableButtonParameters();
            parent = transform;
        }
        
    }
    void disableButtonParameters()
    {
        button = GetComponent<Button>();
        button.transition = Selectable.Transition.None;
        button.interactable = false;
    }
    void OnEnable()
    {
        if (!opened && createParent)
        {
            state = -1;
            parent = transform.parent;
            rectTrans = GetComponent<RectTransform>();
            buttonPos = rectTrans.localPosition;
        }
        else if (!opened)
        {
            parent = transform;
        }
    }
    void initialize()
    {
        // opened stops the animation from being built twice. In the path without a parent, state
        // stays at -1, so this runs every frame but does nothing more.
        if (!opened && createParent)
        {
            createParentTrans();
        }
        else if (!opened)
        {
        	noParentBegin();
        }
    }
    void noParentBegin()
    {
    	opened = true;
    	
        // Here the clips animate the button's own object rather than a wrapper.
        animationComp = parent.gameObject.AddComponent<Animation>();
        animationComp.AddClip(idleAnim, idleAnim.name);
        animationComp.AddClip(hoverOverAnim, hoverOverAnim.name);
        animationComp.AddClip(clickAnim, clickAnim.name);

        animationComp.clip = idleAnim;

        animationComp.Stop();
    }
	void spawnPrefab()
	{
		if(prefab)
		{
			Transform p = Instantiate(prefab) as Transform;
			p.SetParent(transform);
			p.localScale = Vector3.one;
			p.localPosition = Vector3.zero;
			// The spawned copy is removed half a second after the click.
			Destroy(p.gameObject,0.5f);
		}
	}
    Transform createParentTrans()
    {
        opened = true;
        
        Transform g = new GameObject().transform;
        g.name = transform.name;
        g.SetParent(parent);

        Vector3 scale = transform.localScale;
        // The button moves into the wrapper at local zero with its scale restored, so the wrapper
        // takes over its place on screen.
        transform.SetParent(g);
        
      transform.localPosition = Vector3.zero;
        transform.localScale = scale;
        
        animationComp = g.gameObject.AddComponent<Animation>();
        animationComp.AddClip(idleAnim, idleAnim.name);
        animationComp.AddClip(hoverOverAnim, hoverOverAnim.name);
        animationComp.AddClip(clickAnim, clickAnim.name);

        animationComp.clip = idleAnim;

        animationComp.Stop();
        RectTransform rectTransform = g.gameObject.AddComponent<RectTransform>();

        RectTransform buttonRect = transform.GetComponent<RectTransform>();

        // The wrapper copies the button's size and anchored position and gets the saved local
        // position. The button is then reset to the wrapper's origin.
        rectTransform.sizeDelta = buttonRect.sizeDelta;
        Vector2 pos = buttonRect.anchoredPosition;
        rectTransform.anchoredPosition = buttonRect.anchoredPosition;
        rectTransform.localPosition = buttonPos;
        buttonRect.anchoredPosition = pos;
        buttonRect.localPosition = Vector3.zero;

        rectTransform.pivot = buttonRect.pivot;

        // Only this path moves on to state 0.
        state = 0;

        return g;
        
    }
    void LateUpdate()
    {
    	
        if (state == -1)
        {
            if (transform.parent)
            {
                initialize();
            }
        }
        else if (state == 0)
        {
            
        }
        else if (state == 1)
        {
            delta += Time.unscaledDeltaTime;

            // With overrideTimeScale the clip time is set by hand from unscaled time and then
            // sampled, so the click animation advances even when Time.timeScale is 0.
            if (overrideTimeScale)
            {
                animationComp[clickAnim.name].time = delta;
            }

            // Example: a 0.4 s clip sets delay to 0.4, so the submit goes out on the first frame
            // where more than 0.4 s of unscaled time has passed since the click.
            if (delta > delay)
            {
                if (overrideTimeScale)
               {
                	animationComp[clickAnim.name].time = delay;
                }
                delta = 0;
                state = 0;
                invokeClick();
            }
            if(overrideTimeScale)
            {
            	animationComp.Sample();
            }
        }

        
        if (previousMouseOver != mouseOver)
        {
            previousMouseOver = mouseOver;

            
            if (mouseOver)
            { 
                animationComp[hoverOverAnim.name].layer = 0;
                animationComp[hoverOverAnim.name].wrapMode = WrapMode.Loop;
                animationComp.CrossFade(hoverOverAnim.name);
            }
            else
            {
                animationComp[idleAnim.name].layer = 0;
                animationComp[idleAnim.name].wrapMode = WrapMode.Loop;
                animationComp.CrossFade(idleAnim.name);
            }

        }
    }

    void invokeClick()
    {
    	lastButtonPressed = this;
        button.interactable = true;
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        // The Button only handles a submit while it is interactable, so interactivity is switched
        // on just for this call and then off again.
        ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.submitHandler);
        button.interactable = false;
        
    }
    #region IPointerHandlers

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseOver = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        
        mouseOver = false;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
    }
    public void OnPointerUp(PointerEventData eventData)
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        
        // Clicks that arrive while a click animation is still running are dropped.
        if (state != 1)
        {
            state = 1;
            spawnPrefab();
            PlayAnim(clickAnim.name, 1f, 0.1f);
            
            // Plays sound 0 through the shared PlaySFX instance.
            PlaySFX.playSFX.PlaySfx (0);
            if (sendMes)
            {
                // Calls the method named by message on the components of this GameObject.
                SendMessage(message);
            }
            
			
			if(transition)
			{
				// Finds a scene object named Transition by name on every click.
				GameObject.Find("Transition").GetComponent<PlayAnimation>().play("Transition");
			}
        }
    }
    #endregion

    public void invoked(string message)
    {
        print(message);
    }
	
	
    public void PlayAnim(string name, float customSpeed, float blendChosen)
    {
        delta = 0;
        // Layer 1 puts the click clip above the idle and hover clips, which play on layer 0.
        animationComp[name].layer = 1;
        animationComp[name].speed = customSpeed;
        if (clampButtonForever)
        {
            animationComp[name].wrapMode = WrapMode.ClampForever;
        }
        else
        {
            animationComp[name].wrapMode = WrapMode.Once;
        }
        if (!delayOverride)
        {
            // Unless delayOverride keeps the delay that was set, the wait before the submit equals
            // the clip length.
            delay = animationComp[name].length;
        }

        if (overrideTimeScale)
        {
            // Play starts the clip at once, because its time is set by hand in LateUpdate;
            // otherwise the clip blends in over blendChosen seconds.
            animationComp.Play(name);
        }
        else
        {
            animationComp.CrossFade(name, blendChosen);
        }

        animationComp[name].time = 0;
    }
	
}
