/*
 * Checks small view components one at a time. Each test adds the component to a fresh object, sets
 * its fields, and advances the clock by frames or seconds. It then reads back labels, colours,
 * scales, material values or slider values. Only the HP slider works with another component, the
 * UISlider it is given.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
	[Fact]
	public void BuyAndCloseButtonsRaiseClickHandlerOnTap()
	{
		BuyView buy = Add<BuyView>("Buy");
		CloseView close = Add<CloseView>("Close");
		var clicks = new List<object>();
		buy.clickHandler += (sender, e) => clicks.Add(sender);
		close.clickHandler += (sender, e) => clicks.Add(sender);

		UICamera.Click(buy.gameObject);
		UICamera.Click(close.gameObject);

		Assert.Equal(new object[] { buy, close }, clicks);
	}

	[Fact]
	public void HpSliderEasesOverTheFramesOfItsDurationAtTheMeasuredFps()
	{
		// At 30 fps the setter's target reads back at once, while the bar is still above 0.5 after
		// six frames and lands exactly on 0.5 on the seventh.
		Engine.deltaTime = 1f / 30f;
		UISlider bar = Add<UISlider>("Bar");
		HpSlider hp = Make<HpSlider>(h => h.slider = bar);

		hp.sliderValue = 0.5f;
		Assert.Equal(0.5f, hp.sliderValue);
		for (int i = 0; i < 6; i++) Engine.Step();
		Assert.InRange(bar.sliderValue, 0.5001f, 0.6f);
		Engine.Step();
		Assert.Equal(0.5f, bar.sliderValue);
	}

	[Fact]
	public void HpSliderKeepsItsValueAboveZeroAndAtMostJustOverOne()
	{
		UISlider bar = Add<UISlider>("Bar");
		HpSlider hp = Make<HpSlider>(h => h.slider = bar);

		// 3 is held to 1.001 and -2 to float.Epsilon rather than zero, and the bar eases to that
		// floor.
		hp.sliderValue = 3f;
		Assert.Equal(1.001f, hp.sliderValue);
		hp.sliderValue = -2f;
		Assert.Equal(float.Epsilon, hp.sliderValue);
		Engine.Run(1f);
		Assert.Equal(float.Epsilon, bar.sliderValue);
	}

	[Fact]
	public void DissolveSwapsTheMaterialAndPingPongsItsAmount()
	{
		Renderer r = Add<Renderer>("Ghost");
		r.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		r.gameObject.AddComponent<Dissolve>();
		int amount = Shader.PropertyToID("_Amount");

		// The material swap happens on the first frame.
		Engine.Step();
		Assert.Equal("Dissolve", r.material.name);
		Assert.Equal("Custom/Dissolve", r.material.shader.name);
		// The amount climbs about 1 per second to near 1 at 1 s, then falls back, so at 1.5 s it
		// is near 0.5 again.
		Engine.Run(0.5f);
		Assert.InRange(r.material.GetFloat(amount), 0.45f, 0.55f);
		Engine.Run(0.5f);
		Assert.InRange(r.material.GetFloat(amount), 0.95f, 1f);
		Engine.Run(0.5f);
		Assert.InRange(r.material.GetFloat(amount), 0.45f, 0.55f);
	}

	[Fact]
	public void FadingTextFollowsItsAlphaAndReplaysItsAnimation()
	{
		FadingText text = Make<FadingText>(t =>
		{
			t.lb = t.gameObject.AddComponent<UILabel>();
			t.ani = t.gameObject.AddComponent<Animation>();
			t.ani.clip = "Fade";
		});
		// PlayAni sets alpha to 1, and mAlpha takes over on the next frame.
		text.mAlpha = 0.25f;

		text.PlayAni("+120", Color.red);
		Assert.Equal("+120", text.lb.text);
		Assert.Equal(1f, text.lb.color.a);
		Assert.True(text.ani.IsPlaying("Fade"));
		Engine.Step();
		Assert.Equal(Color.red.r, text.lb.color.r);
		Assert.Equal(0.25f, text.lb.color.a);
		text.SetContext(7);
		Assert.Equal("7", text.lb.text);
	}

	[Fact]
	public void SpriteAlphaSetterAppliesItsAlphaToEveryListedSprite()
	{
		var sprites = new List<tk2dBaseSprite> { Add<tk2dBaseSprite>("A"), Add<tk2dBaseSprite>("B"), Add<tk2dBaseSprite>("C") };
		// Only the middle sprite already has the target alpha; the others are brought to it.
		sprites[1].color = new Color(1, 1, 1, 0.4f);
		SpriteAlphaSetter setter = Make<SpriteAlphaSetter>(s =>
		{
			s.BaseSpriteList = sprites;
			s.Alpha = 0.4f;
		});

		Engine.Step();
		Assert.Equal(new[] { 0.4f, 0.4f, 0.4f }, sprites.ConvertAll(s => s.color.a));
		// The setter's own object carries a tk2dBaseSprite as well.
		Assert.NotNull(setter.GetComponent<tk2dBaseSprite>());
	}

	[Fact]
	public void BackgroundScalesByTheLargerOfItsWidthAndHeightRatios()
	{
		Transform bg = Add<AutoSizeBackground>("Bg").transform;

		Engine.Step();
		// The expected scales are 3 / 1136 on x at the default screen and 2 / 768 on y at 640 by
		// 960, with z left at 1.
		Assert.Equal(3f / 1136f, bg.localScale.x, 6);
		Screen.width = 640;
		Screen.height = 960;
		Engine.Step();
		Assert.Equal(2f / 768f, bg.localScale.y, 6);
		Assert.Equal(1f, bg.localScale.z);
	}

	[Fact]
	public void VersionLabelShowsTheAppVersionOnEnable()
	{
		UILabel label = Add<UILabel>("Version");
		Make<Versions>(v => v.lb_app_version = label);

		Assert.Equal("app version: 1.0.1", label.text);
		Assert.Equal("1.0.1", Versions.game_version);
		Assert.False(Versions.isDevelop);
	}
}
