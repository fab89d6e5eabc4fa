/*
 * Scrolls this object left at speed units per second and wraps it forward once it moves past the
 * origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMove : MonoBehaviour {
    public float spriteWidth;
    public Image image;
    public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(speed * Vector3.left * Time.deltaTime);
        // Once the right edge passes local x 0, the object jumps two widths right; with
        // spriteWidth 10, an x of -10.2 becomes 9.8.
        if (transform.localPosition.x + spriteWidth < 0)
        {
            Vector3 temp;
            temp = transform.localPosition;
            temp.x += 2 * spriteWidth;
            transform.localPosition = temp;
        }
	}
}
