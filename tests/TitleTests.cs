/*
 * Checks that starting with a saved hi-score of 120 and 45 coins shows both numbers and triggers
 * the review, ad icon and analytics calls.
 */
using Xunit;

public class TitleTests
{
	[Fact]
	public void TheTitleShowsTheSavedHiScoreAndCoins()
	{
		using Game game = new Game(("hiscore", 120), ("mycoins", 45));

		Assert.Contains("[review] asks the player for a review", game.Output);
		Assert.Contains("[ad icon] shown", game.Output);
		Assert.Contains("[analytics] level Title", game.Output);
		Assert.Equal("120", game.Shown("HiScoreLabel"));
		Assert.Equal("45", game.Shown("CoinsLabel"));
	}
}
