using UnityEngine;
using DG.Tweening;

//Flickers a light continually switching between two states
public class LightFlickerStatic : MonoBehaviour {

	private Light flickerLight;
	
	public float maxLightAwake;
	public float minLightAwake;

	public float maxLightAsleep;
	public float minLightAsleep;

	float minTimeCurrent;
	float maxTimeCurrent;

	Sequence mySequence;
	
	// Use this for initialization
	void Start () {
		flickerLight = GetComponent<Light>();
		flickerLight.enabled = true;
		this.switchLightState();

	}

    void Update()
    {

    }

    //Call w/ delay to animate light switching between two states
    private void switchLightState(){

		// Picks the duration of the state about to begin: when the light is on now it is about to
		// sleep, so the asleep range is used.
		if (flickerLight.enabled){
			minTimeCurrent = minLightAsleep;
			maxTimeCurrent = maxLightAsleep;
		}
		else{
			minTimeCurrent = minLightAwake;
			maxTimeCurrent = maxLightAwake;
		}

		flickerLight.enabled = !flickerLight.enabled;
		// Re-schedules itself each time, so the flicker runs until the component is disabled or
		// destroyed.
		Invoke("switchLightState", Random.Range(minTimeCurrent, maxTimeCurrent));
	}

}
