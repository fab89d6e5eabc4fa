/*
 * Turns a screen tap into a physics raycast from the main camera and, when it hits an object with
 * TapAction, calls its tapped method.
 */
using UnityEngine;

public class TapFire : MonoBehaviour {
    private RaycastHit hit;
    private GameObject tappedObject;
    /// <summary>
    /// Only bit 11 is set, so the raycast only considers colliders on layer 11.
    /// </summary>
    private LayerMask layerMask = 1 << 11; 
    public void fireTap (Vector2 tapPosition) {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(tapPosition.x,tapPosition.y,0));

        if (Physics.Raycast(ray, out hit, 100.0f, layerMask)) {
            tappedObject = hit.transform.gameObject;
            Debug.Log("Raycast hit \"" + tappedObject.name + "\"!");
            TapAction tapAction = tappedObject.GetComponent<TapAction>();
            if ( tapAction != null)
            {
                Debug.Log("Object was told to do something by tap!");
                tapAction.tapped();
            }

        }

    }
}
