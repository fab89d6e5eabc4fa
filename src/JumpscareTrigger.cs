/*
 * Starts the linked jump scare, after delayBeforeScare seconds, when a collider named Main Camera
 * enters this trigger.
 */
using UnityEngine;

//Jumpscare trigger class - used to initiate scare events
public class JumpscareTrigger : MonoBehaviour {

	public JumpScare jumpscareScript;
    public float delayBeforeScare;
    private Collider previousCollider;

    void OnTriggerEnter(Collider collider) {
        // Remembering the last collider stops the same camera from firing the scare again.
        if (collider.name == "Main Camera" && previousCollider != collider) {
            previousCollider = collider;
            jumpscareScript.FadeIn(delayBeforeScare);            
        }
    }

}
