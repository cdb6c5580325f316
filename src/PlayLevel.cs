/*
 * Opens a level from the menu when saved progress allows it. It activates the map and the
 * environment, and places the crane vehicle on the map's START child with the camera offset by
 * (10,10,10). It then swaps the level-select screen for the game screen.
 */
using UnityEngine;

public class PlayLevel : MonoBehaviour
{
	public int level;

	void Start ()
	{
	
	}
	
	public void play()
	{
		int progress = PlayerPrefs.GetInt("Progress",0);

		// level is 1-based; with a Progress of 2, levels 1 to 3 can be played.
		if(level-1 <= progress)
		{
			Transform newMap = MainMenu.instance.maps[level-1];
			MainMenu.currentLevel = level;
			newMap.gameObject.SetActive(true);
			MainMenu.instance.environment.gameObject.SetActive(true);
			Transform start = newMap.FindChild("START");
			MainMenu.instance.craneVehicle.position = start.position;
			MainMenu.instance.craneVehicle.rotation = start.rotation;
			MainMenu.instance.camera.position = start.position + new Vector3(10,10,10);
			MainMenu.instance.gameScreen.render(true);
			MainMenu.instance.levelSelect.render(false);
			MainMenu.instance.previewWorld.gameObject.SetActive(false);
		}
	}
}
