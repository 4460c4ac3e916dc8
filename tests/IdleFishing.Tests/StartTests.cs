using System.Linq;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartsWithTheTutorialAndShowsTheMainScreen()
    {
        Game game = Start();
        game.Wait(1f);
        Assert.Equal("$0", game.Text("Cash"));
        Assert.Equal("Tap the sea to catch a fish!", game.Text("TutorialInstructions"));
        Assert.Contains("UpgradeName: Fishing Rod", game.Texts());
    }
}
