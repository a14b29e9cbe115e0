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

	[Fact]
	public void ALevelUpSpendsTheCoinsAndRaisesTheLevel()
	{
		using Game game = new Game(("mycoins", 150));
		DataManager data = DataManager.GetInstance();

		Assert.True(data.enoughLevelUPCoins(100, "3"));
		Assert.Equal(50, data.getMyCoins());
		Assert.Equal(2, data.getCharaLevel("3"));

		Assert.False(data.enoughLevelUPCoins(100, "3"));
		Assert.Equal(50, data.getMyCoins());
		Assert.Equal(2, data.getCharaLevel("3"));
	}
}
