using UnityEngine;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void RoundEndsInContinue()
	{
		GameScene.Load();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		GameScene.Play();
		GameScene.SteerOff();
		Assert.Equal(gameControl.State.CONTINUE, gameControl.currentState);
		Assert.True(globales.meterScore > 0);
		Assert.DoesNotContain("Exception", GameScene.Log.ToString());
	}

	[Fact]
	public void SecondLoadStartsFresh()
	{
		GameScene.Load();
		GameScene.Play();
		GameScene.Load();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.Equal(0, globales.numberOfGames);
	}
}
