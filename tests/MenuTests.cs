/*
 * Loads the splash, main menu, level select and level-complete scenes, taps their buttons at
 * screen points and checks the addresses opened, scenes loaded, sounds, PlayerPrefs, native store
 * calls and the game's statics. A purchase stays unpaid until NativePlugins.CompletePurchase is
 * called and a frame passes. The last tests call Save and XMLNode directly: text round-trips
 * through a file, progress stored by SaveGame is read back by the splash, and Tree builds the
 * small XML tree the lookups walk.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The splash, the menus, purchases, the level-complete screen, saving and XML.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// PlayerPrefs key that a completed upgrade purchase sets to 1.
	/// </summary>
	const string UnlockGame = "com.example.game.unlockgame";

	[Fact]
	public void SplashCountsTheLaunchPlaysMusicLoadsProgressAndOpensTheMenu()
	{
		// Two earlier launches become three, progress of 0 is loaded as 1, and the splash moves on
		// to mainMenu.
		PlayerPrefs.SetInt("appLoadCount", 2);
		Settings.levelsPass = 0;
		Load("splash");
		Assert.Equal(3, PlayerPrefs.GetInt("appLoadCount"));
		Assert.True(Find("backGroundMusic").audio.isPlaying);
		Assert.Equal(1, Settings.levelsPass);
		Assert.Equal(new[] { "splash", "mainMenu" }, Host.loadedScenes);
		Assert.Contains("InitConfig", NativePlugins.calls);
	}

	[Fact]
	public void MainMenuStartsAfterADelayAndOpensItsAddresses()
	{
		Load("mainMenu");
		// Five taps along the bottom and one at the top right each open a different address, the
		// last the review page.
		Tap(60, 60);
		Tap(140, 60);
		Tap(220, 60);
		Tap(340, 60);
		Tap(400, 60);
		Tap(440, 280);
		Assert.Equal(6, Host.openedURLs.Distinct().Count());
		Assert.Equal("http://store.example/reviews?id=APP_ID_FREE", Host.openedURLs.Last());
		// A tap at the centre starts after a delay: nothing is loaded at 0.2 seconds, levelSelect
		// is by 0.4, the Loading object was logged, and neither it nor the menu remains.
		Tap(240, 160);
		Wait(0.2f);
		Assert.DoesNotContain("levelSelect", Host.loadedScenes);
		Wait(0.2f);
		Assert.Equal(new[] { "mainMenu", "levelSelect" }, Host.loadedScenes);
		Assert.Contains("Loading(Clone) (UnityEngine.GameObject)", log);
		Assert.Null(Find("mainMenu"));
		Assert.Null(Find("Loading(Clone)"));
	}

	[Fact]
	public void ATapOnNothingDoesNothing()
	{
		Load("mainMenu");
		// (300, 250) lies on no button.
		Tap(300, 250);
		Wait(0.5f);
		Assert.Empty(Host.openedURLs);
		Assert.Empty(Host.sounds);
		Assert.Equal(new[] { "mainMenu" }, Host.loadedScenes);
	}

	[Fact]
	public void LevelSelectUnlocksSavedProgressPagesAndStartsALevel()
	{
		// Progress 3 unlocks tile 3; tile 4 is locked with its number hidden, and the first page
		// has no left arrow.
		Settings.levelsPass = 3;
		Load("levelSelect");
		Frames(1);
		Assert.False(Get<LevelHolder>("holder3").isLocked);
		Assert.True(Get<LevelHolder>("holder4").isLocked);
		Assert.False(Find("holder4").transform.Find("numberText").gameObject.renderer.enabled);
		Assert.False(Get<Renderer>("leftButton").enabled);
		AnimationState slide = Find("allHolders").animation["levelSelect_Slide"];
		// The right arrow plays the slide forward from 0.01, so a frame later its time is 0.01
		// plus 1/30; stopAnimation then sets speed 0.
		Tap(450, 175);
		Assert.Equal(1, slide.speed);
		Assert.Equal(0.01f + 1 / 30f, slide.time, 3);
		Assert.True(Get<Renderer>("leftButton").enabled);
		Find("allHolders").SendMessage("stopAnimation", null);
		Assert.Equal(0, slide.speed);
		// The left arrow plays it backward from 0.49.
		Tap(30, 175);
		Assert.Equal(-1, slide.speed);
		Assert.Equal(0.49f - 1 / 30f, slide.time, 3);
		// Five more right taps reach the last page, which hides the right arrow.
		for (int page = 1; page <= 5; page++) Tap(450, 175);
		Assert.False(Get<Renderer>("rightButton").enabled);
		// The tile at (150, 210) picks level 2, plays click and loads Level2 within 0.4 seconds.
		Tap(150, 210);
		Assert.Equal(2, Settings.curLevel);
		Assert.Contains("click", Host.sounds);
		Wait(0.4f);
		Assert.Equal(new[] { "Level2" }, Host.loadedScenes);
	}

	[Fact]
	public void ALockedTileDoesNothingAndBackGoesToTheMainMenu()
	{
		Load("levelSelect");
		// (270, 210) is a locked tile: after half a second level and scene are unchanged; (40, 40)
		// goes back.
		Tap(270, 210);
		Wait(0.5f);
		Assert.Equal(1, Settings.curLevel);
		Assert.Equal(new[] { "levelSelect" }, Host.loadedScenes);
		Tap(40, 40);
		Assert.Equal(new[] { "mainMenu" }, Host.loadedScenes);
	}

	[Fact]
	public void PurchasesAreUnpaidUntilTheStoreCompletesThem()
	{
		Load("levelSelect");
		GameObject upgrade = Find("buttonUpgrade"), unlock = Find("UnlockAllLevels");
		Frames(1);
		Assert.True(upgrade.active);
		Assert.False(unlock.active);
		// The upgrade at (240, 40) calls the store, but the button stays until the purchase
		// completes; then the key is 1 and the unlock-all button replaces it.
		Tap(240, 40);
		Frames(1);
		Assert.Contains("BuyItem com.example.game.unlockGame: not paid", NativePlugins.calls);
		Assert.True(upgrade.active);
		NativePlugins.CompletePurchase();
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt(UnlockGame));
		Assert.False(upgrade.active);
		Assert.True(unlock.active);
		// Unlocking all levels sets progress and the saved level to 100 and reloads levelSelect,
		// so Find returns a new button object.
		Tap(380, 40);
		NativePlugins.CompletePurchase();
		Frames(1);
		Assert.Equal(100, Settings.levelsPass);
		Assert.Equal(100, PlayerPrefs.GetInt("level"));
		Assert.Equal(new[] { "levelSelect" }, Host.loadedScenes);
		Assert.NotSame(upgrade, Find("buttonUpgrade"));
	}

	[Fact]
	public void LevelCompleteScreenScoresTheLevelAndContinues()
	{
		// 3 balls, 1 triple ball and 2 fireballs score 75, which with the total of 100 gives 175.
		Settings.bulletCount = 3;
		Settings.tripleBulletCount = 1;
		Settings.fireBulletCount = 2;
		Settings.totalScore = 100;
		Load("LevelComplete");
		Assert.Equal("3", Get<TextMesh>("Count_Bullets").text);
		Assert.Equal("2", Get<TextMesh>("Count_FireBullets").text);
		Assert.Equal("1", Get<TextMesh>("Count_TripleBullets").text);
		Assert.Equal("75", Get<TextMesh>("Score").text);
		Assert.Equal("175", Get<TextMesh>("TotalScore").text);
		GameObject upgrade = Find("buttonUpgrade");
		// The upgrade here behaves as in the level select.
		Tap(240, 60);
		Assert.Contains("BuyItem com.example.game.unlockGame: not paid", NativePlugins.calls);
		NativePlugins.CompletePurchase();
		Frames(1);
		Assert.False(upgrade.active);
		// Next at (400, 60) moves to level 2, clears the fireballs and loads Level2; from a fresh
		// load, (80, 60) goes to mainMenu.
		Tap(400, 60);
		Assert.Equal(2, Settings.curLevel);
		Assert.Equal(0, Settings.fireBulletCount);
		Assert.Equal(new[] { "Level2" }, Host.loadedScenes);
		Load("LevelComplete");
		Tap(80, 60);
		Assert.Equal(new[] { "mainMenu" }, Host.loadedScenes);
	}

	[Fact]
	public void SavedTextAndProgressAreReadBack()
	{
		string file = Path.Combine(Application.dataPath, "saved.txt");
		// The trailing newline is not read back.
		Save.SaveTextFile(file, "one\ntwo\n");
		Assert.Equal("one\ntwo", Save.LoadTextFile(file));
		Settings.levelsPass = 5;
		// SaveGame stores progress 5, which the splash reads back over the 0 set here.
		Save.SaveGame();
		Settings.levelsPass = 0;
		Load("splash");
		Assert.Equal(5, Settings.levelsPass);
		Assert.Equal(5, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void LoadingAMissingTextFileGivesNothingAndPrintsAnError()
	{
		string file = Path.Combine(Application.dataPath, "missing.txt");
		// A missing file reads as an empty string and logs Error: with its path.
		Assert.Equal("", Save.LoadTextFile(file));
		Assert.Contains("Error: " + file, log);
	}

	static XMLNode Tree()
	{
		// A root with a title value and an items list of two nodes, each with a name.
		XMLNode root = new XMLNode(), first = new XMLNode(), second = new XMLNode();
		XMLNodeList items = new XMLNodeList();
		first["name"] = "first";
		second["name"] = "second";
		items.Push(first);
		items.Push(second);
		root["items"] = items;
		root["title"] = "Levels";
		return root;
	}

	[Fact]
	public void XmlLookupFollowsPathsAndListIndexes()
	{
		XMLNode root = Tree();
		// Paths split on >, a number picks a list entry, and GetNodeList returns the stored list
		// itself.
		Assert.Equal("Levels", root.GetValue("title"));
		Assert.Equal("second", root.GetValue("items>1>name"));
		Assert.Same(root["items"], root.GetNodeList("items"));
		Assert.Equal("first", root.GetNode("items>0").GetValue("name"));
	}

	[Fact]
	public void XmlPathPastAValueGivesTheValueAndAWarning()
	{
		// A path that goes on past a value returns the value reached and logs the truncated path.
		Assert.Equal("Levels", Tree().GetValue("title>more"));
		Assert.Contains("xml path search truncated. Wanted: title>more got: >title", log);
	}
}
