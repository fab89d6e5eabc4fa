using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// On the object named "FadePanel": fades its image in to opaque, then loads the next level.
/// </summary>
public class SceneFadeOut : MonoBehaviour
{
	[SerializeField] float fade_time = 1.0f;

	public void EndScene(int level)
	{
		Image panel = GetComponent<Image>();
		panel.enabled = true;
		panel.DOFade(1f, fade_time).OnComplete(delegate {
			Application.LoadLevel(level);
		});
	}
}
