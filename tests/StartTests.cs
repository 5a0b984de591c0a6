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
		Assert.Equal(0, Settings.current().id);
		Play.noErrors();
	}

	[Fact]
	public void laterRunOpensTheLastTeamOpened()
	{
		Play.start();
		Play.run("click Canvas/main_menu/team", "click Canvas/battleorder_list/tab_2");
		Play.start(Play.prefs);
		Assert.Equal(4, Settings.playerCount());
		Assert.Contains("Canvas/battleorder_list/team_num  \"III\"", Play.run("click Canvas/main_menu/team", "show"));
		// With the last team opened gone there is none to open: the run starts as a first one.
		Settings.Delete(Settings.current());
		Play.start(Play.prefs);
		Assert.Equal(4, Settings.playerCount());
		Play.noErrors();
	}
}
