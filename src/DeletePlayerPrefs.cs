/*
 * Erases every saved PlayerPrefs key once, when this component first starts.
 */
using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour {

    void Start () {
        PlayerPrefs.DeleteAll();
    }

}
