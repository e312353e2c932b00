/*
 * Xunit tests of game rules: perk timers, how often an ad shows, achievement thresholds, shop
 * prices, spawner slots and pooling, and the tutorial, glow and trails. Each test calls Play.Start
 * first, which clears PlayerPrefs, reseeds Random and rebuilds the scene, so no saved keys carry
 * over between tests; the assembly attribute in Play.cs runs them one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void AnotherPerkIsRefusedWhileOneRunsAndTheSamePerkAddsItsTime()
    {
        MenuManager menu = Play.Start();
        Play.StartStillRound();
        // Picking up an element with perk 1 starts a perk that is still running when the next
        // element arrives.
        Play.Meet(1);
        // A second, different perk while one runs must be refused: the element stays active, under
        // the spawner's parent rather than the ship, and the escape flag stays unset.
        ElementSoul refused = Play.Meet(2);
        Assert.True(refused.gameObject.activeSelf);
        Assert.Same(Play.Get<Spawner>("Spawner").parent, refused.transform.parent);
        Assert.False(ElementSoul.escape);

        // Restarting the running perk is accepted, and the shown time goes above the 10 just given
        // because the remaining time is added to it.
        Assert.True(menu.StartPerkTimer("Faster", 10));
        Play.Run(GameScene.FrameTime);
        Assert.True(float.Parse(Play.Text("PerkTime")) > 10);
        Assert.False(menu.StartPerkTimer("Escape", 1));
    }

    [Fact]
    public void OnlyTheFirstGameOverWithinFiveMinutesShowsAnAd()
    {
        MenuManager menu = Play.Start();
        // The counter is static, so the test compares against its value at the start rather than
        // against zero.
        int shown = InterstitialAd.shownCount;
        // Two game overs back to back, so both fall inside the same five-minute window.
        for (int round = 0; round < 2; round++)
        {
            Program.Press("Play", -1);
            menu.GameOver();
        }
        Assert.Equal(shown + 1, InterstitialAd.shownCount);
    }

    [Fact]
    public void AchievementsUnlockAtTheirThresholds()
    {
        Play.Start();
        PlayServices services = Play.Get<PlayServices>("Manager");
        // Each row pairs the saved key and the value that should unlock an achievement with the
        // method that reports it.
        var tiers = new (string key, int threshold, string id, System.Action report)[]
        {
            ("HighScore", 3, "YOUR_ACHIEVEMENT_ID_ADEPT_POINTIC", services.GetNPoints),
            ("HighScore", 50, "YOUR_ACHIEVEMENT_ID_DAZZLING", services.GetNPoints),
            ("HighScore", 65, "YOUR_ACHIEVEMENT_ID_UNIVERSAL_MIND", services.GetNPoints),
            ("PlayedGames", 21, "YOUR_ACHIEVEMENT_ID_TEAM_PLAYER", services.GamesPlayed),
            ("PlayedGames", 51, "YOUR_ACHIEVEMENT_ID_SOLO_LEVELING", services.GamesPlayed),
            ("PointsEarned", 51, "YOUR_ACHIEVEMENT_ID_PENNY_PINCHER", services.EconomyPoints),
            ("PointsEarned", 151, "YOUR_ACHIEVEMENT_ID_GAINING_GEARS", services.EconomyPoints),
            ("PointsEarned", 301, "YOUR_ACHIEVEMENT_ID_RICH_EARNER", services.EconomyPoints),
            ("PointsEarned", 501, "YOUR_ACHIEVEMENT_ID_PHARAOH", services.EconomyPoints),
        };
        // LastScore is the step count expected for the PointsEarned tiers; PlayedGames tiers
        // expect one step.
        PlayerPrefs.SetInt("LastScore", 7);
        foreach (var tier in tiers)
        {
            PlayGamesPlatform games = PlayGamesPlatform.Activate();
            // One below the threshold must neither set progress to 100 nor record any steps.
            PlayerPrefs.SetInt(tier.key, tier.threshold - 1);
            tier.report();
            Assert.False(games.progress.GetValueOrDefault(tier.id) == 100 || games.steps.ContainsKey(tier.id), tier.id);
            PlayerPrefs.SetInt(tier.key, tier.threshold);
            tier.report();
            // HighScore tiers report full progress; counter tiers report progress 0 plus steps (7
            // from LastScore, or 1).
            if (tier.key == "HighScore") Assert.Equal(100, games.progress[tier.id]);
            else Assert.Equal((0, tier.key == "PointsEarned" ? 7 : 1), (games.progress[tier.id], games.steps[tier.id]));
        }
    }

    [Fact]
    public void ShipsCostMoreForEachShipOwnedOwnedItemsAreFreeAndBuyingAllIsReported()
    {
        // Money 5000 with ship 1 and colour 1 already owned.
        MenuManager menu = Play.Start(("Money", 5000), ("Ship1", 1), ("Color1", 1));
        Program.Press("Shop", -1);
        Program.Press("ShipPanel", 2);
        // With one ship owned, ship 2 is expected to cost 400.
        Assert.Equal("400", Play.Text("PriceText"));

        Program.Press("ShipPanel", 1);
        Program.Press("ColorPanel", 1);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("CurrentShip"), PlayerPrefs.GetInt("CurrentColor")));
        Assert.Equal("Select", Play.Text("BuyLabel"));
        // Selecting owned items sets them current, relabels the button and hides the price.
        Assert.Null(GameObject.Find("PriceText"));

        Program.Press("ShipPanel", 2);
        Program.Press("Buy", -1);
        // Buying ship 2 alone must not report the all-bought achievement; colour 2 is still
        // missing.
        Assert.False(PlayGamesPlatform.Instance.progress.ContainsKey("YOUR_ACHIEVEMENT_ID_COMPLETE_CUSTOMER"));
        Program.Press("Shop", -1);
        Program.Press("ColorPanel", 2);
        Program.Press("Buy", -1);
        // Total spent is the ship's 400 plus the colour's 200.
        Assert.Equal(5000 - 400 - 200, PlayerPrefs.GetInt("Money"));
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["YOUR_ACHIEVEMENT_ID_COMPLETE_CUSTOMER"]);
    }

    [Fact]
    public void TheSpawnerFillsItsSlotsByRarityAndPoolsItsElements()
    {
        MenuManager menu = Play.Start();
        Spawner spawner = Play.Get<Spawner>("Spawner");
        // The slot table is private, so it is read by reflection; 10 slots, 7 Ruby and 3 Amber.
        string[] slots = (string[])typeof(Spawner).GetField("rarityTag", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spawner);
        Assert.Equal(Enumerable.Repeat("Ruby", 7).Concat(Enumerable.Repeat("Amber", 3)), slots);

        Play.StartStillRound();
        ElementSoul cargo = Play.Meet(-1, "Amber", 0.6f);
        Assert.Equal(new Vector3(0.6f, 0.6f), cargo.transform.localScale);
        Assert.Equal(4.6f, cargo.Weight, 3);
        // Thirty more spawns far from the ship must reuse other pooled elements, never the one the
        // ship carries.
        for (int i = 0; i < 30; i++) spawner.SpawnFromPool("Amber", new Vector3(20, 20), 1);
        Assert.Same(Play.Ship.transform, cargo.transform.parent);
        Assert.Equal(Play.Ship.transform.position, cargo.transform.position);

        GameObject stray = spawner.parent.Cast<Transform>().First(t => t.gameObject.activeSelf).gameObject;
        // An element moved out to x = 500 is deactivated after one frame.
        stray.transform.position = new Vector3(500, 0);
        Play.Run(GameScene.FrameTime);
        Assert.False(stray.activeSelf);

        spawner.frequency = 0;
        Play.Run(GameScene.FrameTime);
        // Game over must deactivate every pooled element, even with spawning set to happen every
        // frame.
        menu.GameOver();
        Play.Run(GameScene.FrameTime);
        Assert.DoesNotContain(spawner.parent.Cast<Transform>(), t => t.gameObject.activeSelf);
    }

    [Fact]
    public void HintGlowAndTrailsFollowThePlay()
    {
        MenuManager menu = Play.Start();
        Play.Run(0.2f);
        // On the menu the background trail has six children after 0.2 s; starting a round clears
        // them.
        Assert.Equal(6, GameObject.Find("BGTrail").transform.childCount);

        Play.StartStillRound();
        Play.Run(GameScene.FrameTime);
        Assert.Equal(0, GameObject.Find("BGTrail").transform.childCount);
        Assert.True(menu.Tutorial.activeSelf);
        Assert.False(Play.Get<SpriteRenderer>("Glow").enabled);
        Play.Meet(-1);
        Play.Run(GameScene.FrameTime);
        Assert.True(Play.Get<SpriteRenderer>("Glow").enabled);

        // A held touch keeps the tutorial up at 1 s but hides it by 1.1 s.
        Input.Hold(new Vector2(540, 1500));
        Play.Run(1f);
        Assert.True(menu.Tutorial.activeSelf);
        Play.Run(0.1f);
        Assert.False(menu.Tutorial.activeSelf);
        Input.Release();

        menu.GameOver();
        // With a saved high score of 3 the tutorial does not show at the start of a round.
        Play.Start(("HighScore", 3));
        Play.StartStillRound();
        Assert.False(Play.Menu.Tutorial.activeSelf);
    }
}
