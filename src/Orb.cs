/*
 * Shows a colored UI orb that moves to an anchored position, waits, then fades out and deactivates
 * itself. Init stores the amount and timings that Animate and the fade read, so call it first. The
 * first click adds the amount to player health or spell charge, by type, and fades the orb early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Orb : MonoBehaviour {
	enum OrbType { health, mana }
	int type;
	bool is_clicked;

	float amount;
	float move_time;
	float time_til_fade;
	float fade_time;

	Vector3 end_pos;
	RectTransform my_rect;
	Image my_image;

	PlayerHealth player_health;
	SpellButton spell_button;

	void Awake () {
		my_rect = gameObject.GetComponent<RectTransform>();
		my_image = gameObject.GetComponent<Image>();
		// Animate sets an opaque color, which also undoes the zero alpha left by an earlier fade.
		my_image.color = Color.clear;

		player_health = (GameObject.FindWithTag("MainCamera") == null) ? null : GameObject.FindWithTag("MainCamera").GetComponent<PlayerHealth>();
		spell_button = (GameObject.FindWithTag("spell button") == null) ? null : GameObject.FindWithTag("spell button").GetComponent<SpellButton>();

		Disable();
	}

	public void Init(float in_charge_amt, float in_move_time, float in_time_til_fade, float in_fade_time) {
		amount = in_charge_amt;
		move_time = in_move_time;
		time_til_fade = in_time_til_fade;
		fade_time = in_fade_time;
	}

	public void Animate(Vector2 in_start_pos, Vector2 in_end_pos, int in_type) {
		my_rect.anchoredPosition = in_start_pos;
		end_pos = in_end_pos;

		type = in_type;
		is_clicked = false;
		switch(type) {
			case (int) OrbType.health:
				my_image.color = Color.green;
				break;
			case (int) OrbType.mana:
				my_image.color = Color.blue;
				break;
		}

		// After the move, Fade waits time_til_fade seconds, then runs for fade_time.
		my_rect.DOAnchorPos(end_pos, move_time).OnComplete(PrepareToFade);
	}

	void PrepareToFade() {
		Invoke("Fade", time_til_fade);
	}

	void Fade() {
		my_image.DOFade(0, fade_time).OnComplete(Disable);
	}

	void Disable() {
		gameObject.SetActive(false);
	}

	public void ClickHandler() {
		// One click per showing; the fade-out it starts ignores further clicks.
		if (is_clicked) {
			return;
		}
		is_clicked = true;
		switch(type) {
			case (int) OrbType.health:
				// A dead player gets nothing, but the orb still fades.
				if (player_health != null && player_health.IsAlive) {
					player_health.Modify(amount);
				}
				break;
			case (int) OrbType.mana:
				if (spell_button != null) {
					spell_button.FillUp(amount);
				}
				break;
		}

		Fade();
	}
}
