/*
 * Checks the special offer that a cash gain brings up: an unpaid store refuses it, and it
 * reappears only after its cooldowns and at most three times. GainCash reports whether the offer
 * showed by whether SpecialOfferClose could be pressed. Restart, Background and a backdated shown
 * timestamp supply the boots, sessions and days its rules count.
 */
using Core.Utils;
using Evrario.Market;
using Xunit;

/// <summary>
/// The special offer that collected cash brings up at the home screen (special_offers.json: x4,
/// shown at most 3 times, again after a day, 2 sessions and 1 boot).
/// </summary>
public class SpecialOfferTests : GameTest
{
    [Fact]
    public void CollectingTheKittyShowsTheOfferThatTheUnpaidStoreRefuses()
    {
        Game game = Start(true);
        ShopTests.Catch(game);
        game.Press("CollectButton");
        Assert.Equal("Big Catch Sale", game.Text("SpecialOfferTitle"));
        Assert.Equal("Earnings x4", game.Text("SpecialOfferSubtitle"));
        Assert.Equal("Every catch pays four times as much, for good.", game.Text("SpecialOfferBody"));
        Assert.Equal("$3.99", game.Text("SpecialOfferPrice"));

        Assert.True(game.Press("SpecialOfferBuy"));
        Assert.NotNull(game.Find("SpecialOfferTitle"));
        // The unpaid buy leaves the offer open and the x4 product unowned.
        Assert.False(ProductManager.Instance.HasPurchasedProduct("x4"));
        Assert.Null(game.Find("MultiplierText"));

        Assert.True(game.Press("SpecialOfferClose"));
        Assert.Null(game.Find("SpecialOfferTitle"));
    }

    [Fact]
    public void OfferWaitsForItsCooldownsAndShowsThreeTimes()
    {
        Start(true);
        Assert.True(GainCash());
        Restart();
        NewSession();
        // A boot and a session have passed, but not a day, so the offer stays hidden.
        Assert.False(GainCash());
        DayPassed();
        Assert.True(GainCash());

        DayPassed();
        Restart();
        // A day and a boot have passed, but no session yet; the following session brings the third
        // showing.
        Assert.False(GainCash());
        NewSession();
        Assert.True(GainCash());

        DayPassed();
        Restart();
        NewSession();
        // All three cooldowns are met, but the offer has already shown three times.
        Assert.False(GainCash());
    }

    /// <summary>Gains cash; closes the offer if that showed it.</summary>
    private bool GainCash()
    {
        Kitty.Instance.AddToCash(1);
        return m_game.Press("SpecialOfferClose");
    }

    private void NewSession()
    {
        // Going to the background and back counts as a new session.
        m_game.Background(true);
        m_game.Background(false);
    }

    private static void DayPassed()
    {
        // Backdates the x4 offer's shown time by one day instead of waiting a day.
        SaveDataManager.SetLong(BucketSpecialOffer.SHOWN_TIMESTAMP, "offer_x4", Date.GetEpochTimeMills() - Date.MS_IN_DAYS);
    }
}
