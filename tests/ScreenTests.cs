/*
 * Checks the options popup, the beta links, the debug tools, page swiping with its parallax, and
 * the flying bats. It reads labels, dumps and the OpenURL lines that link taps print. The music
 * test calls Session.Start to show the mute setting is read back from the saves.
 */
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Options, the beta and debug popups, pages and the swarming vampires.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void MusicToggleMutesAndIsSavedAndPrivacyOpensItsPage()
	{
		using Session session = new Session();
		session.Do("tap OptionsButton");
		Assert.Equal("Disable Music", session.Text("MusicLabel"));
		// Toggling music flips the label and mutes the AudioSource, and Privacy prints its OpenURL
		// line.
		session.Do("tap MusicToggle");
		Assert.Equal("Enable Music", session.Text("MusicLabel"));
		Assert.True(Session.Find<AudioSource>().mute);
		Assert.Contains("OpenURL: http://game-privacy.example/privacy-policy", session.Do("tap Privacy"));

		session.Start();
		Assert.True(Session.Find<AudioSource>().mute);
		session.Do("tap OptionsButton");
		Assert.Equal("Enable Music", session.Text("MusicLabel"));
	}

	[Fact]
	public void BetaPopupOpensItsFourLinks()
	{
		using Session session = new Session();
		// Do returns only these commands' output, so the string holds exactly the four OpenURL
		// lines in tap order.
		string output = session.Do("tap BetaButton", "tap Facebook", "tap Twitter", "tap BugReport", "tap Feedback");
		Assert.Equal("OpenURL: https://www.facebook.com/ExampleGamePage/\nOpenURL: https://twitter.com/ExampleGame\n"
			+ "OpenURL: http://game.example/bug-reports\nOpenURL: http://game.example/feedback\n", output);
	}

	[Fact]
	public void DebugPopupSkipsTimeAndResetsTheGame()
	{
		using Session session = new Session();
		session.Do("tap MinionBuy", "tap MerchantButton", "tap MerchantItemBuy#1", "tap OptionsButton", "tap MusicToggle", "tap DebugButton");
		Assert.Equal("00:00:00:00", session.Text("SkipTimeLabel"));
		// Halfway on the slider gives 4.5 hours, which the next assert uses as 4.5 × 3600 seconds.
		session.Do("slide SkipTimeSlider 0.5");
		Assert.Equal("00:04:30:00", session.Text("SkipTimeLabel"));
		double blood = Session.Inventory.Blood.Amount;
		session.Do("tap SkipTime");
		// One minion with the ring makes 2 a second, so the skip adds 4.5 × 3600 × 2 = 32400.
		Assert.Equal(blood + 4.5 * 3600 * 2, Session.Inventory.Blood.Amount);
		session.Do("tap SkipTimeOffline");
		// The offline skip adds a fortieth of that on top: 32400 / 40 = 810.
		Assert.Equal(blood + 4.5 * 3600 * 2 * (1 + 1d / 40), Session.Inventory.Blood.Amount);

		// Reset brings blood, minions and merchant prices back to their start, while the music
		// setting and the bought item stay.
		session.Do("tap ResetGame", "wait 0.05");
		Assert.Equal("100", session.Text("Blood"));
		Assert.Equal("0", session.Text("MinionCount"));
		Assert.True(Session.Find<AudioSource>().mute);
		Assert.True(session.Visible("MenuBar"));
		Assert.Equal(1, ItemInventory.Instance.GetNumberOfItems(Session.Find<ItemProvider>().GetAllItems()[0]));
		session.Do("tap MerchantButton");
		Assert.Equal("100", session.Text("MerchantItemPriceLabel#1"));
	}

	[Fact]
	public void SwipingMovesBetweenPagesWithIndicatorAndParallax()
	{
		using Session session = new Session();
		Assert.Contains("Dot(Clone) sprite=DotFilled", session.Show("Dot(Clone)#2"));
		float clouds = Host.Find("Clouds").transform.localPosition.x;
		// One left swipe moves from the second dot to the third and pages to about -1280. The
		// clouds shift left, and their y stays 0.
		session.Do("swipe -300");
		Assert.Contains("Dot(Clone) sprite=DotFilled", session.Show("Dot(Clone)#3"));
		Assert.Contains("Dot(Clone) sprite=DotEmpty", session.Show("Dot(Clone)#2"));
		Assert.InRange(Host.Find("Pages").transform.localPosition.x, -1290, -1270);
		Assert.True(Host.Find("Clouds").transform.localPosition.x < clouds);
		Assert.Equal(0, Host.Find("Clouds").transform.localPosition.y);
		// After swiping back, a 50-pixel swipe leaves the page unchanged.
		session.Do("swipe 300", "swipe 50");
		Assert.Contains("Dot(Clone) sprite=DotFilled", session.Show("Dot(Clone)#2"));
	}

	[Fact]
	public void VampiresFlyAcrossAndAreRemoved()
	{
		using Session session = new Session();
		Assert.True(session.Visible("Bat(Clone)"));
		// Thread.Sleep lets real time pass besides the simulated wait; after both the bat is gone,
		// and a new one appears within three seconds.
		Thread.Sleep(200);
		session.Do("wait 0.1");
		Assert.False(session.Visible("Bat(Clone)"));
		session.Do("wait 3");
		Assert.True(session.Visible("Bat(Clone)"));
	}
}
