using UnityEngine;

//this is for debug killing cheatcodes use
public class CheatKilling : MonoBehaviour
{
	EnemySpawnCaller caller;

	/// <summary>
	/// X kills the enemies at the camera's current destination waypoint, if it has a spawn caller.
	/// </summary>
	void Update()
	{
		//X Cheat: Kill all enemies at the current waypoint
		if (Input.GetKeyDown(KeyCode.X) && GameObject.FindWithTag("MainCamera") != null && 
		    GameObject.FindWithTag("MainCamera").GetComponent<CameraWaypoint>() != null && GameObject.FindWithTag("MainCamera").GetComponent<CameraWaypoint>().DestinationObj != null)
		{
			GameObject callWaypoint = GameObject.FindWithTag("MainCamera").GetComponent<CameraWaypoint>().DestinationObj;
			caller = callWaypoint.GetComponent<EnemySpawnCaller>();
			if (caller != null)
			{
				Debug.Log("killing all enemies at " + callWaypoint + "...");
				caller.KillAll();
			}
		}
	}
}
