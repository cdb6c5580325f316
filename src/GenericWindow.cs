using UnityEngine;

public class GenericWindow : MonoBehaviour
{
    public bool renderOnStart;

    public bool rendering;
	// Use this for initialization
	void Start ()
    {
        render(renderOnStart);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// Toggles only the direct children, so the window itself stays active and can show them again.
    /// </summary>
    public void render(bool ans)
    {
        rendering = ans;
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(ans);
        }
    }
}
