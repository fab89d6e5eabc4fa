using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The tunnel disciple leaping at the screen with its symbol once it has travelled to the camera;
/// it screams damage until its symbol is drawn.
/// </summary>
public class TunnelDiscipleUI : MonoBehaviour
{
	[SerializeField] Image disciple_image;
	[SerializeField] Image symbol_image;
	[SerializeField] float leap_time = 0.3f;
	bool is_symbol_active;
	TunnelDiscipleAttack my_attack;

	public TunnelDiscipleAttack MyAttack
	{
		get{ return my_attack; }
		set{ my_attack = value; }
	}

	public bool IsSymbolActive
	{
		get{ return is_symbol_active; }
	}

	public string SymbolName
	{
		get{ return symbol_image.sprite.name; }
	}

	void Awake()
	{
		disciple_image.enabled = false;
		symbol_image.enabled = false;
	}

	public void JumpUpBegin()
	{
		disciple_image.color = new Color(disciple_image.color.r, disciple_image.color.g, disciple_image.color.b, 0);
		disciple_image.enabled = true;
		disciple_image.DOFade(1f, leap_time);
		symbol_image.enabled = true;
		is_symbol_active = true;
		my_attack.AttackAfterSubsequentDelay();
	}

	public void DeathBegin()
	{
		is_symbol_active = false;
		disciple_image.enabled = false;
		symbol_image.enabled = false;
		my_attack.StopAttacking();
		my_attack.DeathBegin();
	}
}
