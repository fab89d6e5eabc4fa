/*
 * Fades the sprite in over one second, holds it for one second, then fades it out over one second.
 */
using UnityEngine;
using DG.Tweening;

public class SymbolAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    public void Animate()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(gameObject.GetComponent<SpriteRenderer>().DOFade(1, 1.0f));
        mySequence.AppendInterval(1.0f);
		mySequence.Append(gameObject.GetComponent<SpriteRenderer>().DOFade(0, 1.0f));

    }
}
