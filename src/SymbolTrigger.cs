using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Picks a random sprite each time it is enabled, keeps it hidden until promptSymbol, and hands
/// control back through caller when Continue runs.
/// </summary>
public class SymbolTrigger : MonoBehaviour {
	
	Animator animator;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	[SerializeField]
	private List<Sprite> spriteStore = new List<Sprite>();

	[HideInInspector]
	public string symbolName;

	[HideInInspector]
	public bool hideSymbol;

	public SymbolTriggerCaller caller;

	void Awake(){

		if (spriteRenderer == null) {
			// Falls back to a renderer on this object when none was assigned, since OnEnable uses
			// it without a null check.
			this.spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		}


	}

	/// <summary>
	/// An empty spriteStore makes Range(0,0) return 0 and the index throws.
	/// </summary>
	void OnEnable () {

		// Randomly Pick a Symbol
		spriteRenderer.sprite = spriteStore[ UnityEngine.Random.Range(0,spriteStore.Count) ];

		// Move to the Top of the Sprite render List
		spriteRenderer.sortingOrder = 11;

		// Get the Symbol name / number
		symbolName = spriteRenderer.sprite.name;

		// Make Sure Symbol is not visable.
		this.spriteRenderer.enabled = false; 
		hideSymbol = true;

	}

	/// <summary>
	/// Hides the symbol before telling caller so play never moves on with it still showing.
	/// </summary>
	void Continue() {
		// Make Sure Symbol is not visable.
		this.spriteRenderer.enabled = false; 
		hideSymbol = true;
		caller.Continue(); // Tell the Main Object to Contiue
	}

	/// <summary>
	/// The prompted symbol was drawn.
	/// </summary>
	public void hitSymbol () {
		Continue();
	}

	public void promptSymbol () {

		hideSymbol = false;	 // Set Symbol to visable
		this.spriteRenderer.enabled = true;   // Show User The Symbol

	}

	void OnTriggerEnter () {

	}

	void OnTriggerExit () {

	}

}
