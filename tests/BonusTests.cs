/*
 * Drives the bonus features through Game: stars, the fish slots and the giant run they unlock, the
 * cat that throws the player into a bonus stage, and two enemy kinds. Each test forces spawns by
 * sending the Generator its spawn messages and scripts touches as "touch A B" lines. This fixes
 * the order of events, and the checks read shown sprites, spawn counts and moveSpeed after set
 * waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests
{
	/// <summary>
	/// Sends the message straight to the Generator object, once per time, instead of waiting for it
	/// to spawn on its own.
	/// </summary>
	static void Spawn(Game game, string message, int times = 1)
	{
		for (int i = 0; i < times; i++) game.Object("Generator").SendMessage(message);
	}

	/// <summary>Lands each fish on the ground and picks it up.</summary>
	static void CatchFish(Game game, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Spawn(game, "ItemFishGenerate");
			// The fish lands on BottomStage before the Player touches it. Game.Object takes an
			// active ItemFish before an inactive one.
			game.Run("touch ItemFish BottomStage", "touch Player ItemFish");
		}
	}

	[Fact]
	public void AStarTurnsToItsEffectAndCounts()
	{
		using Game game = new Game();
		game.Start();
		// By 4.1 s into the run a star is on the field to touch.
		game.Run("wait 4.1");

		Assert.Contains("[sound] se_star", game.Run("touch Player ItemStar"));
		Assert.Equal("effect7", game.Shown("Star"));
		Assert.Equal("1", game.Shown("StarLabel"));
		// The star's effect lasts less than 0.4 s; after that Star shows nothing.
		game.Run("wait 0.4");
		Assert.Null(game.Shown("Star"));
	}

	[Fact]
	public void FishFillTheSlotsAndTheLastOneShowsTheGiantButton()
	{
		using Game game = new Game();
		game.Start();

		CatchFish(game, 2);
		// There are three slots; after two fish the first two read uo_waku_1 and the unfilled
		// third reads uo_waku_2.
		Assert.Equal(new[] { "uo_waku_1", "uo_waku_1", "uo_waku_2" }, game.Get<PlayController>("Play").Fish.Select(f => f.spriteName));
		Assert.False(game.Object("GigantButton").activeSelf);
		CatchFish(game, 2);
		Assert.True(game.Object("GigantButton").activeSelf);
		Assert.All(game.Get<PlayController>("Play").Fish, f => Assert.Equal("uo_waku_1", f.spriteName));
	}

	[Fact]
	public void TheGiantRunSpawnsOnlyEnemiesThrowsThemOffAndCanBeExtended()
	{
		using Game game = new Game();
		game.Start();
		// Waits past the 2 s start before catching three fish, which is enough for GigantButton to
		// take a click.
		game.Run("wait 2.1");
		CatchFish(game, 3);
		game.Run("click GigantButton");
		Assert.True(game.Object("GigantPanel").activeSelf);
		Assert.False(game.Get<UISprite>("Player").enabled);
		Assert.Equal("run_mama", game.Get<UISpriteAnimation>("Mama").namePrefix);
		// moveSpeed is static, shared by the whole run: 900 in the giant run, 300 after it.
		Assert.Equal(900f, PlayController.moveSpeed);

		// Two RendaButton clicks raise StarLabel to 2, although no star, fish or cat template has
		// an active copy.
		game.Run("wait 4", "click RendaButton", "click RendaButton");
		Assert.Equal("2", game.Shown("StarLabel"));
		Assert.Equal(0, Game.Spawned("StarTemplate") + Game.Spawned("FishTemplate") + Game.Spawned("CatTemplate"));
		Assert.Equal(1, Game.Spawned("EnemyTemplate") + Game.Spawned("EnemyFallTemplate") + Game.Spawned("EnemyRunningTemplate"));
		game.Run("touch Player Enemy", "wait 1.1");
		Assert.Equal(0, game.Object("Enemies").transform.childCount);

		// Timed from the click: at 4 + 1.1 + 1.7 = 6.8 s the giant run still holds, by 7.1 s it
		// has ended.
		game.Run("wait 1.7");
		Assert.Equal(900f, PlayController.moveSpeed);
		game.Run("wait 0.3");
		Assert.Equal(300f, PlayController.moveSpeed);
		Assert.False(game.Object("GigantPanel").activeSelf);
		// Ending resets every slot to uo_waku_2 and leaves the player invincible.
		Assert.All(game.Get<PlayController>("Play").Fish, f => Assert.Equal("uo_waku_2", f.spriteName));
		Assert.True(game.Get<Player>("Player").invincibleFlg);
		game.Run("wait 2");
		Assert.Equal(1, Game.Spawned("StarTemplate"));
	}

	[Fact]
	public void ACatTouchedWhileFallingThrowsThePlayerIntoTheBonusStage()
	{
		using Game game = new Game(("confirmcharacter2", 1), ("levelchara2", 2));
		game.Start(2);
		game.Run("wait 2.1");
		CatchFish(game, 3);
		Spawn(game, "ItemCatGenerate");
		game.Run("wait 3.5", "tap", "wait 0.6");

		Assert.Contains("[sound] se_cat", game.Run("touch Player Cat"));
		Assert.Equal("cat_throw", game.Shown("Cat"));
		game.Run("wait 1");
		// One second after the throw the stage has hidden the street, ground, follower and giant
		// button, despite full slots.
		Assert.Null(game.Shown("Street1"));
		Assert.False(game.Object("BottomStage").activeSelf);
		Assert.False(game.Object("Henchman1").activeSelf);
		Assert.False(game.Object("GigantButton").activeSelf);
		Assert.Equal(2, Game.Spawned("RoofTemplate1") + Game.Spawned("RoofTemplate2"));
		Assert.Equal(2, Game.Spawned("StarTemplate"));
		Assert.Equal(300f, PlayController.moveSpeed);

		// Counted from the throw: five roofs by 7.1 s, and the end arrow appears between 7.1 and
		// 9.1 s.
		game.Run("wait 6.1");
		Assert.Equal(5, Game.Spawned("RoofTemplate1") + Game.Spawned("RoofTemplate2"));
		Assert.False(game.Object("BonusEndArrow").activeSelf);
		game.Run("wait 2");
		Assert.True(game.Object("BonusEndArrow").activeSelf);

		game.Run("touch Player BonusStage");
		Assert.Equal("street", game.Shown("Street1"));
		Assert.True(game.Object("BottomStage").activeSelf);
		Assert.Equal(Henchman.HENCHMAN_STATUS.FOLLOWING, game.Get<Henchman>("Henchman1").status);
		Assert.True(game.Object("Henchman1").activeSelf);
		Assert.True(game.Object("GigantButton").activeSelf);
		// Back on the street, speed reads 320 rather than the stage's 300.
		Assert.Equal(320f, PlayController.moveSpeed, 0.01f);
		Assert.False(game.Object("BonusEndArrow").activeSelf);
	}

	[Fact]
	public void ACatTouchedOnTheGroundIsSpent()
	{
		using Game game = new Game();
		game.Start();
		Spawn(game, "ItemCatGenerate");
		// A ground touch sets hitFlg but starts no bonus within 1.5 s, longer than the 1 s the
		// airborne case needed.
		game.Run("touch Player Cat", "wait 1.5");

		Assert.True(game.Get<ItemCat>("Cat").hitFlg);
		Assert.False(PlayController.isBonusMode);
		Assert.True(game.Object("BottomStage").activeSelf);
		// Once spent, the cat starts no bonus even when touched in the air.
		game.Run("tap", "wait 0.6", "touch Player Cat", "wait 1.5");
		Assert.False(PlayController.isBonusMode);
	}

	[Fact]
	public void AFallingEnemySlidesInDropsAndStaysOnTheGround()
	{
		using Game game = new Game();
		game.Start();
		// Only the falling kind can spawn now.
		game.Get<Generator>("Generator").EnemyObjs = new[] { game.Object("EnemyFallTemplate") };
		Spawn(game, "EnemyGenerate");
		Transform enemy = game.Object("EnemyFallTemplate(Clone)").transform;

		game.Run("wait 0.6");
		// At 0.6 s it has slid to x 355 with its rope, without gravity; by 1.1 s gravity is on and
		// the rope is at 600.
		Assert.Equal(355f, enemy.localPosition.x, 0.01f);
		Assert.Equal(355f, enemy.FindChild("Rope").localPosition.x, 0.01f);
		Assert.False(enemy.rigidbody.useGravity);
		game.Run("wait 0.5");
		Assert.True(enemy.rigidbody.useGravity);
		Assert.Equal(600f, enemy.FindChild("Rope").localPosition.x);

		game.Run("touch EnemyFallTemplate(Clone) BottomStage", "wait 1");
		Assert.Equal(-135f, enemy.localPosition.y);
		Assert.True(enemy.collider.isTrigger);
		Assert.Equal("pan2_", game.Shown("EnemyFallTemplate(Clone)"));
		// In the second after landing it moves more than 250 left of 355.
		Assert.True(enemy.localPosition.x < 355f - 250f);
	}

	[Fact]
	public void ARunningEnemyOutrunsTheScenery()
	{
		using Game game = new Game();
		game.Start();
		Generator generator = game.Get<Generator>("Generator");
		foreach (string template in new[] { "EnemyTemplate", "EnemyRunningTemplate" })
		{
			generator.EnemyObjs = new[] { game.Object(template) };
			Spawn(game, "EnemyGenerate");
		}
		game.Run("wait 1");

		// Both start at x 1000 here, so these are the distances covered in one second; the running
		// one covers about 1.65 times as much.
		float plain = 1000 - game.Object("EnemyTemplate(Clone)").transform.localPosition.x;
		float running = 1000 - game.Object("EnemyRunningTemplate(Clone)").transform.localPosition.x;
		Assert.Equal(1.65f, running / plain, 0.05f);
	}
}
