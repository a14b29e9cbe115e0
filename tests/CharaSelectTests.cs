/*
 * Drives the character select screen through Game: locked, owned and secret sprites, buying and
 * leveling characters with coins, and starting a run with a chosen character. Each test seeds the
 * saved coins and owned characters through the Game constructor, so it begins from a known wallet.
 */
using UnityEngine;
using Xunit;

public class CharaSelectTests
{
	/// <summary>
	/// Owned(2, 7, 0) gives mycoins=0 plus confirmcharacter2 through confirmcharacter7, both ends
	/// included, each set to 1.
	/// </summary>
	static (string, int)[] Owned(int from, int to, int coins)
	{
		var saved = new System.Collections.Generic.List<(string, int)> { ("mycoins", coins) };
		for (int n = from; n <= to; n++) saved.Add(("confirmcharacter" + n, 1));
		return saved.ToArray();
	}

	[Fact]
	public void TheSelectPanelShowsOwnedAndLockedCharactersAndKeepsTheSecretOneLocked()
	{
		using Game game = new Game();

		game.Run("click StartButton");
		// With no saved values, character 2 shows its _cannat sprite, 8 its secret one, and the
		// first level star is lit.
		string screen = game.Run("show");
		Assert.Contains("Sprite: charaselect1", screen);
		Assert.Contains("Sprite: charaselect2_cannat", screen);
		Assert.Contains("Sprite: charaselect8_secret", screen);
		Assert.Contains("Star1: star_icon\n", screen);
		// The secret character takes no click while locked.
		Assert.Contains("chara8 can't be clicked now", game.Run("click chara8"));

		game.Run("click chara2");
		Assert.True(game.Object("Release").activeSelf);
		game.Run("click ReleaseNoButton", "click SelectBackButton");
		Assert.False(game.Object("SelectPanel").activeSelf);
	}

	[Fact]
	public void TheSecretCharacterOpensOnceAllOthersAreOwned()
	{
		using Game game = new Game(Owned(2, 7, 0));

		game.Run("click StartButton");
		// With 2 through 7 owned, chara8 shows its plain sprite and opens the buy confirmation.
		Assert.Contains("Sprite: charaselect8\n", game.Run("show"));
		game.Run("click chara8");
		Assert.True(game.Object("Confirm").activeSelf);
		Assert.Equal("charaselect8", game.Get<UISprite>("ConfirmChara").spriteName);
	}

	[Fact]
	public void UnlockingSpendsThePriceOrShowsTheFailureDialog()
	{
		using Game game = new Game(("mycoins", 250));

		// 250 coins drop to 50, so chara3 costs 200; chara4 then fails at 50 and spends nothing.
		game.Run("click StartButton", "click chara3", "click ReleaseYesButton");
		Assert.Contains("[particles] ParticleSystem emits 25", game.Output);
		// ConfirmGetChara answers true while a character is locked and false once bought.
		Assert.False(DataManager.GetInstance().ConfirmGetChara("3"));
		Assert.Equal("50", game.Shown("CoinsLabel"));
		Assert.Contains("Sprite: charaselect3\n", game.Run("show"));

		game.Run("click chara4", "click ReleaseYesButton");
		Assert.True(game.Object("Failed").activeSelf);
		Assert.True(DataManager.GetInstance().ConfirmGetChara("4"));
		Assert.Equal("50", game.Shown("CoinsLabel"));
	}

	[Fact]
	public void LevelingUpCostsTheLevelsPriceUpToLevelThree()
	{
		using Game game = new Game(Owned(2, 2, 450));

		// Traced prices: level 2 costs 100 and level 3 costs 300, so 450 coins leave 50; at level
		// 3 LvUpButton takes no click.
		game.Run("click StartButton", "click chara2", "click LvUpButton");
		Assert.Equal("100", game.Shown("LvUpCoinLabel"));
		game.Run("click LvUpYesButton", "click chara2", "click LvUpButton");
		Assert.Equal("300", game.Shown("LvUpCoinLabel"));
		game.Run("click LvUpYesButton");
		Assert.Equal(3, DataManager.GetInstance().getCharaLevel("2"));
		Assert.Equal("50", game.Shown("CoinsLabel"));
		Assert.Equal("star_icon", game.Object("chara2").transform.FindChild("Lv/Star3").GetComponent<UISprite>().spriteName);

		Assert.Contains("LvUpButton can't be clicked now", game.Run("click chara2", "click LvUpButton"));
	}

	[Fact]
	public void TooFewCoinsForALevelUpShowTheFailureDialog()
	{
		using Game game = new Game(Owned(2, 2, 99));

		// 99 coins are one short of the 100 that level 2 costs.
		game.Run("click StartButton", "click chara2", "click LvUpButton", "click LvUpYesButton");
		Assert.True(game.Object("Failed").activeSelf);
		Assert.Equal(1, DataManager.GetInstance().getCharaLevel("2"));
	}

	[Fact]
	public void ARunStartsWithTheChosenCharacterAndItsLevel()
	{
		using Game game = new Game(("confirmcharacter2", 1), ("levelchara2", 3));

		game.Start(2);
		Assert.Equal("chara2", game.Shown("Player"));
		Assert.Equal(Henchman.HENCHMAN_STATUS.FOLLOWING, game.Get<Henchman>("Henchman1").status);
		Assert.Equal(Henchman.HENCHMAN_STATUS.FOLLOWING, game.Get<Henchman>("Henchman2").status);
		// Level 3 brings Henchman1 and Henchman2; Henchman2 starts at its running position, while
		// Henchman3 does not.
		Assert.Equal(game.Get<Henchman>("Henchman2").RunningPositionX, game.Object("Henchman2").transform.localPosition.x);
		Assert.False(game.Object("Henchman3").transform.localPosition.x == game.Get<Henchman>("Henchman3").RunningPositionX);

		// Four taps yield three jumps: the level caps them.
		string jumps = game.Run("wait 2.1", "tap", "tap", "tap", "tap");
		Assert.Contains("JUMP 3", jumps);
		Assert.Equal(3, jumps.Split("[sound] se_jump").Length - 1);
	}
}
