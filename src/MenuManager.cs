/*
 * Switches the scene between the menus and a running round, and drives the menu, shop, perk and
 * score UI from values stored in PlayerPrefs. StartPlaying hides the menus and sets isPlaying.
 * GameOver clears it, adds LastScore to Money, animates the money counter through MoneyDrop and
 * reports the round through PlayServices. Each frame, Update branches on isPlaying. In the menus
 * it handles Escape, the quit prompt and the play button's preview of the shop selection, and it
 * allows auto-rotation. During play it locks rotation and counts down the perk timer that
 * StartPerkTimer fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
    #region Public
    /// <summary>
    /// Filled in Start from the ShopManager on the same GameObject. ShipCollector reads its sprite,
    /// color, speed and weight through this field.
    /// </summary>
    [HideInInspector] public ShopManager shopManager;
    /// <summary>
    /// isPlaying is read by ShipCollector and ShipRotator to tell a round from the menus.
    /// ShipRotator sets firstSwipeHappened once input has been held for over a second, and clears
    /// it whenever no round is running.
    /// </summary>
    public bool isPlaying, firstSwipeHappened;
    /// <summary>
    /// Set by the first StartPlaying and not cleared in this class. It gates both the tutorial and
    /// ShipRotator's hold counter.
    /// </summary>
    public bool started = false;
    public GameObject BackGround, MainMenu, ShopMenu, PlayButton, PerkSign, Scorer, Tutorial, QuitMenu, UtilsButton;
    public AudioClip defeat;

    #endregion

    #region Hidden
    /// <summary>
    /// isMain records whether SwitchMenu last showed MainMenu (true) or ShopMenu (false).
    /// moneydropping stays true while the MoneyDrop coroutine is animating the counter.
    /// </summary>
    bool isMain, moneydropping;
    bool firstSwipeNeeded;
    string perkName;
    /// <summary>
    /// PerkTimeLeft holds the seconds left on the single perk that can run at a time. QuitTime
    /// holds the seconds the quit prompt has been open.
    /// </summary>
    float PerkTimeLeft, QuitTime;
    #endregion

    void Start() //: Start Func
    { //Main Menu UI
        BackGround.SetActive(true);
        MainMenu.SetActive(true);
        PlayButton.SetActive(true);
        ShopMenu.SetActive(false);
        PerkSign.SetActive(false);
        Tutorial.SetActive(false);

        QuitMenu.SetActive(false);
        isMain = true;
        isPlaying = false;
        shopManager = GetComponent<ShopManager>();
        Scorer.transform.GetChild(0).GetComponent<Text>().text = "TOP: " + PlayerPrefs.GetInt("HighScore", 0);
        Scorer.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("LastScore", 0).ToString();
        // Players whose best score is under 3 get the tutorial. For example, HighScore 2 sets this
        // flag and HighScore 3 clears it.
        firstSwipeNeeded = PlayerPrefs.GetInt("HighScore", 0) < 3;
        firstSwipeHappened = false;
    }

    void Update() //: Update Func
    {
        #region Main Menu settings
        // The tutorial only shows after the first round has started. It stays visible during play
        // until the player has held input for over a second.
        if (started && firstSwipeNeeded) {
            Tutorial.SetActive(!firstSwipeHappened && isPlaying);
        }
        if (!isPlaying) //: Main Menu Stuff
        {

            // The quit prompt closes itself after about one second, so a second Escape has to come
            // within that window to quit.
            if (QuitMenu.activeInHierarchy) {
                QuitTime += Time.deltaTime;
                if (QuitTime > 1) {
                    QuitMenu.SetActive(false);
                    QuitTime = 0;
                }
            }
            // Skipped while MoneyDrop runs; otherwise the stored total would overwrite each
            // animation step.
            if (!moneydropping) {
                GameObject.Find("MoneyCount").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money", 0).ToString();
            }
           
            if (ShopMenu.activeInHierarchy) //: Shop Visible
            {
                // While the shop is open, the play button previews the selected sprite and color.
                // Adding grey 0.3 brightens the label's RGB, so a selected color of (0.5, 0.2,
                // 0.2) gives text of (0.8, 0.5, 0.5).
                PlayButton.transform.GetChild(0).GetComponent<Image>().sprite = shopManager.SelectedSprite;
                PlayButton.transform.GetChild(0).GetComponent<Image>().color = shopManager.SelectedColor ;
                PlayButton.transform.GetChild(1).GetComponent<Text>().color = new Color(0.3f, 0.3f, 0.3f) + shopManager.SelectedColor;
                //: Ability to close Shop
                if (Input.GetKeyDown(KeyCode.Escape)) { SwitchMenu(); }
            }
            else //: Main Menu Visible
            {
                PlayButton.transform.GetChild(0).GetComponent<Image>().sprite = shopManager.CurrentSprite;
                PlayButton.transform.GetChild(0).GetComponent<Image>().color = shopManager.CurrentColor;
                PlayButton.transform.GetChild(1).GetComponent<Text>().color = new Color(0.3f, 0.3f, 0.3f) + shopManager.CurrentColor;
                // Escape backs out one level at a time. It quits if the prompt is already open,
                // otherwise it closes the utils panel (UtilsButton's first child) if that is open,
                // otherwise it opens the prompt.
                if (Input.GetKeyDown(KeyCode.Escape)) {
                    if(QuitMenu.activeInHierarchy)
                        Application.Quit();
                    else if (UtilsButton.transform.GetChild(0).gameObject.activeInHierarchy)
                        UtilsButton.transform.GetChild(0).gameObject.SetActive(false);
                    else QuitMenu.SetActive(true);

                }
            }

            // In the menus any orientation is allowed. The gameplay branch turns all four flags
            // off for the round.
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;

            Screen.orientation = ScreenOrientation.AutoRotation;

        }
        #endregion

        #region Player Stuff
        else //: Gameplay Stuff
        {
            //: Lock Window Rotation
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            // PerkTimeLeft counts down the active perk; it may dip below zero for one frame before
            // being reset to 0 here.
            if (PerkTimeLeft > 0) {
                PerkSign.SetActive(true);
                // The "n2" format shows two decimals, so 3.456 appears as "3.46".
                PerkSign.transform.GetChild(0).GetComponent<Text>().text = PerkTimeLeft.ToString("n2");
                PerkSign.transform.GetChild(1).GetComponent<Text>().text = perkName;
                PerkTimeLeft -= Time.deltaTime;
            }
            else {
                // Only the two text children are hidden here. PerkSign itself stays active until
                // GameOver or SwitchMenu, and StartPerkTimer turns the children back on.
                PerkTimeLeft = 0;
                PerkSign.transform.GetChild(0).gameObject.SetActive(false);
                PerkSign.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        #endregion
    }

    /// <summary>
    /// Starts a round: hides the menus and background, zeroes the score in CenterCollector and in
    /// LastScore, and requests the interstitial that GameOver later shows.
    /// </summary>
    public void StartPlaying() {
        started = true;
        isPlaying = true;
        MainMenu.SetActive(false);
        ShopMenu.SetActive(false);
        PlayButton.SetActive(false);
        BackGround.SetActive(false);
        GameObject.Find("Center").GetComponent<CenterCollector>().ResetScore();
        PlayerPrefs.SetInt("LastScore", 0);
        GetComponent<AdManager>().RequestInterstitial();
        // Recomputed because the previous round may have raised HighScore.
        firstSwipeNeeded = PlayerPrefs.GetInt("HighScore", 0) < 3;
    }

    public void GameOver() {
        isPlaying = false;
        // Clearing the timer lets the next round's first perk start through the PerkTimeLeft <= 0
        // branch.
        PerkTimeLeft = 0;
        PerkSign.SetActive(false);
        MainMenu.SetActive(true);
        PlayButton.SetActive(true);
        BackGround.SetActive(true);
        GetComponent<AdManager>().ShowInterstitialAd();
        // The score labels are refreshed from the LastScore value the finished round left behind.
        Scorer.transform.GetChild(0).GetComponent<Text>().text = "TOP: " + PlayerPrefs.GetInt("HighScore", 0);
        Scorer.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("LastScore", 0).ToString();
        // Money is credited before MoneyDrop starts, because MoneyDrop counts up from this new
        // total minus the shown amount.
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + PlayerPrefs.GetInt("LastScore", 0));
        StartCoroutine(MoneyDrop(PlayerPrefs.GetInt("LastScore", 0)));
        GetComponent<PlayServices>().FirebaseLog(PlayerPrefs.GetInt("LastScore", 0), "Ship-" + PlayerPrefs.GetInt("CurrentShip", 0));
        GetComponent<PlayServices>().PostToLeaderBoard(PlayerPrefs.GetInt("LastScore", 0));
        GetComponent<PlayServices>().GetNPoints();
        // Each counter is written before the PlayServices method that reads it back from
        // PlayerPrefs.
        PlayerPrefs.SetInt("PlayedGames", PlayerPrefs.GetInt("PlayedGames", 0) + 1);
        GetComponent<PlayServices>().GamesPlayed();
        PlayerPrefs.SetInt("PointsEarned", PlayerPrefs.GetInt("PointsEarned", 0) + PlayerPrefs.GetInt("LastScore", 0));
        GetComponent<PlayServices>().EconomyPoints();
        GetComponent<AudioSource>().PlayOneShot(defeat);
    }

    /// <summary>
    /// Toggles between the main menu and the shop. The background and play button are always shown
    /// and the perk sign hidden, whichever menu comes up.
    /// </summary>
    public void SwitchMenu() {
        isMain = !isMain;
        BackGround.SetActive(true);
        PlayButton.SetActive(true);
        PerkSign.SetActive(false);
        MainMenu.SetActive(isMain);
        ShopMenu.SetActive(!isMain);
    }


    /// <summary>
    /// Counts the display up by one every 0.1 s for at most 35 steps. For example, with amount 50
    /// and Money 120, start is 85 and the counter shows 85 to 119 over 3.5 s, then 120. A negative
    /// amount clamps to 0 steps. The loop stops early once both menus are hidden, for instance when
    /// a new round starts.
    /// </summary>
    IEnumerator MoneyDrop(int amount) {
        moneydropping = true;
        int start = PlayerPrefs.GetInt("Money", 0);
        int cycle = Mathf.Clamp(amount, 0, 35);
        start -= cycle;
        Debug.Log("MoneyDrop");
        for (int i = 0; (i < cycle && (MainMenu.activeInHierarchy||ShopMenu.activeInHierarchy)); i++) {
            yield return new WaitForSeconds(0.1f);
            GameObject.Find("MoneyCount").transform.GetChild(0).GetComponent<Text>().text = (start + i).ToString();
        }
        GameObject.Find("MoneyCount").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money", 0).ToString();
        moneydropping = false;
    }

    /// <summary>
    /// Only one perk runs at a time. A perk is accepted when the timer is at or below zero, the
    /// same name extends it, and a different name returns false. For example, "Faster" with 1.5 s
    /// left plus 2 s gives 3.5 s. The text children are re-enabled in every case.
    /// </summary>
    public bool StartPerkTimer(string name, float duration) {
        PerkSign.transform.GetChild(0).gameObject.SetActive(true);
        PerkSign.transform.GetChild(1).gameObject.SetActive(true);
        if (PerkTimeLeft <= 0) {
            perkName = name;
            PerkTimeLeft = duration;
            return true;
        }
        else if (perkName == name) {
            PerkTimeLeft += duration;
            return true;
        }
        else return false;

    }
}
