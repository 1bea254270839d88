/*
 * Plays scene 0 alone: the splash starts each ad provider, and the intro's audio, logo and fade
 * come up in turn before the menu opens.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void SplashStartsTheAdsAndOpensTheMenuOnlyAfterItsInterval()
	{
		// The menu loads between 4.9 and 5.1 seconds.
		Host.LoadScene(0);
		Host.Run(4.9f);
		Assert.Equal(0, Host.Scene);
		Assert.True(Logged("[AdMob] banner requested") && Logged("[AdMob] interstitial requested") && Logged("[AdMob] rewarded video requested"));
		Assert.True(Logged("[Heyzap] started") && Logged("[UnityAds] initialised"));
		Host.Run(0.2f);
		Assert.Equal(1, Host.Scene);
		Assert.NotNull(Obj("MainMenu"));
	}

	[Fact]
	public void IntroPlaysItsAudioThenShowsItsObjectsAndFadeAndATapOpensTheMenu()
	{
		// Intro audio starts between 0.4 and 0.6 seconds; the logo and prompt follow, then the
		// fade.
		Host.LoadScene(0);
		Host.Run(0.4f);
		Assert.False(Get<AudioSource>("Intro").isPlaying);
		Host.Run(0.2f);
		Assert.True(Get<AudioSource>("Intro").isPlaying);
		Assert.False(Shown("Logo"));
		Host.Run(1f);
		Assert.True(Shown("Logo") && Shown("Tap To Continue"));
		Assert.True(Get<TweenAlpha>("Logo").tweenFactor > 0f);
		Assert.Equal(0f, Get<TweenAlpha>("Fade").tweenFactor);
		Host.Run(1.5f);
		Assert.True(Get<TweenAlpha>("Fade").tweenFactor > 0f);
		Do("call Intro loadScene", "wait 0.05");
		Assert.Equal(1, Host.Scene);
	}
}
