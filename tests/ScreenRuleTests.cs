/*
 * Checks the rules of the screen's frame through visibility and state. PopupManager keeps one
 * auto-closable popup at a time with a shared background, and a non-closable popup blocks others
 * and hides while popups are disabled. DragController clamps swipes to the first and last of five
 * pages. TutorialManager resumes from its saved screen. The tutorial tests write Tutorial.json
 * into the session's save folder before Session.Start, so the fresh start loads that screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the screen's frame: PopupManager's stack and background (popups and the intro
/// popup), DragController's page clamp shown by the page indicator, and
/// TutorialManager's resume and finished state.
/// </summary>
public class ScreenRuleTests
{
	[Fact]
	public void AutoClosablePopupIsReplacedAndItsButtonToggles()
	{
		using Session session = new Session();
		// Opening Beta from Options replaces Options instead of stacking on it, and the background
		// stays up.
		session.Do("tap OptionsButton", "tap BetaButton");
		Assert.False(session.Visible("OptionsPopup"));
		Assert.True(session.Visible("BetaPopup"));
		Assert.True(session.Visible("PopupBackground"));

		// Closing Beta doesn't bring Options back: no popup is active, and the background and
		// raycast catcher are gone.
		session.Do("tap BetaClose");
		Assert.Null(PopupManager.Instance.GetActivePopup());
		Assert.False(session.Visible("OptionsPopup"));
		Assert.False(session.Visible("PopupBackground"));
		Assert.False(session.Visible("RaycastCatcher"));

		// The same button opens and closes its popup.
		session.Do("tap OptionsButton");
		Assert.True(session.Visible("OptionsPopup"));
		session.Do("tap OptionsButton");
		Assert.False(session.Visible("OptionsPopup"));
		Assert.Null(PopupManager.Instance.GetActivePopup());
	}

	[Fact]
	public void NonClosablePopupIsNotCoveredAndStaysHiddenWhilePopupsAreDisabled()
	{
		using Session session = new Session();
		// While the intro is open, Options can't cover it.
		session.Do("tap IntroButton", "tap OptionsButton");
		Assert.True(session.Visible("IntroPopup"));
		Assert.False(session.Visible("OptionsPopup"));

		// Disabling hides the intro and the background, and taps open nothing. Re-enabling shows
		// both again.
		PopupManager.Instance.DisablePopups();
		Assert.False(session.Visible("IntroPopup"));
		Assert.False(session.Visible("PopupBackground"));
		session.Do("tap BetaButton");
		Assert.False(session.Visible("BetaPopup"));

		PopupManager.Instance.EnablePopups();
		Assert.True(session.Visible("IntroPopup"));
		Assert.True(session.Visible("PopupBackground"));

		session.Do("tap Accept");
		Assert.False(session.Visible("IntroPopup"));
		Assert.False(session.Visible("PopupBackground"));
		Assert.Null(PopupManager.Instance.GetActivePopup());
	}

	[Fact]
	public void SwipesPastEitherEndKeepTheEdgePage()
	{
		using Session session = new Session();
		Transform pages = Session.Find<DragController>().transform;
		// The start page is index 1 of 5.
		Assert.Equal(1, FilledDot(session));

		// Pages sit 1280 apart, with page i at x = (1 - i) × 1280. Two right swipes from page 1
		// stop at page 0, x = 1280, because the second swipe is clamped.
		session.Do("swipe 300", "swipe 300");
		Assert.Equal(0, FilledDot(session));
		Assert.InRange(pages.localPosition.x, 1279f, 1281f);

		// Six left swipes from page 0 would pass the end, but the page stays at index 4, x = (1 -
		// 4) × 1280 = -3840.
		session.Do("swipe -300", "swipe -300", "swipe -300", "swipe -300", "swipe -300", "swipe -300");
		Assert.Equal(4, FilledDot(session));
		Assert.InRange(pages.localPosition.x, -3841f, -3839f);
	}

	[Fact]
	public void TutorialResumesAtTheSavedScreenAfterARestart()
	{
		using Session session = new Session(tutorialFinished: false);
		// Continue moves the tutorial on and saves the step. After Start it resumes there, not at
		// the welcome, with the inventory shown and BoostButton still locked.
		session.Do("tap Continue");
		Assert.Contains("Your Minions make blood", session.Show("Tutorial"));

		session.Start();
		string tutorial = session.Show("Tutorial");
		Assert.Contains("Your Minions make blood", tutorial);
		Assert.DoesNotContain("Welcome, Master!", tutorial);
		Assert.Contains("trigger=showinstant", session.Show("Inventory"));
		Assert.True(SceneKit.Buttons["BoostButton"].Locked);
	}

	[Fact]
	public void ConditionsAlreadyMetCloseOrShowTheirScreenAtOnce()
	{
		using Session session = new Session(tutorialFinished: false);
		// Screen 4 is saved. Buying an adept and adding 200 blood right after the start moves
		// currentScreen on to 5.
		File.WriteAllText(Path.Combine(session.SaveFolder, "Tutorial.json"), "{\"currentScreen\":4,\"isChangeResistant\":true}");
		session.Start();
		Session.Generator("Adept").Buy();
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 200));
		Assert.Contains("Swipe left to see the crypt.", session.Show("Tutorial"));
		Assert.Equal(5, TutorialManager.Instance.model.currentScreen);

		// A duke and a swipe move on to the merchant step.
		session.Do("tap DukeBuy", "swipe -300");
		Assert.Contains("tap MerchantButton", session.Show("Tutorial"));
	}

	[Fact]
	public void FinishedTutorialIsNotReplayedAndCountsEveryStepDone()
	{
		using Session session = new Session(tutorialFinished: false);
		Assert.True(SceneKit.Buttons["BoostButton"].Locked);

		// With screen 9 saved, nothing of the tutorial remains after the start, the buttons it
		// locks are all unlocked, and the menu bar shows at once.
		File.WriteAllText(Path.Combine(session.SaveFolder, "Tutorial.json"), "{\"currentScreen\":9,\"isChangeResistant\":true}");
		session.Start();
		session.Do("wait 1");
		Assert.False(session.Visible("TutorialScreen(Clone)"));
		Assert.False(session.Visible("Continue"));
		foreach (string button in new[] { "BoostButton", "MerchantButton", "MinionSpeedUp", "AdeptBuy" })
		{
			Assert.False(SceneKit.Buttons[button].Locked, button);
		}
		Assert.Contains("MenuBar trigger=showinstant", session.Show("Hud"));
	}

	/// <summary>
	/// The index of the page indicator's one filled dot.
	/// </summary>
	private static int FilledDot(Session session)
	{
		// Only lines naming Dot(Clone) count. The asserts need exactly five dots with one filled,
		// so a missing or doubled fill fails rather than returning a wrong index.
		string[] dots = session.Show("PageIndicator").Split('\n').Where(line => line.Contains("Dot(Clone)")).ToArray();
		Assert.Equal(5, dots.Length);
		Assert.Single(dots, dot => dot.Contains("DotFilled"));
		return Array.FindIndex(dots, dot => dot.Contains("DotFilled"));
	}
}
