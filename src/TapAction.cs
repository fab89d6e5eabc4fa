/*
 * Shows a white on-screen message for a while after tapped is called: tapped raises a flag that
 * OnGUI checks on each GUI pass.
 */
using UnityEngine;
using DG.Tweening;

public class TapAction : MonoBehaviour {
    private bool showText = false;
    private GUIStyle guiStyle;

    public float textDuration = 4.0f;
    public int textSize = 20;
    public string textContent = "You tapped an interactable object!";

    // Use this for initialization
    void Start () {
        guiStyle = new GUIStyle();
        guiStyle.normal.textColor = Color.white;
        guiStyle.fontSize = textSize;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void tapped () {

        Debug.Log("This object \""+this.gameObject.name+"\" was tapped!");
        showText = true;

        // An interval followed by a callback acts as a timer, clearing the flag after textDuration
        // seconds.
        Sequence waitSeq = DOTween.Sequence();
        waitSeq.PrependInterval(textDuration);
        waitSeq.AppendCallback(() => {showText = false;});
    }

    void OnGUI () {

        if (showText) {
            Debug.Log("Label was written");
            // The 300-wide box starts 150 left of center, so it is horizontally centered.
            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height * 2 / 3, 300, 100), textContent, guiStyle);
        }
    }
}
