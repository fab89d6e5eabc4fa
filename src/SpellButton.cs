/*
 * Runs a spell gauge whose charge grows every frame, can be topped up or emptied, and is shown as
 * the fill bar's y scale, equal to charge divided by capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpellButton : MonoBehaviour {
	
	[SerializeField]
	private RectTransform my_fill; 
	private Vector3 fill_scale; // how much of gauge is filled
	
	[SerializeField]
	private GameObject button_top;

	[SerializeField]
	private float capacity; // spell cost + buffer
	[SerializeField]
	private float recharge_per_sec;
	private float curr_charge;

	private bool is_clickable;

	private void Awake () {
		fill_scale = my_fill.localScale;
		fill_scale.y = 0; // recharging... (y of 1 is more than whole button)
		my_fill.localScale = fill_scale;
		is_clickable = false;
	}

	private void Update () {
		// Clamping keeps charge between 0 and capacity; with capacity 10 and a rate of 2, one
		// second gives a charge of 2 and a y scale of 0.2.
		curr_charge = Mathf.Clamp(curr_charge + recharge_per_sec * Time.deltaTime, 0, capacity);
		fill_scale = my_fill.localScale;
		fill_scale.y = curr_charge / capacity;
		my_fill.localScale = fill_scale;
	}
	
	public void ClickHandler () {
		if (is_clickable) {
			Debug.Log("open sesame!");
			is_clickable = false;
		}
	}
	
	public void FillUp (float amount) {
		// A negative amount drains the gauge, and the result is still clamped at zero.
		curr_charge = Mathf.Clamp(curr_charge + amount, 0, capacity);
		fill_scale = my_fill.localScale;
		fill_scale.y = curr_charge / capacity;
		my_fill.localScale = fill_scale;
	}

	public void UseUpCharge () {
		curr_charge = 0;
		fill_scale = my_fill.localScale;
		fill_scale.y = curr_charge / capacity;
		my_fill.localScale = fill_scale;

		// Darkens the button top to black over 0.1 s.
		button_top.GetComponent<Image>().DOColor(Color.black, 0.1f);
	}
}
