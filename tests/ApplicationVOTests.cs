/*
 * Checks ApplicationVO's server selection, clock offset and teardown. These values are static and
 * shared with every other test, so each test resets what it sets; the first does so in finally, so
 * a failed assertion still restores the server.
 */
using System;
using PrivetorUtilities;
using Xunit;

public class ApplicationVOTests
{
	[Fact]
	public void GameIdAndProductServerFollowTheSelectedServerExactly()
	{
		string selected = ApplicationVO.serverSelected;
		try
		{
			var ids = new System.Collections.Generic.List<string>();
			foreach (string server in new[] { "Prod", "Delta", "Stage", "prod" })
			{
				ApplicationVO.serverSelected = server;
				ids.Add(ApplicationVO.GetGameID() + (ApplicationVO.IsProductServer() ? "+" : ""));
			}
			// Lowercase "prod" gives Stage's id and no product flag, so only the exact spelling
			// "Prod" selects the product server.
			Assert.Equal(new[] { "137+", "1309", "1057", "1057" }, ids);
		}
		finally
		{
			ApplicationVO.serverSelected = selected;
		}
	}

	[Fact]
	public void TimestampAddsTheServerDeltaToTheClock()
	{
		ApplicationVO.deltaTime = 30;
		int expected = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 30;
		Assert.InRange(ApplicationVO.currentTimestamp(), expected - 1, expected + 1);
		ApplicationVO.deltaTime = 0;
	}

	[Fact]
	public void OnDestroyClearsOnlyUidAndWorld()
	{
		ApplicationVO.uid = "u1";
		ApplicationVO.world = "w1";
		ApplicationVO.sessionId = "s1";

		ApplicationVO.OnDestroy();

		Assert.Null(ApplicationVO.uid);
		Assert.Null(ApplicationVO.world);
		Assert.Equal("s1", ApplicationVO.sessionId);
		ApplicationVO.sessionId = null;
	}
}
