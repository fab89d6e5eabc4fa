/*
 * Moves the camera transform along scene objects named "waypoint" plus a number, one leg at a
 * time, with DOTween position and rotation tweens. Update starts a leg when Space is held,
 * isPressed is set (by autoStart or KeyMove), or a pause runs out. It gathers the next waypoint
 * plus any curve points after it, tweens toward the last one, and waits for both completion
 * callbacks to set their flags. On arrival it applies that waypoint's WaypointParameters: pause,
 * checkpoint save to PlayerPrefs, and enemy spawn and symbol calls. When no next waypoint exists,
 * it records the cleared level and fades to the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class CameraWaypoint : MonoBehaviour
{
	[SerializeField] Transform currentCameraPosition;
	[SerializeField] bool autoStart = true;
	[SerializeField] Image checkpointIcon;
	/// <summary>
	/// Last waypoint of the current leg. It stays null until the first leg starts, so the first leg
	/// is always found by number.
	/// </summary>
	GameObject destinationObject;
	/// <summary>
	/// Number of the next waypoint to look up. Zero means the route has ended and no further leg is
	/// started; for example, a leg to waypoint1 leaves it at 2.
	/// </summary>
	int waypointNextNumber;
	bool isMoving;
	bool isPressed;
	/// <summary>
	/// Both flags start true and are cleared when their tweens start. Arrival handling needs both
	/// set again.
	/// </summary>
	bool positionComplete = true;
	bool rotationComplete = true;
	Vector3[] pathList;
	float moveTime;
	float rotationTime;
	float pauseEnd;
	bool isPaused;
	/// <summary>
	/// 0, 1 and 2 select pathA, pathB and pathC. It is only reset in Start, so a choice carries
	/// over to later branch points.
	/// </summary>
	int branchChoice;
	bool showCheckpointLoadText;
	bool showCheckpointSaveText;
	Tween footStep;
	Color textColor;
	WinScreen winScreen;

	private void Awake()
	{
		// The icon stays hidden until a checkpoint is reached.
		if (checkpointIcon != null)
		{
			checkpointIcon.enabled = false;
		}
	}

	void Start()
	{
		textColor = Color.white;
		// Resumes from the saved waypoint number. Without one it starts at 1 and records this
		// scene as the checkpoint level.
		if (PlayerPrefs.HasKey("checkpoint waypoint number"))
		{
			waypointNextNumber = PlayerPrefs.GetInt("checkpoint waypoint number");
			showCheckpointLoadText = true;
			// Clears showCheckpointLoadText after two seconds.
			Sequence loadTextTimer = DOTween.Sequence();
			loadTextTimer.PrependInterval(2.0f);
			loadTextTimer.AppendCallback(delegate {
				showCheckpointLoadText = false;
			});
		}
		else
		{
			waypointNextNumber = 1;
			PlayerPrefs.SetInt("checkpoint level", Application.loadedLevel);
            PlayerPrefs.Save();
		}
        // A waypoint with this number must exist in the scene, because the camera snaps to its
        // position at start.
        currentCameraPosition.position = GameObject.Find("waypoint" + waypointNextNumber).transform.position;
		pathList = new Vector3[1];
		isMoving = false;
		// With autoStart, the first leg begins on the first Update without input.
		isPressed = autoStart;
		isPaused = false;
		branchChoice = 0;
	}

	void Update()
	{
		if (waypointNextNumber != 0)
		{
			if (isMoving == false)
			{
                // Starts a leg on held Space, a pending press, or a finished pause.
                if (Input.GetKey(KeyCode.Space) || isPressed == true || (isPaused == true && Time.time >= pauseEnd))
				{
					isMoving = true;
					// Clearing the press and the pause keeps them from starting another leg once
					// this one ends.
					isPressed = false;
					isPaused = false;
					List<GameObject> destinationObjectList = new List<GameObject>();
					GameObject waypointObject;
					// Only a branch point with pathA set uses the chosen branch; branchChoice
					// outside 0 to 2, or an unset branch, falls back to pathA.
					if (destinationObject != null && destinationObject.GetComponent<WaypointParameters>().isABranchPoint &&
						destinationObject.GetComponent<WaypointParameters>().pathA != null)
					{
						switch (branchChoice)
						{
							case 0:
								waypointObject = destinationObject.GetComponent<WaypointParameters>().pathA;
								break;
							case 1:
								waypointObject = destinationObject.GetComponent<WaypointParameters>().pathB;
								break;
							case 2:
								waypointObject = destinationObject.GetComponent<WaypointParameters>().pathC;
								break;
							default:
								waypointObject = destinationObject.GetComponent<WaypointParameters>().pathA;
								break;
						}
						if (waypointObject == null)
						{
							waypointObject = destinationObject.GetComponent<WaypointParameters>().pathA;
						}
						// Substring(8) skips the "waypoint" prefix, so numbering continues after
						// the chosen target. For example, a pathB object named waypoint12 makes
						// the next number 13.
						waypointNextNumber = int.Parse(waypointObject.name.Substring(8)) + 1;
					}
					else
					{
						// Outside a branch point, the waypoint is taken by number and the counter
						// moves past it.
						waypointObject = GameObject.Find("waypoint" + waypointNextNumber);
						waypointNextNumber++;
					}
					if(waypointObject != null)
					{
						destinationObjectList.Add(waypointObject);
					}
					else
					{
						waypointNextNumber = 0;
						isMoving = false;
						if (PlayerPrefs.HasKey("checkpoint waypoint number"))
						{
							PlayerPrefs.DeleteKey("checkpoint waypoint number");
						}
						// Keeps the highest cleared level. For example, a stored 4 with the
						// current scene at 2 stays 4.
						int checkLevel = Application.loadedLevel;
						if (PlayerPrefs.HasKey("last cleared level"))
						{
							int resultCheck = PlayerPrefs.GetInt("last cleared level");
							if (resultCheck > checkLevel)
							{
								checkLevel = resultCheck;
							}
						}
						PlayerPrefs.SetInt("last cleared level", checkLevel);
						PlayerPrefs.Save();
						// Fades out to the scene at the next build index.
						GameObject.Find("FadePanel").GetComponent<SceneFadeOut>().EndScene(Application.loadedLevel + 1);
                    }
					// Curve points are passed through: the following numbered waypoints are
					// appended until one is not a curve point, and that one ends the leg.
					while(waypointNextNumber != 0 && waypointObject.GetComponent<WaypointParameters>().isACurvePoint)
					{
						waypointObject = GameObject.Find("waypoint" + waypointNextNumber);
						waypointNextNumber++;
						if (waypointObject != null)
						{
							destinationObjectList.Add(waypointObject);
						}
						else
						{
							// Running out of waypoints inside a curve chain sets the counter to
							// zero, so no tween is started for this leg.
							waypointNextNumber = 0;
							isMoving = false;
							break;
						}
					}
					if (waypointNextNumber != 0)
					{
						destinationObject = destinationObjectList[destinationObjectList.Count - 1];
						pathList = new Vector3[destinationObjectList.Count];
						for (int i = 0; i < destinationObjectList.Count; i++)
						{
							pathList[i] = destinationObjectList[i].transform.position;
						}
						WaypointParameters waypointParam = destinationObject.GetComponent<WaypointParameters>();
						moveTime = waypointParam.moveTimePeriod;
						rotationTime = waypointParam.rotationTimePeriod;
						Ease chosenEase;
						if (waypointParam.useLinearMotion)
						{
							chosenEase = Ease.Linear;
						}
						else
						{
							chosenEase = Ease.InOutSine;
						}
						// With several points the camera follows a CatmullRom spline through them.
						// A single point gives a straight move.
						if (pathList.Length > 1)
						{
							positionComplete = false;
							currentCameraPosition.DOPath(pathList, moveTime, PathType.CatmullRom, DG.Tweening.PathMode.Full3D, 5, Color.yellow)
								.SetEase(chosenEase)
								.OnComplete(OnCurvedPathComplete);
						}
						else
						{
							positionComplete = false;
							currentCameraPosition.DOPath(pathList, moveTime, PathType.Linear, DG.Tweening.PathMode.Full3D, 5, Color.yellow)
								.SetEase(chosenEase)
								.OnComplete(OnLinearPathComplete);
						}
						// The rotation tween runs alongside the position tween with its own
						// duration, and arrival waits for whichever ends last.
						rotationComplete = false;
						currentCameraPosition.DORotate(destinationObject.transform.rotation.eulerAngles, rotationTime)
							.SetEase(chosenEase)
							.OnComplete(OnRotationComplete);
					}
				}
			}
		}
		// This runs once per leg, because isMoving is cleared inside it.
		if (isMoving == true && positionComplete == true && rotationComplete == true)
		{
			isMoving = false;
			// A KeyMove press made while moving is discarded here.
			isPressed = false;
			WaypointParameters waypointPause = destinationObject.GetComponent<WaypointParameters>();
			if (waypointPause.pauseOnReach == true)
			{
				isPaused = true;
				pauseEnd = Time.time + destinationObject.GetComponent<WaypointParameters>().pausePeriod;
			}
			// The saved number is that of the next waypoint, which Start later uses as the
			// starting position.
			if (waypointPause.isCheckpoint == true && waypointNextNumber != 0)
			{
				PlayerPrefs.SetInt("checkpoint level", Application.loadedLevel);
				PlayerPrefs.SetInt("checkpoint waypoint number", waypointNextNumber);
				PlayerPrefs.Save();
				if (checkpointIcon != null)
				{
					checkpointIcon.enabled = true;
					// Hides the icon again after two seconds through HideCheckpointIcon.
					Sequence iconTimer = DOTween.Sequence();
					iconTimer.PrependInterval(2.0f);
					iconTimer.AppendCallback(HideCheckpointIcon);
				}
			}
			if (destinationObject.GetComponent<EnemySpawnCaller>() != null)
			{
				destinationObject.GetComponent<EnemySpawnCaller>().CallSpawnPoints();
			}
            if (destinationObject.GetComponent<SymbolTriggerCaller>() != null)
            {
                destinationObject.GetComponent<SymbolTriggerCaller>().callSymbol();
            }
        }
	}

	/// <summary>
	/// Only takes effect while the camera is idle, because arrival clears the flag.
	/// </summary>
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

	public void setPathA()
	{
		branchChoice = 0;
	}

	public void setPathB()
	{
		branchChoice = 1;
	}

	public void setPathC()
	{
		branchChoice = 2;
	}

	/// <summary>
	/// Returns null before the first leg starts.
	/// </summary>
	public GameObject DestinationObj
	{
		get
		{
			return destinationObject;
		}
	}

	void OnCurvedPathComplete()
	{
		positionComplete = true;
	}

	void OnLinearPathComplete()
	{
		positionComplete = true;
	}

	void OnRotationComplete()
	{
		rotationComplete = true;
	}

	void HideCheckpointIcon()
	{
		checkpointIcon.enabled = false;
	}

}
