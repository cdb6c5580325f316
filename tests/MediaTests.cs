/*
 * Checks the menu's media behaviours one at a time: each test starts from Play.Fresh or
 * Engine.Reset, adds the components under test to plain objects, advances time with Engine.Frame
 * or Scene0.Run, then reads back animation state, positions, audio sources and material values.
 * Clips made by Clip last one second, so animation times read as fractions of a clip.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The menu part: animated and sliding buttons, click masks, music, sounds, animation, image effects.</summary>
public class MediaTests
{
	static AnimationClip Clip(string name) => new AnimationClip { name = name, length = 1 };

	[Fact]
	public void AnimatedButtonPlaysItsClipsThenSubmitsAfterTheDelay()
	{
		var s = Play.Fresh();
		var button = s.level1Button.gameObject;
		button.AddComponent<RectTransform>();
		var control = button.AddComponent<ButtonControl>();
		(control.idleAnim, control.hoverOverAnim, control.clickAnim) = (Clip("idle"), Clip("hover"), Clip("click"));
		control.prefab = new GameObject("Spark").transform;
		// Opening the level select activates the button; by the next frame ButtonControl has
		// wrapped it in a parent named Level1 that holds the Animation.
		Scene0.Click(s.playButton);
		Engine.Frame(0.1f);
		var wrapper = button.transform.parent;
		Assert.Equal(("Level1", s.menu.levelSelect.transform), (wrapper.name, wrapper.parent));
		var animation = wrapper.GetComponent<Animation>();
		Assert.Equal("idle", animation.playing);
		ExecuteEvents.Execute(button, new PointerEventData(null), ExecuteEvents.pointerEnterHandler);
		Engine.Frame(0.1f);
		Assert.Equal("hover", animation.playing);
		// The click plays the click clip, one sound and a Spark clone at the button's origin, and
		// keeps the environment off until the 1 s run, by which time the spark is gone.
		ExecuteEvents.Execute(button, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
		Assert.Equal("click", animation.playing);
		Assert.Single(s.sfx.audioSources);
		Assert.Equal(Vector3.zero, button.transform.FindChild("Spark(Clone)").localPosition);
		Engine.Frame(0.1f);
		Assert.False(s.menu.environment.gameObject.activeSelf);
		Scene0.Run(1);
		Assert.True(s.menu.environment.gameObject.activeSelf);
		Assert.Same(control, ButtonControl.lastButtonPressed);
		Assert.Null(button.transform.FindChild("Spark(Clone)"));
	}

	[Fact]
	public void SlidingButtonComesInFromOffScreenAndGoesOut()
	{
		Engine.Reset();
		var slide = new GameObject("Slide").AddComponent<ButtonAnimationControl>();
		slide.transform.position = new Vector3(100, 50, 0);
		slide.damp = 0.2f;
		Engine.Frame(0.1f);
		// After one frame the button sits one screen width to the left; 2 s with damp 0.2 bring it
		// back to (100, 50, 0), and the exit sends it out again.
		Assert.Equal(100 - Screen.width, slide.transform.position.x);
		Scene0.Run(2);
		Assert.Equal(new Vector3(100, 50, 0), slide.transform.position);
		slide.startExitAnimations();
		Scene0.Run(2);
		Assert.Equal(100 - Screen.width, slide.transform.position.x);
	}

	[Fact]
	public void ClickMasksLetHitsOnlyThroughOpaquePixels()
	{
		Engine.Reset();
		var go = new GameObject("Mask");
		var rect = go.AddComponent<RectTransform>();
		(rect.sizeDelta, rect.pivot, rect.position) = (new Vector2(2, 2), new Vector2(1, 1), new Vector3(10, 10, 0));
		var texture = new Texture2D(2, 2);
		texture.SetPixel(1, 1, new Color(1, 1, 1, 1));
		go.AddComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, 2, 2), new Vector2(1, 1));
		var mask = go.AddComponent<AlphaButtonClickMask>();
		Assert.Empty(Play.Log(() => Engine.Frame(0.1f)));
		Assert.False(mask.IsRaycastLocationValid(new Vector2(8.5f, 8.5f), null));
		Assert.True(mask.IsRaycastLocationValid(new Vector2(9.5f, 9.5f), null));
		// GraphicIgnoreRaycast refuses even the opaque point.
		Assert.False(go.AddComponent<GraphicIgnoreRaycast>().IsRaycastLocationValid(new Vector2(9.5f, 9.5f), null));
	}

	[Fact]
	public void AClickMaskWithoutATextureLogsItsErrorAndLetsEveryHitThrough()
	{
		Engine.Reset();
		var go = new GameObject("Mask");
		go.AddComponent<Image>().sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), new Vector2(0, 0));
		var mask = go.AddComponent<AlphaButtonClickMask>();
		// With no texture the first frame logs the error and the mask then lets every point
		// through.
		Assert.Contains("readbale Texture2D", Play.Log(() => Engine.Frame(0.1f)));
		Assert.True(mask.IsRaycastLocationValid(new Vector2(0.5f, 0.5f), null));
	}

	[Fact]
	public void MusicLoopsAtTheSavedVolumeAndChangesSong()
	{
		var m = Play.Fresh(() => PlayerPrefs.SetFloat("MusicVolume", 0.4f)).music;
		Assert.Same(m.musicList[0], m.music.clip);
		Assert.True(m.music.isPlaying && m.music.loop);
		Assert.Equal(0.4f, m.music.volume);
		// The static volume takes effect on the next frame, both in the saved MusicVolume and on
		// the playing source.
		PlayMusic.volume = 0.7f;
		Engine.Frame(0.1f);
		Assert.Equal((0.7f, 0.7f), (PlayerPrefs.GetFloat("MusicVolume"), m.music.volume));
		m.ChangeSong(1);
		Assert.Same(m.musicList[1], m.music.clip);
		var boss = Scene0.Clip("boss");
		m.ChangeAudioClip(boss);
		Assert.Same(boss, m.music.clip);
		m.stop();
		Assert.False(m.music.isPlaying);
		m.resume();
		Assert.True(m.music.isPlaying);
	}

	[Fact]
	public void SoundEffectsPlayFallOffWithDistanceAndAreRemovedWhenDone()
	{
		var sfx = Play.Fresh().sfx;
		sfx.PlaySfx(0);
		sfx.PlaySfxPitch(0, 1.5f);
		var source = new GameObject("Horn").transform;
		source.position = Camera.main.transform.position + new Vector3(0, 0, 12);
		var horn = sfx.PlayAudioClip(Scene0.Clip("horn"), true, source, false);
		// At 12 units from the camera the horn plays at 0.6; moved to 42 units it falls to 0.
		Assert.Equal(0.6f, horn.volume, 3);
		source.position += new Vector3(0, 0, 30);
		sfx.updateVolume(horn, true, source);
		Assert.Equal(0, horn.volume);
		Assert.Equal(1.5f, ((AudioSource)sfx.audioSources[1]).pitch);
		PlaySFX.volume = 0.5f;
		Engine.Frame(0.1f);
		Assert.Equal((0.5f, 0.5f), (PlayerPrefs.GetFloat("SFXVolume"), horn.volume));
		// Within 1.2 s every finished source is dropped from audioSources and from the object.
		Scene0.Run(1.2f);
		Assert.Empty(sfx.audioSources);
		Assert.Null(sfx.GetComponent<AudioSource>());
	}

	[Fact]
	public void TciSoundPlaysOnceOnStartOrOnItsSecondFrame()
	{
		var sfx = Play.Fresh().sfx;
		var onStart = new GameObject("A").AddComponent<PlayTCISFX>();
		(onStart.playOnStart, onStart.sfx) = (true, Scene0.Clip("a"));
		new GameObject("B").AddComponent<PlayTCISFX>().sfx = Scene0.Clip("b");
		// A, set to play on start, sounds on the first frame; B only on a later one, giving two
		// sources after 0.3 s more.
		Engine.Frame(0.1f);
		Assert.Single(sfx.audioSources);
		Scene0.Run(0.3f);
		Assert.Equal(2, sfx.audioSources.Count);
	}

	/// <summary>
	/// Builds an object whose Animation holds one 1 s clip under the object's own name, then adds
	/// the PlayAnimation under test.
	/// </summary>
	static PlayAnimation Animated(string clip)
	{
		var go = new GameObject(clip);
		go.AddComponent<Animation>().AddClip(Clip(clip), clip);
		return go.AddComponent<PlayAnimation>();
	}

	[Fact]
	public void ScrubbedAnimationRunsToItsEndAndLoops()
	{
		Engine.Reset();
		var spin = Animated("Spin");
		spin.loop = true;
		spin.play("Spin");
		Scene0.Run(0.5f);
		Assert.Equal(0.5f, spin.animation["Spin"].time, 3);
		Assert.False(spin.animationDone);
		Assert.Equal("Spin", spin.animation.playing);
		// 1.2 s in all passes the clip's end, so animationDone is set and looping has wrapped time
		// back to about 0.2.
		Scene0.Run(0.7f);
		Assert.True(spin.animationDone);
		Assert.InRange(spin.animation["Spin"].time, 0, 0.3f);
	}

	[Fact]
	public void HalfStartClampForeverAndPingPong()
	{
		Engine.Reset();
		var half = Animated("Half");
		half.clampForever = true;
		// playHalf starts the 1 s clip at 0.5; after 1.5 s clampForever holds it at the end, while
		// pingPong, up to 1 and back down, is at 0.5 again.
		half.playHalf("Half");
		var pong = Animated("Pong");
		pong.pingPong = true;
		pong.play("Pong");
		Assert.Equal(0.5f, half.animation["Half"].time);
		Scene0.Run(1.5f);
		Assert.InRange(half.animation["Half"].time, 1, 1.11f);
		Assert.Equal(0.5f, pong.animation["Pong"].time, 1);
	}

	[Fact]
	public void ImageEffectsHandTheirSettingsToTheirMaterialOnRender()
	{
		Engine.Reset();
		var camera = new GameObject("Camera").AddComponent<Camera>();
		var shader = new Shader();
		var sepia = camera.gameObject.AddComponent<SepiaTone>();
		var twirl = camera.gameObject.AddComponent<Twirl>();
		var vortex = camera.gameObject.AddComponent<Vortex>();
		sepia.shader = twirl.shader = vortex.shader = shader;
		Engine.Frame(0.1f);
		// material is not public, so it is read by reflection; twirl gives the same instance twice
		// and, with no settings changed, angle 50 and the checked centre and radius values reach
		// the materials.
		var material = typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance);
		Material Of(ImageEffectBase effect) => (Material)material.GetValue(effect);
		Assert.Same(shader, Of(sepia).shader);
		Assert.Same(Of(twirl), Of(twirl));
		Assert.Equal(50, Of(twirl).GetFloat("_Angle"));
		Assert.Equal((0.5f, 0.3f, 0.4f), (Of(twirl).GetVector("_CenterRadius").x, Of(twirl).GetVector("_CenterRadius").z, Of(vortex).GetVector("_CenterRadius").w));
	}
}
