/*
 * Plays the attached AudioSource when the scene starts, or, with playOnlyOnCollide set, whenever a
 * collider enters its trigger, and only the first time if noRepeatCollision is also set.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour {

    public bool playOnlyOnCollide;
    public bool noRepeatCollision;

    AudioSource audioSource;

    bool triggeredOnce;

    // Use this for initialization
    void Start () {

        audioSource = GetComponent<AudioSource> ();

        if (!playOnlyOnCollide) {

            audioSource.Play ();
        } else {

            triggeredOnce = false;
        }

    }

    void OnTriggerEnter(Collider collider) {

        if (playOnlyOnCollide && !triggeredOnce) {

            audioSource.Play ();

            if (noRepeatCollision) {

                triggeredOnce = true;
            }

        }

    }

}
