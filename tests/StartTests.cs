/*
 * Checks start-up: the Loading scene fills its bar in thirds, then switches to Main with
 * GameMaster initialized. A new game begins with 100 blood, 1.00 K influence and the tutorial's
 * welcome.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The loading screen, a new game and the start-up of every system.
/// </summary>
public class StartTests
{
	[Fact]
	public void LoadingScreenFillsItsBarAndOpensMain()
	{
		using Session session = new Session(scene: "Loading");
		// Each 0.05-second wait adds a third to the bar.
		Assert.Contains("fill=0.33", session.Do("wait 0.05", "show LoadingBar"));
		Assert.Contains("fill=0.67", session.Do("wait 0.05", "show LoadingBar"));
		session.Do("wait 0.1");
		Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.NotNull(Session.Find<GameMaster>());
		Assert.True(GameMaster.Instance.isInitialized);
	}

	[Fact]
	public void NewGameStartsEverySystemWithStartingResources()
	{
		using Session session = new Session(tutorialFinished: false);
		Assert.Equal("100", session.Text("Blood"));
		Assert.Equal("1.00 K", session.Text("Influence"));
		Assert.True(GameMaster.Instance.isInitialized);
		Assert.Contains("Welcome, Master!", session.Show("Tutorial"));
		Assert.Equal("Minion", session.Text("MinionName"));
	}
}
