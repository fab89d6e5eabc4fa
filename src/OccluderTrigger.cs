using UnityEngine;

//Occluder trigger class - shows or hides target objects when entered
public class OccluderTrigger : MonoBehaviour {

	//GameObject to be occluded
	public GameObject[] objectsToBeOccluded;
	//Whether or not this trigger hides or shows the target objects
	public bool triggerIsEnabler = true;

	//Disable target objects on start
	void Start () {
		// Only enabler triggers pre-hide their targets; disabler triggers leave them as placed in
		// the scene.
		if (triggerIsEnabler) { 
			foreach (GameObject obj in objectsToBeOccluded)
			{
				obj.SetActive(false);
			}
		}
	}

	//When trigger happens, enable or disable target objects depending on the trigger intent
	void OnTriggerEnter(Collider collider){

		foreach (GameObject obj in objectsToBeOccluded)
		{
			if (triggerIsEnabler) { 
				obj.SetActive(true);
			}else{
				obj.SetActive(false);
			}
		}
	}

}
