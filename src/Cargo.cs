/*
 * Reports lost cargo to the Car whenever this body collides with anything not tagged car, trailer
 * or crate.
 */
using UnityEngine;

[System.Serializable]
public class Cargo : MonoBehaviour
{
	
	private Car carScript;
	
	void Awake (){
		// Lowers the centre of mass so the load tips less easily.
		gameObject.GetComponent<Rigidbody>().centerOfMass = new Vector3 (0, -0.35f, 0);
		carScript = (Car)FindObjectOfType(typeof(Car));
	}
	
	void OnCollisionEnter (Collision col)
	{
		var tag = col.gameObject.tag;
		if(tag != "car" && tag != "trailer" && tag != "crate"){
			carScript.LostObject();
		}
	}
}
