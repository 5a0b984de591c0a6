using Xunit;

public class StartTests
{
	[Fact]
	public void firstRunMakesFourTeamsAndShowsTheMenu()
	{
		Play.start();
		string screen = Play.until("Trial");
		Assert.Contains("Arena", screen);
		Assert.Equal(4, Settings.playerCount());
		Play.noErrors();
	}
}
