/*
 * Plays ordinary runs through Game and checks their timeline: start delay, spawn counts, speed,
 * jumps, followers, hits, pause, distance and the result with its saved high score and coins. For
 * tests where a touch must count as a hit, the Generator is limited to the plain enemy. Each test
 * scripts objects by name, so one renames a second enemy to tell it apart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// Counts direct children of a holder such as Items or Enemies, read as spawned objects still
	/// on the field.
	/// </summary>
	static int Children(Game game, string name) => game.Object(name).transform.childCount;

	/// <summary>Only the plain enemy spawns, so a touch is a hit.</summary>
	static void PlainEnemies(Game game) =>
		game.Get<Generator>("Generator").EnemyObjs = new[] { game.Object("EnemyTemplate") };

	[Fact]
	public void ARunStartsThenSpawnsAndSpeedsUpToItsLimit()
	{
		using Game game = new Game();

		string start = game.Start();
		Assert.Contains("[analytics] level Play", start);
		Assert.Contains("[music] Play plays", start);
		Assert.Equal("0", game.Shown("StarLabel"));
		Assert.Equal("0", game.Shown("DistanceLabel"));

		// The start sprite stays up until between 1.9 and 2.1 s, and nothing spawns before it
		// goes.
		game.Run("wait 1.9");
		Assert.True(game.Object("StartSprite").activeSelf);
		Assert.Equal(0, Children(game, "Items") + Children(game, "Enemies"));
		game.Run("wait 0.2");
		Assert.False(game.Object("StartSprite").activeSelf);

		// At 11.1 s speed has risen to 360; by 61.1 s it sits at the 600 limit.
		game.Run("wait 9");
		Assert.Equal(4, Game.Spawned("StarTemplate"));
		Assert.Equal(1, Game.Spawned("FishTemplate"));
		Assert.Equal(1, Game.Spawned("CatTemplate"));
		Assert.Equal(2, Children(game, "Enemies"));
		Assert.Equal(360f, PlayController.moveSpeed, 0.01f);

		game.Run("wait 50");
		Assert.Equal(600f, PlayController.moveSpeed, 0.01f);
	}

	[Fact]
	public void JumpsAreCountedUpToTheLevelAndFollowersCopyThem()
	{
		using Game game = new Game(("confirmcharacter2", 1), ("levelchara2", 2));
		game.Start(2);
		Assert.Null(game.Shown("JumpEffect1") ?? game.Shown("JumpEffect2"));

		// One tap shows the first jump effect; Henchman1 copies it as henchman1_1, then
		// henchman1_2 after 0.15 s.
		string jumps = game.Run("tap");
		Assert.Equal("effect_jump1", game.Shown("JumpEffect1"));
		Assert.Equal("henchman1_1", game.Shown("Henchman1"));
		game.Run("wait 0.15");
		Assert.Equal("henchman1_2", game.Shown("Henchman1"));
		// At level 2, three taps give only two se_jump sounds.
		jumps += game.Run("tap", "tap");
		Assert.Equal(2, jumps.Split("[sound] se_jump").Length - 1);
		Assert.Contains("JUMP 2", jumps);

		// Touching ground resets the count, so the next tap is jump 1 again.
		game.Run("touch Player BottomStage");
		Assert.Contains("JUMP 1", game.Run("tap"));
	}

	[Fact]
	public void AMovingFollowerJoinsOnTouchAndGoesBackToWaitAtTheEndLine()
	{
		using Game game = new Game();
		game.Start();
		game.Run("wait 2.1");
		Henchman third = game.Get<Henchman>("Henchman3"), fourth = game.Get<Henchman>("Henchman4");
		Assert.Equal(Henchman.HENCHMAN_STATUS.MOVING, third.status);

		// Touching a moving follower makes it follow at its RunningPositionX.
		Assert.Contains("[sound] se_pickup", game.Run("touch Player Henchman3"));
		Assert.Equal(Henchman.HENCHMAN_STATUS.FOLLOWING, third.status);
		Assert.Equal(third.RunningPositionX, third.transform.localPosition.x);

		PlainEnemies(game);
		// The first hit costs the only follower and the second ends the run; after a retry
		// Henchman3 is MOVING again.
		game.Run("wait 4", "touch Player Enemy", "touch EndLine Enemy", "wait 4", "touch Player Enemy", "wait 0.6");
		game.Run("click RetryButton", "wait 2.1");
		Assert.Equal(Henchman.HENCHMAN_STATUS.MOVING, third.status);

		Vector3 waiting = new Vector3(1500, -100, 0);
		Assert.NotEqual(waiting, fourth.transform.localPosition);
		// EndLine sends an uncaught follower back to DEFAULT at its waiting spot.
		game.Run("touch EndLine Henchman4");
		Assert.Equal(Henchman.HENCHMAN_STATUS.DEFAULT, fourth.status);
		Assert.Equal(waiting, fourth.transform.localPosition);
	}

	[Fact]
	public void AHitCostsTheLastFollowerAndMakesThePlayerBlinkInvincible()
	{
		using Game game = new Game(("confirmcharacter2", 1), ("levelchara2", 3));
		game.Start(2);
		PlainEnemies(game);
		game.Run("wait 6.1");
		// Spawns a second enemy by hand and renames it, so the second touch can name it apart from
		// the first.
		game.Object("Generator").SendMessage("EnemyGenerate");
		game.Object("Enemies").transform.GetChild(1).gameObject.name = "SecondEnemy";

		// The hit costs the last follower, Henchman2, and makes the player invincible.
		game.Run("touch Player Enemy");
		Assert.Equal(Henchman.HENCHMAN_STATUS.FOLLOWING, game.Get<Henchman>("Henchman1").status);
		Assert.Equal(Henchman.HENCHMAN_STATUS.DEAD, game.Get<Henchman>("Henchman2").status);
		Assert.True(game.Get<Player>("Player").invincibleFlg);

		// While invincible a second hit costs nothing; 1.1 s later invincibility is over and the
		// sprite is shown.
		game.Run("touch Player SecondEnemy");
		Assert.Equal(Henchman.HENCHMAN_STATUS.FOLLOWING, game.Get<Henchman>("Henchman1").status);
		game.Run("wait 1.1");
		Assert.False(game.Get<Player>("Player").invincibleFlg);
		Assert.True(game.Get<UISprite>("Player").enabled);
		Assert.False(game.Object("Henchman2").activeSelf);
	}

	[Fact]
	public void AHitWithoutFollowersEndsTheRunInTheResult()
	{
		using Game game = new Game();
		game.Start();
		PlainEnemies(game);
		// With no followers one hit ends the run at once; the result opens after less than 0.6 s
		// more.
		game.Run("wait 6.1", "touch Player Enemy");
		Assert.True(GameMaster.IsGameOver());
		Assert.False(game.Object("Result").activeSelf);

		Assert.Contains("[analytics] level Result", game.Run("wait 0.6"));
		Assert.True(game.Object("Result").activeSelf);
	}

	[Fact]
	public void TheStreetRaisesTheDistanceOnePointPerStep()
	{
		using Game game = new Game();
		game.Start();
		game.Run("wait 3");

		float travelled = -game.Object("BackLayerStreet").transform.localPosition.x;
		// The label is the street's leftward shift in whole hundreds, lagging by at most one: 850
		// units read 7 or 8.
		Assert.InRange(int.Parse(game.Shown("DistanceLabel")), (int)(travelled / 100) - 1, (int)(travelled / 100));
		Assert.True(travelled > 800);
	}

	[Fact]
	public void PauseStopsEverythingUntilResume()
	{
		using Game game = new Game();
		game.Start();
		game.Run("wait 2.5", "click PauseButton");
		Assert.True(game.Object("PausePanel").activeSelf);
		Vector3 street = game.Object("BackLayerStreet").transform.localPosition;

		// Paused at 2.5 s, ten seconds move and spawn nothing; 2 s after resuming the street moves
		// and the first item appears.
		game.Run("wait 10");
		Assert.Equal(street, game.Object("BackLayerStreet").transform.localPosition);
		Assert.Equal(0, Children(game, "Items") + Children(game, "Enemies"));

		game.Run("click ResumeButton", "wait 2");
		Assert.False(game.Object("PausePanel").activeSelf);
		Assert.NotEqual(street, game.Object("BackLayerStreet").transform.localPosition);
		Assert.Equal(1, Children(game, "Items"));
	}

	[Fact]
	public void TheResultShowsTheScoresBanksTheStarsAndKeepsANewRecord()
	{
		using Game game = new Game(("mycoins", 10));
		game.Start();
		PlainEnemies(game);
		// With one star, the total is distance plus 1: a new record over the empty save, and the
		// star is added to the 10 coins.
		game.Run("wait 6.1", "touch Player ItemStar", "touch Player Enemy");
		int distance = int.Parse(game.Shown("DistanceLabel"));
		string result = game.Run("wait 0.6");

		Assert.Equal(distance.ToString(), game.Shown("ResultDistanceLabel"));
		Assert.Equal("1", game.Shown("ResultStarLabel"));
		Assert.Equal((distance + 1).ToString(), game.Shown("ResultTotalLabel"));
		Assert.Equal("new_record", game.Shown("NewRecord"));
		Assert.Equal(distance + 1, DataManager.GetInstance().GetHiscore());
		Assert.Equal(11, DataManager.GetInstance().getMyCoins());
		// The Java call printed carries the total as the score.
		Assert.Matches($@"\.sendScore\(com\.unity3d\.player\.UnityPlayer\.currentActivity, [\w.]+, {distance + 1}\)", result);
		Assert.Contains("[on-demand ad] shown", result);

		Assert.Contains("[analytics] level Play", game.Run("click RetryButton"));
		Assert.Equal("0", game.Shown("StarLabel"));
		Assert.Equal("0", game.Shown("DistanceLabel"));
		// The second run has no star, so its total stays below the first; the high score and 11
		// coins hold.
		game.Run("wait 6.1", "touch Player Enemy", "wait 0.6", "click TopButton");
		Assert.Equal((distance + 1).ToString(), game.Shown("HiScoreLabel"));
		Assert.Equal("11", game.Shown("CoinsLabel"));
	}

	[Fact]
	public void AnEqualTotalIsNoNewRecord()
	{
		using Game game = new Game();
		game.Start();
		PlainEnemies(game);
		game.Run("wait 6.1", "touch Player Enemy");
		int total = int.Parse(game.Shown("DistanceLabel"));
		// Sets the stored high score to this total before the result opens, so an equal total must
		// not show NewRecord.
		DataManager.GetInstance().SetHiscore(total);

		game.Run("wait 0.6");
		Assert.Null(game.Shown("NewRecord"));
		Assert.Equal(total, DataManager.GetInstance().GetHiscore());
	}

	[Fact]
	public void SceneryIsRemovedAtTheEndLineAndTheStreetMovesBehindItsPartner()
	{
		using Game game = new Game();
		game.Start();
		game.Run("wait 6.1");
		Assert.Equal(1, Children(game, "Enemies"));

		game.Run("touch EndLine Enemy");
		Assert.Equal(0, Children(game, "Enemies"));

		// When Street1 leaves EndLine it is placed 1761 right of Street2, behind its partner.
		game.Run("leave Street1 EndLine");
		Assert.Equal(game.Object("Street2").transform.localPosition.x + 1761, game.Object("Street1").transform.localPosition.x);
	}
}
