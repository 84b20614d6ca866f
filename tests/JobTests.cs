using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameStatusManager.GameState;

// One test a job of the game, driven through the example's scene and its commands.
public class JobTests : GameTest
{
	[Fact]
	public void StartAppliesTheSettingsOpensTheMenuAndHidesTheSplash()
	{
		Start("IsPlaySound=0\nUSESKIN=3\n");
		Assert.True(Shown("StartUI") && Shown("Fade"));
		Assert.Equal(ScoreManager.Instance.GetHighestScore().ToString(), Text("BestScore"));
		Assert.Equal(Undos.ToString(), Text("UndoCount"));
		Assert.Equal("sound off", Sprite("Sound"));
		Assert.Equal("Skin/3", Texture);
		Do("wait 0.4");
		Assert.NotNull(game["Splash"]);
		Do("wait 0.2");
		Assert.Contains("Android activity: HideSplash()", Said());
		Assert.Null(game["Splash"]);
	}

	[Fact]
	public void TheFirstStartOfADayGivesThreeUndos()
	{
		int undos = Undos;
		Start("DATETIMEDATA=20000101\nCONTINUELOGINDAYS=2\nISSHOWADBUTTON=0\n");
		Assert.Equal(undos + 3, Undos);
		Assert.Equal(3, Saved("CONTINUELOGINDAYS"));
		Assert.True(Shown("ADButtonPanel"));
		game = new Game();
		Assert.Equal(undos + 3, Undos);
		Assert.Equal(3, Saved("CONTINUELOGINDAYS"));
	}

	[Fact]
	public void ADropCutsTheOverhangAndScores()
	{
		StartRound();
		Assert.Contains("Android activity: showBannerStatic()", Said());
		Color colour = Moving.GetComponent<Renderer>().material.color;
		Color background = game["Main Camera"].GetComponent<Camera>().backgroundColor;
		DropAt(0.5f);
		Assert.Equal(2.5f, Top.lossyScale.x, 3);
		Assert.Equal(0.25f, Top.position.x, 3);
		Assert.Equal(1, Score);
		Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text == "+1");
		Assert.Equal(new Vector3(0.25f, 1, -3.8f).ToString(), Moving.position.ToString());
		Assert.NotEqual(colour, Moving.GetComponent<Renderer>().material.color);
		Assert.NotEqual(background, game["Main Camera"].GetComponent<Camera>().backgroundColor);
		Assert.Equal(1, game["Waste"].transform.childCount);
		Do("wait 2.1");
		Assert.Equal(0, game["Waste"].transform.childCount);
	}

	[Fact]
	public void PerfectDropsSnapAndScoreTheRun()
	{
		StartRound();
		DropAt(0.1f);
		Assert.Equal(0f, Top.position.x, 3);
		Assert.Equal(3f, Top.lossyScale.x, 3);
		Assert.True(game["PerfectSprite"].GetComponent<SpriteRenderer>().color.a > 0.9f);
		Assert.Contains("sound: Main Camera 1", Said());
		DropAt(-0.1f);
		Assert.Equal(3, Score);
		Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text == "+2");
		Assert.Contains("sound: Main Camera 2", Said());
	}

	[Fact]
	public void AMissEndsTheRoundAndSavesTheBest()
	{
		StartRound();
		int games = ScoreManager.Instance.GetGameNumber();
		ScoreManager.Instance.stepNumber = 20;
		ScoreManager.Instance.score = ScoreManager.Instance.GetHighestScore() + 1;
		Do("tap");
		Assert.Equal(State.GAMEOVER, State);
		Assert.True(game["Player"].GetComponent<Rigidbody>().useGravity);
		Do("wait 3");
		Assert.True(game["Main Camera"].GetComponent<Camera>().orthographicSize > 10);
		Assert.Contains("Android activity: showInsertStatic()", Said());
		Assert.True(Shown("GameOverUI"));
		Assert.Equal(Score.ToString(), Text("FinalScore"));
		Assert.Equal(Score.ToString(), Text("FinalBest"));
		Assert.Equal(Score, Saved("HIGHESTSCORE"));
		Assert.Equal(games + 1, Saved("GAMENUMBER"));
	}

	[Fact]
	public void RetryStartsAnotherRoundAndBackGoesToTheMenu()
	{
		StartRound();
		DropAt(0);
		Do("tap", "wait 3", "tap Retry", "wait 0.3");
		Assert.Equal(State.GAME, State);
		Assert.True(Shown("Player"));
		Assert.Equal(0, Blocks + Score);
		Do("tap", "wait 3");
		Said();
		Do("tap Back");
		Assert.Contains("Android activity: closeBannerStatic()", Said());
		Assert.Equal(State.MENU, State);
		Assert.True(Shown("StartUI"));
	}

	[Fact]
	public void UndoTakesBackTheLastBlockOrOffersAnAd()
	{
		StartRound();
		DropAt(0);
		DropAt(0.5f);
		int undos = Undos;
		Do("tap Undo");
		Assert.Equal(1, Blocks);
		Assert.Equal(1, Score);
		Assert.Equal(undos - 1, Undos);
		Assert.Equal(1f, Moving.position.y, 3);
		Do("key D", "tap Undo");
		Assert.True(Shown("ADUndoPanel"));
		Assert.Equal(State.PAUSE, State);
		Do("tap ADUndoClose");
		Assert.Equal(State.GAME, State);
		Do("tap Undo", "tap Watch");
		Assert.Contains("Android activity: showVideoStatic()", Said());
		Assert.Equal(0, Blocks + Score);
		Assert.False(Shown("Undo"));
	}

	[Fact]
	public void EscapeLeavesTheRoundAndOnTheMenuGoesToAndroid()
	{
		StartRound();
		Do("key Escape");
		Assert.Contains("Android activity: closeBannerStatic()", Said());
		Assert.Equal(State.MENU, State);
		Do("key Escape");
		Assert.Contains("Android activity: onPressBack()", Said());
	}

	[Fact]
	public void SoundButtonSwitchesAndTheChoiceIsKept()
	{
		Start();
		Do("tap Sound");
		Assert.Equal(0, Saved("IsPlaySound"));
		Said();
		game = new Game();
		Assert.Equal("sound off", Sprite("Sound"));
		Do("tap Play", "wait 0.3");
		DropAt(0.5f);
		Assert.DoesNotContain("sound:", Said());
		Do("key Escape", "tap Sound", "tap Play", "wait 0.3");
		Assert.Equal("sound on", Sprite("Sound"));
		DropAt(0.5f);
		Assert.Contains("sound: Main Camera 0", Said());
	}

	[Fact]
	public void TheAdButtonGivesTwoUndosOnceADay()
	{
		Start();
		Do("tap ADButton", "wait 3");
		Assert.True(Shown("ADButtonTwo"));
		Do("tap", "wait 3");
		Assert.True(Shown("ADButton") && !Shown("ADButtonTwo"));
		int undos = Undos;
		Do("tap ADButton", "wait 3", "tap ADButtonTwo");
		Assert.Equal(undos + 2, Undos);
		Assert.Contains("Android activity: showVideoStatic()", Said());
		Assert.False(Shown("ADButtonPanel"));
		game = new Game();
		Assert.False(Shown("ADButtonPanel"));
	}

	[Fact]
	public void TheUndoPanelShowsTheCount()
	{
		Start();
		Do("tap Undos");
		Assert.True(Shown("UndoPanel"));
		Assert.Equal(Undos.ToString(), Text("UndoPanelCount"));
		Do("tap UndoPanelClose");
		Assert.False(Shown("UndoPanel"));
	}

	[Fact]
	public void OnlyUnlockedSkinsCanBeUsed()
	{
		Start("CONTINUELOGINDAYS=2\n");
		Do("tap Skins");
		int unlocked = int.Parse(Text("UnlockedCount"));
		Do("tap Skin6");
		Assert.False(game["Use"].GetComponent<Button>().interactable);
		Assert.Equal("unlock at 5 login days", Sprite("Condition"));
		Do("tap OK", "tap Skin5", "tap Use");
		Assert.Equal(5, Saved("USESKIN"));
		Assert.True(game["Skin5"].GetComponent<Toggle>().isOn);
		Assert.Equal("Skin/5", Texture);
		Do("tap Skin2", "tap Use", "wait 0.02");
		Assert.Contains("Android activity: showNativeHallStatic()", Said());
		Assert.Equal((unlocked + 1).ToString(), Text("UnlockedCount"));
		Assert.Equal("Skin/2", Texture);
	}

	[Fact]
	public void TheAndroidMessageSwitchesTheAdButtonAndTheRules()
	{
		Start();
		Do("send SDK_Manager IsShowADButton 0");
		Assert.False(Shown("ADButtonPanel"));
		Do("send SDK_Manager IsShowADButton 1");
		Assert.True(Shown("ADButtonPanel"));
		Do("send SDK_Manager IsShowADButton 2", "tap Skins", "tap Skin2");
		Assert.False(Shown("ADButtonPanel"));
		Assert.Equal("unlock at 15 games", Sprite("Condition"));
		game = new Game();
		Assert.False(Shown("ADButtonPanel"));
	}

	[Fact]
	public void AdAndSignInRequestsReachTheAndroidActivity()
	{
		Start();
		Said();
		foreach (string request in new[] { "ShowBanner", "ShowInsert", "ShowNative", "ShowNativeHall", "ShowVideoStatic", "CloseBanner", "OnPressBack", "GetModuleFlag", "Login" })
			Do("send SDK_Manager " + request);
		string[] calls = { "showBannerStatic", "showInsertStatic", "showNativeStatic", "showNativeHallStatic", "showVideoStatic", "closeBannerStatic", "onPressBack", "getModuleFlag", "login" };
		Assert.Equal(calls.Select(c => $"Android activity: {c}()"), Said().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Android")));
	}

	[Fact]
	public void TestKeysAddAndClearUndos()
	{
		StartRound();
		int undos = Undos;
		Do("key A");
		Assert.Equal(undos + 1, Undos);
		Do("key D");
		Assert.Equal(0, Saved("RETURNSTEP"));
	}
}
