using UnityEngine;

/// <summary>
/// How the camera reaches and leaves the "waypointN" object it is on.
/// </summary>
public class WaypointParameters : MonoBehaviour
{
	public bool isABranchPoint;
	public GameObject pathA;
	public GameObject pathB;
	public GameObject pathC;
	public bool isACurvePoint;
	public float moveTimePeriod = 2.0f;
	public float rotationTimePeriod = 2.0f;
	public bool useLinearMotion;
	public bool pauseOnReach;
	public float pausePeriod;
	public bool isCheckpoint;
}
