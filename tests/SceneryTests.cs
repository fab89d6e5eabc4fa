/*
 * Tests scene props: jump scares, trigger volumes for audio, occlusion and delayed animations, a
 * flickering light, a scrolling background, keyboard camera movement, symbol fades, Jump and the
 * PlayerPrefs reset. Trigger tests place a trigger box at some z and use CameraTo to move the main
 * camera, which carries a trigger sphere, into and out of it. Timing fields are set short so each
 * phase fits into a fraction of a second of Run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : SceneTest
{
	/// <summary>Moves the camera's trigger collider to z for a frame.</summary>
	static void CameraTo(float z)
	{
		Camera.main.transform.position = new Vector3(0, 1, z);
		// One frame lets the engine report the entry or exit before the test checks.
		Run(Program.Delta);
	}

	static GameObject Volume(float z, string tag = "Untagged")
	{
		GameObject g = Obj("Volume", z, tag);
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g;
	}

	[Fact]
	public void TimedJumpScareShowsItsChildrenThroughItsCanvasGroupAndHidesThem()
	{
		GameObject g = Obj("Scare");
		var panel = Add<CanvasGroup>(g, "alpha", 0f);
		GameObject child = Obj("Face", 0, "Untagged", g.transform);
		// 0.5 s wait, then 0.2 s fade in, 0.2 s stay and 0.2 s fade out: at 0.4 s nothing shows,
		// at 0.7 s it is fading in, and by 1.2 s it has faded out and hidden its child.
		Add<JumpScare>(g, "useTimer", true, "timerBeforeAppear", 0.5f, "fadeInSpeed", 0.2f, "stayForPeriod", 0.2f, "fadeOutSpeed", 0.2f);
		g.SetActive(true);
		Run(0.4f);
		Assert.False(child.activeSelf);
		Run(0.3f);
		Assert.True(child.activeSelf);
		Assert.True(panel.alpha > 0.5f);
		Run(0.5f);
		Assert.Equal(0, panel.alpha);
		Assert.False(child.activeSelf);
	}

	[Fact]
	public void JumpscareTriggerFiresItsImageScareOnceForTheSameCollider()
	{
		Player();
		var image = Img();
		var scare = Add<JumpScare>(image.gameObject, "fadeInSpeed", 0.2f, "stayForPeriod", 0.1f, "fadeOutSpeed", 0.2f);
		image.gameObject.SetActive(true);
		Add<JumpscareTrigger>(Volume(5), "jumpscareScript", scare).gameObject.SetActive(true);
		Run(0.1f);
		Assert.False(image.enabled);
		// Entering fires the scare: full alpha after the 0.2 s fade-in, gone after a 0.1 s stay
		// and 0.2 s fade-out; leaving and re-entering the same volume fires nothing.
		CameraTo(5);
		Run(0.2f);
		Assert.True(image.enabled);
		Assert.Equal(1, image.color.a, 2);
		Run(0.4f);
		Assert.False(image.enabled);
		CameraTo(0);
		CameraTo(5);
		Run(0.2f);
		Assert.False(image.enabled);
	}

	[Fact]
	public void AnimatedJumpScareAnimatesAfterItsFadeInAndAnimationEndFadesItOut()
	{
		var image = Img();
		var animator = image.gameObject.AddComponent<Animator>();
		var scare = Add<AnimatedJumpScare>(image.gameObject, "fadeInSpeed", 0.2f, "fadeOutSpeed", 0.2f);
		image.gameObject.SetActive(true);
		Run(0.1f);
		// After FadeIn(0.1) and the 0.2 s fade, isTriggered is still clear at 0.2 s and set by 0.4
		// s; AnimationEnd then fades the image out within 0.3 s.
		scare.FadeIn(0.1f);
		Run(0.2f);
		Assert.False(animator.GetBool("isTriggered"));
		Run(0.2f);
		Assert.True(animator.GetBool("isTriggered"));
		Assert.True(image.enabled);
		scare.SendMessage("AnimationEnd");
		Run(0.3f);
		Assert.False(image.enabled);
	}

	[Fact]
	public void AudioTriggersPlayAtStartOrOnceOnEntry()
	{
		Player();
		var clip = new AudioClip();
		var atStart = Add<AudioSource>(Volume(20), "clip", clip);
		atStart.gameObject.AddComponent<AudioTrigger>();
		var onEntry = Add<AudioSource>(Volume(5), "clip", clip);
		// The first source has default settings and plays from the start; this one plays only when
		// the camera enters, and only the first time.
		Add<AudioTrigger>(onEntry.gameObject, "playOnlyOnCollide", true, "noRepeatCollision", true);
		atStart.gameObject.SetActive(true);
		onEntry.gameObject.SetActive(true);
		Run(0.1f);
		Assert.True(atStart.isPlaying);
		Assert.False(onEntry.isPlaying);
		CameraTo(5);
		Assert.True(onEntry.isPlaying);
		onEntry.Stop();
		CameraTo(0);
		CameraTo(5);
		Assert.False(onEntry.isPlaying);
	}

	[Fact]
	public void OccludersShowOrHideTheirObjectsOnEntry()
	{
		Player();
		GameObject shown = Obj("Shown"), hidden = Obj("Hidden");
		shown.SetActive(true);
		hidden.SetActive(true);
		Add<OccluderTrigger>(Volume(5), "objectsToBeOccluded", new[] { shown }).gameObject.SetActive(true);
		// The first trigger hides its object at start and shows it on entry; with triggerIsEnabler
		// false, the object stays visible until entry hides it.
		Add<OccluderTrigger>(Volume(7), "objectsToBeOccluded", new[] { hidden }, "triggerIsEnabler", false).gameObject.SetActive(true);
		Run(0.1f);
		Assert.False(shown.activeSelf);
		Assert.True(hidden.activeSelf);
		CameraTo(5);
		Assert.True(shown.activeSelf);
		Assert.True(hidden.activeSelf);
		CameraTo(7);
		Assert.False(hidden.activeSelf);
	}

	[Fact]
	public void DelayedTriggerAnimationPlaysAfterItsDelaysForValidTagsOnly()
	{
		Player();
		GameObject g = Volume(5);
		var animator = g.AddComponent<Animator>();
		Add<DelayedTriggerAnimation>(g, "valid_tags", new[] { "MainCamera" }, "includeTriggerExitAnimation", true, "on_enter_delay", 0.3f, "on_exit_delay", 0.3f);
		g.SetActive(true);
		// This "enemy"-tagged collider sits inside the volume from the start but does not trigger
		// it, since only MainCamera is a valid tag.
		GameObject other = Obj("Other", 0, "enemy");
		other.AddComponent<SphereCollider>();
		other.SetActive(true);
		other.transform.position = new Vector3(0, 1, 5);
		Run(0.5f);
		Assert.False(animator.GetBool("isTriggered"));
		CameraTo(5);
		// 0.2 s after entry is still inside the 0.3 s delay; by 0.4 s the animation has triggered,
		// and leaving clears it after the exit delay.
		Run(0.2f);
		Assert.False(animator.GetBool("isTriggered"));
		Run(0.2f);
		Assert.True(animator.GetBool("isTriggered"));
		CameraTo(0);
		Run(0.4f);
		Assert.False(animator.GetBool("isTriggered"));
	}

	[Fact]
	public void LightFlickersForSpansInItsTwoRanges()
	{
		var light = Obj("Light").AddComponent<Light>();
		// Equal bounds fix each span; the expected states fit 0.6 s off followed by 0.3 s on.
		Add<LightFlickerStatic>(light.gameObject, "minLightAsleep", 0.6f, "maxLightAsleep", 0.6f, "minLightAwake", 0.3f, "maxLightAwake", 0.3f);
		light.gameObject.SetActive(true);
		Run(0.5f);
		Assert.False(light.enabled);
		Run(0.2f);
		Assert.True(light.enabled);
		Run(0.3f);
		Assert.False(light.enabled);
	}

	[Fact]
	public void BackgroundScrollsAndWrapsByTwoWidths()
	{
		var background = Add<BGMove>(Obj("Background"), "spriteWidth", 5f, "speed", 10f);
		background.gameObject.SetActive(true);
		background.transform.position = Vector3.zero;
		// Speed 10 for 0.3 s moves it 3 left to -3; another 3 would reach -6, past one width of 5,
		// so it wraps forward by two widths, 10, to 4.
		Run(0.3f);
		Assert.Equal(-3, background.transform.localPosition.x, 2);
		Run(0.3f);
		Assert.Equal(4, background.transform.localPosition.x, 2);
	}

	[Fact]
	public void ArrowAndWasdKeysMoveTheCamera()
	{
		var camera = Obj("Camera").AddComponent<BasicCamMove>();
		camera.gameObject.SetActive(true);
		EngineHost.Hold(KeyCode.LeftArrow);
		EngineHost.Hold(KeyCode.W);
		Run(1);
		EngineHost.Release(KeyCode.LeftArrow);
		EngineHost.Release(KeyCode.W);
		// One second of each key moves one unit: the left arrow gives -1 in x and W lifts y from 1
		// to 2.
		Assert.Equal(-1, camera.transform.position.x, 2);
		Assert.Equal(2, camera.transform.position.y, 2);
	}

	[Fact]
	public void SymbolSpriteFadesInHoldsAndFadesOut()
	{
		var sprite = Add<SpriteRenderer>(Obj("Symbol"), "color", Color.clear);
		var animation = sprite.gameObject.AddComponent<SymbolAnimation>();
		sprite.gameObject.SetActive(true);
		animation.Animate();
		Run(1.5f);
		// Fully shown at 1.5 s and faded out again by 3.1 s.
		Assert.Equal(1, sprite.color.a);
		Run(1.6f);
		Assert.Equal(0, sprite.color.a);
	}

	[Fact]
	public void JumpLiftsThenJumpsItsDistanceTowardThePoint()
	{
		var jump = Obj("Jumper").AddComponent<Jump>();
		jump.gameObject.SetActive(true);
		jump.StartJump(new Vector3(0, 1.2f, 10));
		Run(1.1f);
		// From (0, 1, 0) the jump rises to the target's height of 1.2 and moves 2 units along z
		// towards z 10, not all the way to it.
		Assert.Equal(new Vector3(0, 1.2f, 2), jump.transform.position);
	}

	[Fact]
	public void DeletePlayerPrefsClearsEverySavedValueAtStart()
	{
		// This key is saved after the constructor has cleared PlayerPrefs, so only
		// DeletePlayerPrefs can remove it.
		PlayerPrefs.SetInt("checkpoint waypoint number", 3);
		Obj("Reset").AddComponent<DeletePlayerPrefs>().gameObject.SetActive(true);
		Run(0.1f);
		Assert.False(PlayerPrefs.HasKey("checkpoint waypoint number"));
	}
}
