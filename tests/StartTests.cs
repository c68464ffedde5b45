/*
 * Checks the intro, the main menu and quitting by loading scenes, waiting and pressing named
 * buttons.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void TheIntroEndsInTheMenuByItselfOrAtOnceWithSkip()
	{
		Load("Intro");
		// After 2 seconds the intro still plays, and by 4 seconds it has reached the menu by
		// itself.
		Engine.Wait(2);
		Assert.Equal("Intro", Engine.sceneName);
		Engine.Wait(2);
		Assert.Equal("MainMenu", Engine.sceneName);

		Load("Intro");
		Assert.True(Engine.Press("Skip"));
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.Contains("sound: beep", printed);
	}

	[Fact]
	public void TheMenuShowsItsLabelsAndOpensTheDuelAndTheDeckManager()
	{
		Load("MainMenu");
		Assert.Equal("Canvas/Title (640, 600) \"The Moaning Words\"", Shown("Canvas/Title"));
		Assert.Equal("Canvas/YourCards (640, 300) \"Your cards\"", Shown("Canvas/YourCards"));
		SoundManager sounds = SoundManager.instance;
		Engine.Press("Duels");
		Engine.Wait(1.1f);
		Assert.Equal("CardGame", Engine.sceneName);
		// The same SoundManager is kept across the scene change.
		Assert.True(sounds == SoundManager.instance);

		Load("MainMenu");
		Engine.Press("YourCards");
		Engine.Wait(1.1f);
		Assert.Equal("DeckManager", Engine.sceneName);
		// The deck manager has no Duels button, so Press returns false.
		Assert.False(Engine.Press("Duels"));
	}

	[Fact]
	public void EscapeQuitsFromTheMenu()
	{
		Load("MainMenu");
		Assert.False(Engine.quitRequested);
		Engine.KeyDown(KeyCode.Escape);
		Assert.True(Engine.quitRequested);
	}
}
