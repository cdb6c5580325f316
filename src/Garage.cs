/*
 * Judges parking each frame for the car, the trailer or both. The car needs at least four
 * "carsensor" points inside this collider's bounds, and the trailer at least five "sensor" points.
 * Each must also be moving under 0.5 km/h. The results go to the game script's carParked and
 * trailerParked, which game.Update reads to clear the level.
 */
using UnityEngine;

[System.Serializable]
public class Garage : MonoBehaviour
{
	
	public bool parkCar;
	public bool parkTrailer;
	
	private game gameScript;
	
	void Start (){
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		
		// If both options are ticked, only the car is checked.
		if(parkCar){
			parkTrailer = false;
		}
	}
	
	void Update (){
		// Car //
		
		if(parkCar){
			int i = 0;
			Bounds bounds;
			float pspeed;
			
			// When no object is tagged "car", carParked keeps its previous value.
			GameObject carObject = GameObject.FindGameObjectWithTag("car");
			
			if(carObject){
				bounds = gameObject.GetComponent<Collider>().bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
				
				for (int k = 0;k < sensors.Length;k++) {
					if (bounds.Contains(sensors[k].transform.position)){
						i++;
						Debug.Log(i);
					}
				}
				
				if(i >= 4){
					// Speed in km/h: the rigidbody's speed in m/s times 3.6.
					pspeed = (carObject.GetComponent<Rigidbody>().velocity.magnitude *3.6f);
					if(pspeed < 0.5f)
					gameScript.carParked = true;
					else
					gameScript.carParked = false;
				}else{
					gameScript.carParked = false;
				}
			}
			
		}
		
		// Trailer //
		
		if(parkTrailer){
			int j = 0;
			Bounds bounds;
			float pspeed;
			
			// When no object is tagged "trailer", trailerParked keeps its previous value.
			GameObject trailerObject = GameObject.FindGameObjectWithTag("trailer");
			
			if(trailerObject){
				bounds = gameObject.GetComponent<Collider>().bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
				
				for (int k = 0;k < sensors.Length;k++) {
					if (bounds.Contains(sensors[k].transform.position)){
						j++;
					}
				}
				
				// The trailer needs five sensor points inside the bounds, where the car needs
				// four.
				if(j >= 5){
					pspeed = (trailerObject.GetComponent<Rigidbody>().velocity.magnitude *3.6f);
					if(pspeed < 0.5f)
					gameScript.trailerParked = true;
					else
					gameScript.trailerParked = false;
				}else{
					gameScript.trailerParked = false;
				}
			}
		}
	}
}
