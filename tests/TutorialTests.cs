/*
 * Plays the whole tutorial in one test. After each action it checks that the right step's text
 * shows and that locked buttons and the menu bar open up. It ends once a boost is created.
 */
using Xunit;

/// <summary>
/// The tutorial played through, every condition type, its steps and its end.
/// </summary>
public class TutorialTests
{
	[Fact]
	public void TutorialPlaysThroughEveryScreen()
	{
		using Session session = new Session(tutorialFinished: false);
		Assert.Contains("sprite=Locked", session.Show("MinionSpeedUp"));
		Assert.False(session.Visible("MenuBar"));

		// Two minions cost 22 of the starting 100 blood, leaving 78. The tutorial's gift then
		// spawns 10 particles and adds roughly 100.
		session.Do("tap Continue", "tap MinionBuy", "tap MinionBuy");
		Assert.Contains("Inventory trigger=show", session.Show("Inventory"));
		Assert.Contains("have some of my blood", session.Show("Tutorial"));
		Assert.Equal("78", session.Text("Blood"));
		Assert.Contains("particles=10", session.Do("wait 0.05", "show BloodParticles"));
		session.Do("wait 0.5");
		Assert.InRange(Session.Inventory.Blood.Amount, 178.5, 185);
		Assert.Contains("Speed up your Minions", session.Show("Tutorial"));

		session.Do("tap MinionSpeedUp");
		Assert.DoesNotContain("TutorialScreen", session.Show("Tutorial"));
		Assert.Contains("sprite=Locked", session.Show("AdeptBuy"));
		// After the speed-up no step shows until 20 seconds have passed.
		session.Do("wait 20");
		Assert.Contains("call an Adept", session.Show("Tutorial"));

		session.Do("tap AdeptBuy", "swipe -300");
		Assert.True(session.Visible("MenuBar"));
		session.Do("swipe 300", "tap DukeBuy");
		Assert.Contains("tap MerchantButton", session.Show("Tutorial"));
		session.Do("tap MerchantButton", "tap MerchantItemBuy#1");
		Assert.Contains("A fine purchase", session.Show("Tutorial"));
		session.Do("tap BoostButton", "tap RewardedAdClose", "wait 1");
		Assert.Contains("While a boost runs", session.Show("Tutorial"));
		// Calling CreateBoost directly meets the last step, and the tutorial ends.
		Session.Find<BoostController>().CreateBoost();
		session.Do("wait 0.05");
		Assert.DoesNotContain("TutorialScreen", session.Show("Tutorial"));
		Assert.False(session.Visible("Continue"));
	}
}
