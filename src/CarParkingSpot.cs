/*
 * Each frame, counts "carsensor" objects whose positions lie inside this collider's bounds. It
 * sets the game's carParked flag when at least four are inside and the car is moving slower than
 * 0.5 km/h, and clears the flag otherwise.
 */
using UnityEngine;

[System.Serializable]
public class CarParkingSpot : MonoBehaviour
{
	
	private bool parked;
	
	public game gameScript;
	
	void Start (){
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	void Update (){
		// Car //	
		
		int i = 0;
		Bounds bounds;
		float pspeed;
		
		// When no Car exists, carParked is left unchanged.
		Car carScript = (Car)FindObjectOfType(typeof(Car));
		
		if(carScript){
			bounds = gameObject.GetComponent<Collider>().bounds;
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
			
			for (int k = 0;k < sensors.Length;k++) {
				if (bounds.Contains(sensors[k].transform.position)){
					i++;
				}
			}
			
			if(i >= 4){
				// Converts m/s to km/h. For example, 0.1 m/s becomes 0.36 km/h, which counts as
				// parked.
				pspeed = (carScript.GetComponent<Rigidbody>().velocity.magnitude *3.6f);
				if(pspeed < 0.5f)
				gameScript.carParked = true;
				else
				gameScript.carParked = false;
			}else{
				gameScript.carParked = false;
			}
		}
	}
}
