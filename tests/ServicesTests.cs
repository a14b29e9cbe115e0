/*
 * Tests drive a Game harness with simulated clicks and key presses, then check two things: the
 * text each step writes for outside services (ad icon, URL opening, Java calls, offer wall, exit
 * ad) and the visible state of named UI objects. Each test builds its own Game inside a using
 * declaration, so it is disposed when the test ends. Saved values can be passed to the constructor
 * as name and number pairs.
 */
using System.Net;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void HelpTurnsItsTwoPagesAndClosesWithTheAdIconBack()
	{
		using Game game = new Game();
		Transform pages = game.Object("HowToPages").transform;

		game.Run("click HowToButton");
		// Opening help brings the pages forward to z -10. Closing sends them back to 10, which is
		// checked at the end.
		Assert.Equal(-10f, pages.localPosition.z);
		Assert.Equal("howto1", game.Shown("HowToPanel"));
		// Back is hidden on the first page and Next on the second, since there are only two pages.
		Assert.False(game.Object("HowToBackButton").activeSelf);

		game.Run("click HowToNextButton");
		Assert.Equal("howto2", game.Shown("HowToPanel"));
		Assert.False(game.Object("HowToNextButton").activeSelf);
		game.Run("click HowToBackButton");
		Assert.Equal("howto1", game.Shown("HowToPanel"));
		Assert.True(game.Object("HowToNextButton").activeSelf);

		Assert.Contains("[ad icon] shown", game.Run("click HowToCloseButton"));
		Assert.Equal(10f, pages.localPosition.z);
	}

	[Fact]
	public void ShareOpensTheTweetPageWithTheMessageEscaped()
	{
		using Game game = new Game();
		// The URL is whatever follows the "[open URL] " marker, with any surrounding whitespace
		// trimmed.
		string url = game.Run("click TweetButton").Split("[open URL] ")[1].Trim();

		Assert.StartsWith("https://twitter.com/intent/tweet?&text=", url);
		string text = url.Substring("https://twitter.com/intent/tweet?&text=".Length);
		// Escaped text must hold no raw spaces or '#'. Once decoded, it holds the download link
		// followed by a hashtag.
		Assert.DoesNotContain(" ", text);
		Assert.DoesNotContain("#", text);
		Assert.Contains(" http://app.example/download #", WebUtility.UrlDecode(text));
	}

	[Fact]
	public void TheScoreboardAndRecommendedAppsAreAskedToShow()
	{
		using Game game = new Game();

		// The regex accepts any dotted package prefix and any second argument.
		Assert.Matches(@"\[java\] [\w.]+\.ScoreBoardAppPlugin\.showScoreBoard\(com\.unity3d\.player\.UnityPlayer\.currentActivity, [\w.]+\)",
			game.Run("click RankingButton"));
		Assert.Matches(@"\[java\] [\w.]+\.GameFeatAppController\.show\(com\.unity3d\.player\.UnityPlayer\.currentActivity\)",
			game.Run("click RecommendedButton"));
	}

	[Fact]
	public void TheOfferWallOpensAndItsPointsBecomeCoins()
	{
		using Game game = new Game(("mycoins", 5));
		Assert.Contains("[offer wall] initialize", game.Output);

		string wall = game.Run("click OfferWallButton");
		Assert.Contains("[offer wall] install report", wall);
		Assert.Contains("[offer wall] shown for user player", wall);

		// The 30 retrieved points are added to the 5 saved coins, giving 35 both in storage and on
		// the label.
		game.Get<Metaps>("Metaps").MetapsRetrivePoints(30, new MetapsPluginAndroid.Offer());
		Assert.Equal(35, DataManager.GetInstance().getMyCoins());
		Assert.Equal("35", game.Shown("CoinsLabel"));
	}

	[Fact]
	public void TheBackKeyAsksForTheExitAd()
	{
		using Game game = new Game();

		Assert.Contains("[exit ad] shown", game.Run("key Escape"));
	}
}
