using UnityEngine;

/// <summary>
/// Rejecting every raycast lets clicks pass through this graphic to whatever lies beneath.
/// </summary>
public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter {
	public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
  {
      return false; // Return false to ignore all raycasts for the graphic this is attached to
  }
}
