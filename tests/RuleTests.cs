using UnityEngine;
using Xunit;
using State = GameStatusManager.GameState;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void WithinPointFifteenIsPerfectFartherIsCutPastTheBlockIsAMiss()
	{
		StartRound();
		DropAt(0.1f);
		Assert.Equal(3f, Top.lossyScale.x, 3);
		DropAt(-0.2f);
		// An offset of -0.2 trims the 3-wide block to 2.8 and moves its centre by half the cut, to
		// -0.1.
		Assert.Equal(2.8f, Top.lossyScale.z, 3);
		Assert.Equal(-0.1f, Top.position.z, 3);
		DropAt(-3.2f);
		Assert.Equal(State.GAMEOVER, State);
		Assert.Equal(2, Blocks);
	}

	[Fact]
	public void FromTheSeventhPerfectTheBlockGrowsAndTheCameraFollowsAboveOneSevenFive()
	{
		StartRound();
		DropAt(0.5f);
		DropAt(0.5f);
		Assert.Equal(5f, game["Main Camera"].transform.position.y, 3);
		for (int perfect = 1; perfect <= 6; perfect++) DropAt(0);
		Assert.Equal(new Vector3(2.5f, 0.5f, 2.5f).ToString(), Top.lossyScale.ToString());
		DropAt(0);
		// The seventh perfect in a row widens x by 0.2, from 2.5 to 2.7, while z stays.
		Assert.Equal(2.7f, Top.lossyScale.x, 3);
		Assert.Equal(2.5f, Top.lossyScale.z, 3);
		Assert.True(game["Main Camera"].transform.position.y > 6);
	}

	[Fact]
	public void SpeedGrowsEveryThirtyDrops()
	{
		StartRound();
		ScoreManager.Instance.stepNumber = 28;
		Player player = game["Player"].GetComponent<Player>();
		DropAt(0);
		Assert.Equal(5f, player.speed);
		DropAt(0);
		// From step 28, the second drop reaches 30, where speed rises from 5 to 5.5.
		Assert.Equal(5.5f, player.speed);
	}

	[Fact]
	public void TheBestScoreOnlyGrows()
	{
		Start();
		ScoreManager scores = ScoreManager.Instance;
		int best = scores.GetHighestScore();
		scores.score = best + 5;
		scores.SetHighestScore();
		// A lower score leaves both the live and saved best untouched.
		scores.score = 1;
		scores.SetHighestScore();
		Assert.Equal(best + 5, scores.GetHighestScore());
		Assert.Equal(best + 5, Saved("HIGHESTSCORE"));
	}

	[Fact]
	public void EachSkinUnlocksAtItsCondition()
	{
		Start();
		ScoreManager scores = ScoreManager.Instance;
		Assert.True(SkinManager.JudgeIsUnlock(0));
		foreach ((int best, int skin) in new[] { (100, 1), (150, 7), (200, 8) })
		{
			Assert.False(SkinManager.JudgeIsUnlock(skin));
			scores.score = best;
			scores.SetHighestScore();
			Assert.True(SkinManager.JudgeIsUnlock(skin));
		}
		Assert.False(SkinManager.JudgeIsUnlock(2));
		Do("send SDK_Manager IsShowADButton 2");
		foreach ((int games, int skin) in new[] { (15, 2), (20, 3), (50, 4) })
		{
			Assert.False(SkinManager.JudgeIsUnlock(skin));
			while (scores.GetGameNumber() < games) scores.IncreaseGameNumber();
			Assert.True(SkinManager.JudgeIsUnlock(skin));
		}
	}

	[Fact]
	public void TwoUndosARound()
	{
		StartRound();
		for (int drop = 0; drop < 3; drop++) DropAt(0);
		// Three drops less two undos leave 1 block and score 1; the button then hides.
		Do("tap Undo", "tap Undo");
		Assert.Equal(1, Blocks);
		Assert.Equal(1, Score);
		Assert.False(Shown("Undo"));
		// A new round restores both undos.
		Do("key Escape", "tap Play", "wait 0.1");
		Assert.True(Shown("Undo"));
	}
}
