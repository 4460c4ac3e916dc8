/*
 * Boots a fresh install and checks the first screen, then checks that an offline restart uses data
 * cached by the first online start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartsWithTheTutorialAndShowsTheMainScreen()
    {
        // Started without tutorialDone, so the tutorial instructions show.
        Game game = Start();
        game.Wait(1f);
        Assert.Equal("$0", game.Text("Cash"));
        Assert.Equal("Tap the sea to catch a fish!", game.Text("TutorialInstructions"));
        Assert.Contains("UpgradeName: Fishing Rod", game.Texts());
        // Loading ended with the boot postcard; the home screen's ambient ad plays; Facebook is started.
        Assert.Equal("Postcard 0", game.Text("PostcardText0"));
        Assert.NotNull(game.Find("CrossPromotionAd"));
        Assert.True(game.Press("PostcardClose0"));
        Assert.True(game.Press("Settings"));
        Assert.True(game.Press("Feedback"));
        Assert.Equal("leave_feedback", Facebook.Unity.FB.LoggedEvents.Last().logEvent);
        // The music loops.
        Assert.Contains(Core.Audio.AudioManager.Instance.GetComponentsInChildren<AudioSource>(), source => source.isPlaying && source.loop);
    }

    [Fact]
    public void StartsOfflineFromWhatTheFirstStartCached()
    {
        Start(tutorialDone: true);
        // Only the restart runs offline; the first start has already reached the server, and
        // finally restores reachability for later tests.
        Host.InternetReachability = NetworkReachability.NotReachable;
        try
        {
            Game game = Restart();
            Assert.Equal("$0", game.Text("Cash"));
            game.Press("UpgradesTabButton");
            // The upgrade list comes from what the first start cached.
            Assert.Contains("UpgradeName: Fishing Rod", game.Texts());
        }
        finally
        {
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
