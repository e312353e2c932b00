/*
 * xUnit tests that each drive one feature of the game scene: the menu texts, carrying cargo,
 * steering, the area's size limit, game over, perks, the shop, sound, language and the Escape key.
 * Every test begins with Play.Start, which takes optional pairs named after the PlayerPrefs keys
 * that the tests later read back. Time passes only through Play.Run, and where a frame time is
 * given, two runs at different frame times are compared to show the result does not depend on
 * frame rate. Buttons are pressed with Program.Press, and labels are read with Play.Text by object
 * name.
 */
using System.Globalization;
using System.Linq;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job, through the scene the example builds.</summary>
public class JobTests
{
    [Fact]
    public void MenuShowsBestAndLastScoreAndMoney()
    {
        // The labels must show these seeded values: HighScore behind the "TOP: " prefix, LastScore
        // and Money as bare numbers.
        Play.Start(("HighScore", 12), ("LastScore", 5), ("Money", 40));
        Assert.Equal("TOP: 12", Play.Text("Top"));
        Assert.Equal("5", Play.Text("Last"));
        Assert.Equal("40", Play.Text("MoneyText"));
    }

    [Fact]
    public void CargoCarriedToTheCentreScoresAndWidensTheArea()
    {
        // LastScore is seeded at 9 so that the 0 read below shows that starting a round resets it.
        MenuManager menu = Play.Start(("LastScore", 9));
        Play.StartStillRound();
        Assert.False(menu.MainMenu.activeSelf || menu.ShopMenu.activeSelf);
        Assert.Equal("0", Play.Text("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("LastScore"));

        ElementSoul cargo = Play.Meet(-1, "Amber", 0.5f);
        Assert.Same(Play.Ship.transform, cargo.transform.parent);
        // The expected mass is written as a sum of 0.8 and 0.2 and is compared to three decimal
        // places, since float sums are not exact.
        Assert.Equal(0.8f + 0.2f, Play.Ship.GetComponent<Rigidbody2D>().mass, 3);

        Transform area = GameObject.Find("PlayableArea").transform;
        Vector3 start = area.localScale;
        // A known scale is set before the delivery so the growth can be read off exactly: 30 and
        // 50 become 34.5 and 54.5, a widening of 4.5 on x and y while z stays 1.
        area.localScale = new Vector3(30, 50, 1);
        Play.Ship.transform.position = Vector3.zero;
        Play.Run(GameScene.FrameTime);
        Assert.Equal("1", Play.Text("Score"));
        Assert.False(cargo.gameObject.activeSelf);
        Assert.Equal(new Vector3(34.5f, 54.5f, 1), area.localScale);

        // Starting one unit below the original scale, a 4.5 widening would end 3.5 past it, but
        // the asserts below expect the scale to land back on the original value.
        area.localScale = start - new Vector3(1, 1, 0);
        Play.Ship.transform.position = new Vector3(0, -30);
        Play.Deliver();
        Assert.Equal("2", Play.Text("Score"));
        // After two deliveries LastScore already holds 2 while the round is still running, not
        // only after game over.
        Assert.Equal(2, PlayerPrefs.GetInt("LastScore"));
        Assert.Equal(start.x, area.localScale.x, 3);
        Assert.Equal(start.y, area.localScale.y, 3);
    }

    [Fact]
    public void TheShipFliesTowardTheFingerAtOneSpeedAtAnyFrameRate()
    {
        Play.Start();
        Program.Press("Play", -1);
        Play.Get<Spawner>("Spawner").frequency = 1e6f;
        Input.Hold(Camera.main.WorldToScreenPoint(new Vector3(40, -48)));
        // The first 0.04 seconds after the finger goes down are left out of both measurements
        // below.
        Play.Run(0.04f);
        float Flown(float frameTime)
        {
            Vector3 start = Play.Ship.transform.position;
            Play.Run(0.2f, frameTime);
            return Play.Ship.transform.position.x - start.x;
        }
        // Both 0.2 second stretches must move the ship about 6 units along x, one in steps of 0.02
        // s and one in steps of 0.01 s, so the speed per second does not depend on the frame time.
        Assert.Equal(6, Flown(0.02f), 1);
        Assert.Equal(6, Flown(0.01f), 1);
    }

    [Fact]
    public void TheRoundEndsWhenTheAreaIsSmallerThanItsLimitOrTheShipLeavesIt()
    {
        MenuManager menu = Play.Start();
        Play.StartStillRound();
        Play.Ship.transform.position = Vector3.zero;
        Transform area = GameObject.Find("PlayableArea").transform;
        Play.Get<BGResizer>("PlayableArea").active = true;
        float Shrunk(float frameTime)
        {
            float start = area.localScale.y;
            Play.Run(0.5f, frameTime);
            return start - area.localScale.y;
        }
        // Shrinking over 0.5 seconds must agree within 0.05 at both frame times.
        Assert.Equal(Shrunk(0.02f), Shrunk(0.01f), 0.05);
        // With x held at 10, a y scale of 50 keeps the round going and 30 ends it, so the limit
        // lies between the two.
        area.localScale = new Vector3(10, 50, 1);
        Play.Run(GameScene.FrameTime);
        Assert.True(menu.isPlaying);
        area.localScale = new Vector3(10, 30, 1);
        Play.Run(GameScene.FrameTime);
        Assert.False(menu.isPlaying);

        // One more frame passes after the game over before the next round is started.
        Play.Run(GameScene.FrameTime);
        Play.StartStillRound();
        Assert.True(menu.isPlaying);
        // A y of 200 is far outside the area, which ends the round on the next frame.
        Play.Ship.transform.position = new Vector3(0, 200);
        Play.Run(GameScene.FrameTime);
        Assert.False(menu.isPlaying);
    }

    [Fact]
    public void GameOverBanksTheScoreAndReportsIt()
    {
        MenuManager menu = Play.Start(("HighScore", 1), ("Money", 100));
        Play.StartStillRound();
        for (int i = 0; i < 4; i++) Play.Deliver();
        // The event count is taken before GameOver, so index events below is the first event that
        // GameOver logs.
        int events = FirebaseAnalytics.events.Count;
        menu.GameOver();

        Assert.Equal(4, PlayerPrefs.GetInt("LastScore"));
        Assert.Equal(4, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("TOP: 4", Play.Text("Top"));
        // Money grows by the score: 100 plus 4 gives 104, saved at once.
        Assert.Equal(104, PlayerPrefs.GetInt("Money"));
        // The money label counts up over time: it still reads 100 right after game over, 101 after
        // 0.2 s and the full 104 after 0.7 s in total.
        Assert.Equal("100", Play.Text("MoneyText"));
        Play.Run(0.2f);
        Assert.Equal("101", Play.Text("MoneyText"));
        Play.Run(0.5f);
        Assert.Equal("104", Play.Text("MoneyText"));

        PlayGamesPlatform games = PlayGamesPlatform.Instance;
        Assert.Equal(new long[] { 4 }, games.scores["YOUR_LEADERBOARD_ID_HIGH_SCORES"]);
        Assert.Equal(100, games.progress["YOUR_ACHIEVEMENT_ID_ADEPT_POINTIC"]);
        Assert.Equal(1, games.steps["YOUR_ACHIEVEMENT_ID_VERY_FIRST_RACE"]);
        // The steps reported for this achievement equal the score of 4, while the first-race
        // achievement gets a single step.
        Assert.Equal(4, games.steps["YOUR_ACHIEVEMENT_ID_HOMO_ECONOMIC"]);
        var (name, parameters) = FirebaseAnalytics.events[events];
        Assert.Equal("post_score score=4 character=Ship-0", name + " " + string.Join(" ", parameters.Select(p => p.ToString())));
    }

    [Fact]
    public void EachPerkRunsForItsTimeThenEnds()
    {
        MenuManager menu = Play.Start();
        Play.StartStillRound();
        BGResizer resizer = Play.Get<BGResizer>("PlayableArea");
        SpriteRenderer background = Play.Get<SpriteRenderer>("BlinkingBG");
        // The order of this table matters, since each entry's index is passed to Play.Meet as the
        // perk's number.
        var perks = new (string name, System.Func<bool> on)[]
        {
            ("Time Freeze", () => !resizer.resize && background.color == new Color(0, 0, 0.65f)),
            ("Faster", () => resizer.faster),
            ("Escape", () => ElementSoul.escape),
            ("Attraction", () => ElementSoul.attraction),
        };
        for (int special = 0; special < perks.Length; special++)
        {
            ElementSoul element = Play.Meet(special);
            Play.Run(GameScene.FrameTime);
            Assert.False(element.gameObject.activeSelf);
            Assert.True(perks[special].on());
            Assert.Equal(perks[special].name, Play.Text("PerkNameLabel"));
            Assert.True(float.Parse(Play.Text("PerkTime")) > 0);

            // 5.1 seconds must be past every perk's time, so each check reads false again
            // afterwards.
            Play.Run(5.1f);
            Assert.False(perks[special].on());
            // GameObject.Find returns only active objects, so null here means the perk name has
            // been hidden.
            Assert.Null(GameObject.Find("PerkName"));
        }
        Assert.True(menu.isPlaying);
    }

    [Fact]
    public void TheShopPricesAndBuysOnlyWithEnoughMoney()
    {
        MenuManager menu = Play.Start(("Money", 600));
        Program.Press("Shop", -1);
        Program.Press("ShipPanel", 1);
        Assert.Equal("Speed: 150", Play.Text("Speed"));
        Assert.Equal("+30", Play.Text("SpeedChange"));
        Assert.Equal("Weight: 90", Play.Text("Weight"));
        Assert.Equal("+10", Play.Text("WeightChange"));
        Assert.Equal("300", Play.Text("PriceText"));
        Assert.Equal("Buy & Select", Play.Text("BuyLabel"));
        Program.Press("ColorPanel", 2);
        // The colour costs 500 and reads "Buy", while the ship above costs 300 and reads "Buy &
        // Select".
        Assert.Equal("500", Play.Text("PriceText"));
        Assert.Equal("Buy", Play.Text("BuyLabel"));

        Program.Press("Buy", -1);
        // 600 less the 500 shown for the colour leaves 100.
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
        // CurrentColor is expected to be 2; subtracting 1 lets all four values be compared against
        // 1.
        Assert.Equal((1, 1, 1, 1), (PlayerPrefs.GetInt("Ship1"), PlayerPrefs.GetInt("Color2"), PlayerPrefs.GetInt("CurrentShip"), PlayerPrefs.GetInt("CurrentColor") - 1));
        Assert.True(menu.MainMenu.activeSelf);
        // One frame is run so the ship picks up the newly chosen sprite and colour before they are
        // compared.
        Play.Run(GameScene.FrameTime);
        Assert.Equal(menu.shopManager.ShipItems[1].sprite, Play.Ship.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(menu.shopManager.ColorItems[2].color, Play.Ship.GetComponent<SpriteRenderer>().color);

        Program.Press("Shop", -1);
        Program.Press("ShipPanel", 2);
        // With only 100 left, this purchase is refused: money, ownership and the current ship stay
        // as they were, and the money counter's animator plays RedGlow.
        Program.Press("Buy", -1);
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ship2"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentShip"));
        Assert.Equal("RedGlow", Play.Get<Animator>("MoneyCount").state);
    }

    [Fact]
    public void SoundSwitchesOffAndOnAndIsKept()
    {
        Play.Start();
        SoundController sound = Play.Get<SoundController>("Manager");
        sound.SwitchSoundState();
        AudioSource camera = Camera.main.GetComponent<AudioSource>();
        Assert.Equal((0f, 0f, "SoundOff"), (Play.Get<AudioSource>("Manager").volume, camera.volume, sound.SoundButton.GetComponent<Image>().sprite.name));

        // The scene is built again and the sound must still be off, so the setting outlives the
        // rebuild.
        GameScene.Build();
        Play.Run(GameScene.FrameTime);
        Assert.Equal(0f, Camera.main.GetComponent<AudioSource>().volume);
        Play.Get<SoundController>("Manager").SwitchSoundState();
        // Switching back on gives 1 for the manager's source and 0.7 for the camera's.
        Assert.Equal((1f, 0.7f, "SoundOn"), (Play.Get<AudioSource>("Manager").volume, Camera.main.GetComponent<AudioSource>().volume, Play.Get<SoundController>("Manager").SoundButton.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void ItalianSystemsGetItalianTextsAndOthersEnglish()
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            // Italian is reached through the UI culture, which Application.systemLanguage reads.
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
            Play.Start();
            Assert.Equal("GIOCA", Play.Text("PlayLabel"));
            Assert.Equal("Tieni premuto lo schermo\nper sterzare", Play.Get<Translator>("Canvas").Texts[3].text);
            // French maps to Unknown, and the test expects English texts for it.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Play.Start();
            Assert.Equal("PLAY", Play.Text("PlayLabel"));
        }
        finally
        {
            // The culture is put back even if an assert fails, so later code on this thread sees
            // the old one.
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Fact]
    public void EscapeAsksBeforeQuittingAndLeavesTheShop()
    {
        MenuManager menu = Play.Start();
        Program.Press("Shop", -1);
        // A pressed key reads as down for the next frame only, so each press is followed by a run
        // of one frame.
        Input.PressKey(KeyCode.Escape);
        Play.Run(GameScene.FrameTime);
        // The first Escape from the shop returns to the main menu; the second opens the quit menu
        // without quitting; only the third quits.
        Assert.True(menu.MainMenu.activeSelf && !menu.ShopMenu.activeSelf);

        Input.PressKey(KeyCode.Escape);
        Play.Run(GameScene.FrameTime);
        Assert.True(menu.QuitMenu.activeSelf);
        Assert.False(Application.quitRequested);
        Input.PressKey(KeyCode.Escape);
        Play.Run(GameScene.FrameTime);
        Assert.True(Application.quitRequested);
    }
}
