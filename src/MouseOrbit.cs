using UnityEngine;

/// <summary>
/// The main camera's script. The game sets gameover at an end state and ispaused while paused.
/// </summary>
public class MouseOrbit : MonoBehaviour
{
	public bool gameover;
	public bool ispaused;
}
