using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows the player's health on a fill scaled as SpellButton scales its gauge, and flashes a damage
/// image on a hit.
/// </summary>
public class HealthScreen : MonoBehaviour {
	[SerializeField]
	private RectTransform my_fill;
	private Vector3 fill_scale;

	[SerializeField]
	private Image damage_image;
	[SerializeField]
	private float flash_time = 0.1f;

	public void UpdateDisplay (float fraction) {
		fill_scale = my_fill.localScale;
		fill_scale.y = fraction;
		my_fill.localScale = fill_scale;
	}

	public void TakeDamage () {
		Sequence flash = DOTween.Sequence();
		flash.Append(damage_image.DOFade(1f, flash_time));
		flash.Append(damage_image.DOFade(0f, flash_time));
	}
}
