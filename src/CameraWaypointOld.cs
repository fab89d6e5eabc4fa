/*
 * Builds the whole route in Start. Scene objects named "waypoint" plus a number are grouped into
 * legs, each a run of curve points ending at one non-curve waypoint, and the camera moves leg by
 * leg with DOTween. Update starts the loaded leg on Space, isPressed or the end of a pause.
 * Arrival is detected when DOTween reports no tween on the camera transform. It then fires the
 * destination's spawn call, starts any pause and loads the next leg through SetDestination.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

public class CameraWaypointOld : MonoBehaviour
{
	[SerializeField] Transform currentCameraPosition;
	Vector3 movementDirection;
	List<GameObject> destinationObjectList;
	GameObject destinationObject;
	/// <summary>
	/// Legs found from waypoint2 onward. waypoint1 is loaded separately as the first leg.
	/// </summary>
	List<List<GameObject>> waypointList = new List<List<GameObject>>();
	Transform destination;
	bool isMoving;
	bool isPressed;
	GameObject waypointObject;
	/// <summary>
	/// First used as a name counter while scanning, then reused as the number of legs.
	/// </summary>
	int waypointCheckCount;
	/// <summary>
	/// Index in waypointList of the next leg to load on arrival.
	/// </summary>
	int waypointCurrent;
	float moveTime;
	float rotationTime;
	float pauseEnd;
	bool isPaused;

	void Start()
	{
		waypointObject = GameObject.Find("waypoint1");
		List<GameObject> initialWaypointList = new List<GameObject>();
		initialWaypointList.Add(waypointObject);
		SetDestination(initialWaypointList);
		waypointCurrent = 0;
		bool listEnd = false;
		waypointCheckCount = 2;
		string waypointString = "waypoint";
		// Example: with curve points 2 and 3, a normal waypoint 4 and no waypoint5, the legs
		// become [2,3,4] and then an empty list added when the search ends.
		while (listEnd == false)
		{
			waypointObject = GameObject.Find(waypointString + waypointCheckCount);
			List<GameObject> nextWaypointList = new List<GameObject>();
			while (waypointObject != null && waypointObject.GetComponent<WaypointParameters>().isACurvePoint)
			{
				nextWaypointList.Add(waypointObject);
				waypointCheckCount++;
				waypointObject = GameObject.Find(waypointString + waypointCheckCount);
			}
			if (waypointObject != null)
			{
				nextWaypointList.Add(waypointObject);
				waypointCheckCount++;
			}
			else
			{
				listEnd = true;
			}
			waypointList.Add(nextWaypointList);
		}
		// In that example this is 2. Arrivals then load leg 0 and nothing more, so the trailing
		// list gathered when the search ran out is never loaded.
		waypointCheckCount = waypointList.Count;
		isMoving = false;
		// Makes the first leg start on the first Update.
		isPressed = true;
		isPaused = false;
	}

	void Update()
	{
		if (isMoving == false)
		{
			if (Input.GetKey(KeyCode.Space) || isPressed == true || (isPaused == true && Time.time >= pauseEnd))
			{
				isMoving = true;
				isPressed = false;
				isPaused = false;
				Vector3[] nextPathWaypointList = new Vector3[destinationObjectList.Count];
				for (int i = 0; i < destinationObjectList.Count; i++)
				{
					nextPathWaypointList[i] = destinationObjectList[i].transform.position;
				}
				currentCameraPosition.DOPath(nextPathWaypointList, moveTime, PathType.CatmullRom, DG.Tweening.PathMode.Full3D, 5, Color.white);
				currentCameraPosition.DORotate(destination.rotation.eulerAngles, rotationTime);
			}
		}
		// IsTweening turns false only once both the path and rotation tweens on the transform have
		// ended.
		if (isMoving == true && DOTween.IsTweening(currentCameraPosition) == false)
		{
			isMoving = false;
			isPressed = false;
			// The last waypoint's arrival counts once too.
			if (waypointCurrent < waypointCheckCount)
			{
				if (destinationObject.GetComponent<EnemySpawnCaller>() != null)
				{
					destinationObject.GetComponent<EnemySpawnCaller>().CallSpawnPoints();
				}
				if (destinationObject.GetComponent<WaypointParameters>().pauseOnReach == true)
				{
					isPaused = true;
					pauseEnd = Time.time + destinationObject.GetComponent<WaypointParameters>().pausePeriod;
				}
				if (waypointCurrent < waypointCheckCount - 1)
				{
					// Preloads the next leg's destination and durations so the next start trigger
					// can use them.
					SetDestination(waypointList[waypointCurrent]);
				}
				waypointCurrent++;
			}
		}
	}

	void FixedUpdate()
	{
	}

	/// <summary>
	/// The last object in the list is the destination, and its rotation and timing drive the leg.
	/// The list must not be empty.
	/// </summary>
	void SetDestination(List<GameObject> currentDestination)
	{
		destinationObjectList = currentDestination;
		destinationObject = currentDestination[currentDestination.Count - 1];
		destination = destinationObject.transform;
		WaypointParameters waypointParam = destinationObject.GetComponent<WaypointParameters>();
		moveTime = waypointParam.moveTimePeriod;
		rotationTime = waypointParam.rotationTimePeriod;
	}

	public void KeyMove()
	{
		isPressed = true;
	}

	public bool IsPressed
	{
		get
		{
			return isPressed;
		}
		set
		{
			isPressed = value;
		}
	}
}
