/*
 * Checks two promo panel rules against the panel controllers of a game started up to its title
 * screen: when the rate-us panel is due, and that a cross-promo setup with no prompt limit shows
 * on every call.
 */
using System;
using Xunit;

/// <summary>Rules of the title's promo panels, on the game as the host builds it.</summary>
public class SceneRulesTests
{
    [Fact]
    public void RateUsIsDueOnItsSessionsOrItsDays()
    {
        TestGame.Title();
        RateUsPanelController panel = TestGame.Find<GameController>().viewController.rateUsPanelController;
        var analytics = new AnalyticsData { totalSessions = 2 };
        Assert.False(panel.ShouldShow(analytics));
        analytics.totalSessions = 3;
        Assert.True(panel.ShouldShow(analytics));
        analytics.totalSessions = 7;
        analytics.lastRateUsReminderTotalSessions = 3;
        Assert.False(panel.ShouldShow(analytics));
        analytics.totalSessions = 8;
        Assert.True(panel.ShouldShow(analytics));

        // At session 7, a reminder date 3 days back is old enough and 2 days is not; a creation
        // date equal to that reminder date turns the panel off again.
        analytics.totalSessions = 7;
        analytics.lastRateUsReminderDate = DateTime.Now.AddDays(-2).ToString();
        Assert.False(panel.ShouldShow(analytics));
        analytics.lastRateUsReminderDate = DateTime.Now.AddDays(-3).ToString();
        Assert.True(panel.ShouldShow(analytics));
        analytics.createdAt = analytics.lastRateUsReminderDate;
        Assert.False(panel.ShouldShow(analytics));
    }

    [Fact]
    public void CrossPromoWithoutAPromptLimitShowsEveryTime()
    {
        TestGame.Title();
        GameController game = TestGame.Find<GameController>();
        CrossPromoPanelController panel = game.viewController.crossPromoPanelController;
        // Only the first session is set and the prompt cap is left at its default, so each of the
        // three rounds below expects the title panel back after a short wait.
        panel.Init(new CrossPromoPanelData { initialSession = 1, titlesData = game.game.publisherData.crossPromoPanelData.titlesData });
        for (int i = 0; i < 3; i++)
        {
            panel.Hide();
            panel.Show(new AnalyticsData { totalSessions = 1 }, new Session());
            TestGame.Run("wait 0.3");
            Assert.True(TestGame.Shows("CrossPromoPanel/crossPromoTitlePanel"));
        }
    }
}
