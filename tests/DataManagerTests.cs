/*
 * Calls DataManager's unlock purchase directly: 301 of 300 coins fails and spends nothing, while
 * exactly 300 succeeds and empties the wallet.
 */
using Xunit;

public class DataManagerTests
{
	[Fact]
	public void AnUnlockSpendsTheCoinsOnlyWhenTheyAreEnough()
	{
		using Game game = new Game(("mycoins", 300));
		DataManager data = DataManager.GetInstance();

		Assert.False(data.enoughGetCharaCoins(301, "2"));
		Assert.Equal(300, data.getMyCoins());
		Assert.True(data.ConfirmGetChara("2"));

		Assert.True(data.enoughGetCharaCoins(300, "2"));
		Assert.Equal(0, data.getMyCoins());
		Assert.False(data.ConfirmGetChara("2"));
	}
}
