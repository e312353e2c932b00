/*
 * Runs a shop where the player picks a ship and a color, sees the stat changes and a price, and
 * spends saved money to unlock items. All state lives in PlayerPrefs. "ShipN" and "ColorN" mark
 * owned items, "CurrentShip" and "CurrentColor" hold the equipped indices, "SelectedShip" and
 * "SelectedColor" hold the last clicks, and "Money" holds the balance. Start must run first,
 * because the click handlers and BuySelectedItems use the icon objects and the marker it creates.
 * Clicks set the pending prices, SetTextStats redraws from them, and BuySelectedItems charges
 * their sum and notifies PlayServices and MenuManager on this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopManager : MonoBehaviour
{
    public GameObject BuyButton;
    public GameObject StatsText;
    public RectTransform ShipPanel, ColorPanel;
    public GameObject ItemPrefab, CurrentIconPrefab;
    public GameObject buyPrefab;
    public ShopItem[] ShipItems, ColorItems;

    [Serializable]
    public class ShopItem
    {
        public bool isShip;
        public int speed, weight;
        public Sprite sprite;
        public Color color;
        [HideInInspector]
        public GameObject go;
    }
    [HideInInspector]
    public Color SelectedColor, CurrentColor;
    [HideInInspector]
    public Sprite SelectedSprite, CurrentSprite;

    /// <summary>
    /// Zero means both selected items are already owned, so a purchase is free and only equips
    /// them.
    /// </summary>
    private int Price { get { return priceShip + priceColor; } }
    int priceColor, priceShip;

    /// <summary>
    /// Marker instance that sits under the equipped ship's icon and is moved there on equip or
    /// purchase.
    /// </summary>
    GameObject selectedIcon;

    void Start()
    {
        // Index 0 of each list is always owned, so the default pair is free and never gets a buy
        // overlay.
        PlayerPrefs.SetInt("Ship0", 1);
        PlayerPrefs.SetInt("Color0", 1);
        // Selection resets to the equipped items on each start, and both prices start at 0. The
        // first SetTextStats call therefore shows no differences and the "Select" label.
        PlayerPrefs.SetInt("SelectedShip", PlayerPrefs.GetInt("CurrentShip", 0));
        PlayerPrefs.SetInt("SelectedColor", PlayerPrefs.GetInt("CurrentColor", 0));

        //Spawn all item icons
        for (int i = 0; i < ShipItems.Length; i++)
        {
            ShipItems[i].go = Instantiate(ItemPrefab);
            ShipItems[i].go.transform.SetParent(ShipPanel, false);
            ShipItems[i].go.GetComponent<Image>().sprite = ShipItems[i].sprite;

            // The copy gives each listener its own index. The C# for-loop variable is shared
            // across iterations, so capturing i would pass ShipItems.Length to every click.
            int x = i;
            ShipItems[i].go.GetComponent<Button>().onClick.AddListener(() => ShipItemClick(x));

            // A missing key reads as 0, so unowned items get the overlay. BuySelectedItems later
            // finds it by the instance name Unity gives it: the prefab name plus "(Clone)".
            if (PlayerPrefs.GetInt("Ship" + i) == 0)
            {
                Instantiate(buyPrefab).transform.SetParent(ShipItems[i].go.transform, false);
            }
        }

        Vector2 panelSize = ShipPanel.sizeDelta;
        // Each row is treated as panel width plus 15 tall. For example, width 100 and 4 ships give
        // 115 * 4 + 1 = 461.
        panelSize.y = (ShipPanel.rect.width + 15) * ShipItems.Length + 1;
        ShipPanel.sizeDelta = panelSize;
        ShipPanel.GetComponent<VerticalLayoutGroup>().padding.bottom =
                Mathf.RoundToInt(ShipPanel.rect.width + 15);

        //Spawn all color icons
        for (int i = 0; i < ColorItems.Length; i++)
        {
            ColorItems[i].go = Instantiate(ItemPrefab);
            ColorItems[i].go.transform.SetParent(ColorPanel, false);
            ColorItems[i].go.GetComponent<Image>().color = ColorItems[i].color;

            int x = i;
            ColorItems[i].go.GetComponent<Button>().onClick.AddListener(() => ColorItemClick(x));

            if (PlayerPrefs.GetInt("Color" + i) == 0)
            {
                Instantiate(buyPrefab).transform.SetParent(ColorItems[i].go.transform, false);
            }
        }

        panelSize = ColorPanel.sizeDelta;
        panelSize.y = (ShipPanel.rect.width + 15) * ColorItems.Length + 1;
        ColorPanel.sizeDelta = panelSize;
        ColorPanel.GetComponent<VerticalLayoutGroup>().padding.bottom =
                Mathf.RoundToInt(ColorPanel.rect.width + 15);

        selectedIcon = Instantiate(CurrentIconPrefab);
        // The marker starts on the equipped ship; a stored index outside ShipItems would throw
        // here.
        selectedIcon.transform.SetParent(ShipItems[PlayerPrefs.GetInt("CurrentShip", 0)].go.transform, false);

        SelectedSprite = CurrentSprite = ShipItems[PlayerPrefs.GetInt("CurrentShip", 0)].sprite;
        SelectedColor = CurrentColor = ColorItems[PlayerPrefs.GetInt("CurrentColor", 0)].color;

        SetTextStats();
    }

    public void ShipItemClick(int id) //Click on ships in shop
    {
        SelectedSprite = ShipItems[id].sprite;
        PlayerPrefs.SetInt("SelectedShip", id);

        // Clicking an owned ship equips it at once and clears its price. Clicking an unowned one
        // only selects it and sets its price.
        if (PlayerPrefs.GetInt("Ship" + id) == 1) //If you have already bought the ship
        {
            PlayerPrefs.SetInt("CurrentShip", id);
            CurrentSprite = SelectedSprite;
            priceShip = 0;
            selectedIcon.transform.SetParent(ShipItems[id].go.transform, false);
        }
        else
        {
            // Index 0 is skipped, so the free default ship never raises prices. For example,
            // owning ships 1 and 3 gives 300 + 100 * 2 = 500.
            int ownedShips = 0;
            for (int i = 1; i < ShipItems.Length; i++)
            {
                ownedShips += PlayerPrefs.GetInt("Ship" + i, 0);
            }

            //Update price
            priceShip = 300 + 100 * ownedShips;
        }

        SetTextStats();
    }

    public void ColorItemClick(int id) //Click on colors in shop
    {
        SelectedColor = ColorItems[id].color;
        PlayerPrefs.SetInt("SelectedColor", id);

        // Colors cost a flat 200 when unowned. Unlike ships, equipping a color does not move
        // selectedIcon.
        if (PlayerPrefs.GetInt("Color" + id) == 1)
        {
            PlayerPrefs.SetInt("CurrentColor", id);
            CurrentColor = SelectedColor;
            priceColor = 0;
        }
        else
        {
            priceColor = 200;
        }

        SetTextStats();
        Debug.Log("unga" + priceColor);
    }

    public void BuySelectedItems()
    {
        // Example: Price 700 with Money 450 takes the else branch and plays "RedGlow" on the
        // object named "MoneyCount".
        if (Price <= PlayerPrefs.GetInt("Money", 0))
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - Price);
            priceShip = priceColor = 0;

            // The indices come from PlayerPrefs, not the fields. An already owned selection was
            // equipped on click, so setting it current and owned again changes nothing.
            int shipId = PlayerPrefs.GetInt("SelectedShip", 0);
            int colorId = PlayerPrefs.GetInt("SelectedColor", 0);

            PlayerPrefs.SetInt("CurrentShip", shipId);
            PlayerPrefs.SetInt("CurrentColor", colorId);

            PlayerPrefs.SetInt("Ship" + shipId, 1);
            PlayerPrefs.SetInt("Color" + colorId, 1);

            // These calls run whenever an index is non-zero, even if that item was owned before
            // and only the other one was paid for.
            if (shipId != 0) { GetComponent<PlayServices>().BoughtShip(); }
            if (colorId != 0) { GetComponent<PlayServices>().BoughtColor(); }

            // Both loops have empty bodies: the update clause sets boughtAll for index i, and the
            // condition stops at the first unowned item. For example, with Ship1 = 0, the first
            // loop ends false and the color loop runs no iterations.
            bool boughtAll = true;
            for (int i = 0; i < ShipItems.Length && boughtAll; boughtAll = PlayerPrefs.GetInt("Ship" + i) == 1, i++) ;
            for (int i = 0; i < ColorItems.Length && boughtAll; boughtAll = PlayerPrefs.GetInt("Color" + i) == 1, i++) ;

            if (boughtAll) GetComponent<PlayServices>().BoughtAll();

            selectedIcon.transform.SetParent(ShipItems[shipId].go.transform, false);

            // Find searches only direct children, so this matches the overlay that Start attached
            // to the icon.
            if (ShipItems[shipId].go.transform.Find("BuyIconPrefab(Clone)") != null)
            {
                Destroy(ShipItems[shipId].go.transform.Find("BuyIconPrefab(Clone)").gameObject);
            }
            if (ColorItems[colorId].go.transform.Find("BuyIconPrefab(Clone)") != null)
            {
                Destroy(ColorItems[colorId].go.transform.Find("BuyIconPrefab(Clone)").gameObject);
            }

            CurrentSprite = SelectedSprite;
            CurrentColor = SelectedColor;

            GetComponent<MenuManager>().SwitchMenu();
        }
        else
        {
            GameObject.Find("MoneyCount").GetComponent<Animator>().Play("RedGlow");
        }
    }

    /// <summary>
    /// Children 0 to 3 of StatsText show selected speed, speed difference, selected weight and
    /// weight difference. More speed shows green and more weight shows red. For example, current
    /// speed 5 and selected 7 give a green "+2".
    /// </summary>
    void SetTextStats()
    {
        int CurrentSpeed = ShipItems[PlayerPrefs.GetInt("CurrentShip", 0)].speed;
        int CurrentWeight = ShipItems[PlayerPrefs.GetInt("CurrentShip", 0)].weight;

        int SelectedSpeed = ShipItems[PlayerPrefs.GetInt("SelectedShip", 0)].speed;
        int SelectedWeight = ShipItems[PlayerPrefs.GetInt("SelectedShip", 0)].weight;

        StatsText.transform.GetChild(0).GetComponent<Text>().text = "Speed: " + SelectedSpeed.ToString();
        StatsText.transform.GetChild(2).GetComponent<Text>().text = "Weight: " + SelectedWeight.ToString();

        int SpeedDifference = (SelectedSpeed - CurrentSpeed);
        int WeightDifference = (SelectedWeight - CurrentWeight);

        if (SpeedDifference == 0)
        {
            StatsText.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
        }
        else if (SpeedDifference > 0)
        {
            StatsText.transform.GetChild(1).GetComponent<Text>().text = "+" + SpeedDifference.ToString();
            StatsText.transform.GetChild(1).GetComponent<Text>().color = Color.green;
        }
        else if (SpeedDifference < 0)
        {
            StatsText.transform.GetChild(1).GetComponent<Text>().text = SpeedDifference.ToString();
            StatsText.transform.GetChild(1).GetComponent<Text>().color = Color.red;
        }

        if (WeightDifference == 0)
        {
            StatsText.transform.GetChild(3).GetComponent<Text>().text = string.Empty;
        }
        else if (WeightDifference > 0)
        {
            StatsText.transform.GetChild(3).GetComponent<Text>().text = "+" + WeightDifference.ToString();
            StatsText.transform.GetChild(3).GetComponent<Text>().color = Color.red;
        }
        else if (WeightDifference < 0)
        {
            StatsText.transform.GetChild(3).GetComponent<Text>().text = WeightDifference.ToString();
            StatsText.transform.GetChild(3).GetComponent<Text>().color = Color.green;
        }

        // When the price is non-zero, exactly one of the two prices being zero means one item is
        // already owned, giving "Buy & Select". Both unowned, for example 500 + 200, shows "Buy"
        // and 700.
        if (Price == 0)
        {
            BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Select";
            BuyButton.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            BuyButton.transform.GetChild(1).gameObject.SetActive(true);
            BuyButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Price.ToString();
            if (priceColor == 0 || priceShip == 0)
            {
                BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Buy & Select";
            }
            else
            {
                BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Buy";
            }
        }
    }

    /// <summary>
    /// Stored values are scaled for gameplay: speed 3 gives 30, and weight 150 gives 1.5.
    /// </summary>
    public float GetShipSpeed()
    {
        return ShipItems[PlayerPrefs.GetInt("CurrentShip", 0)].speed * 10.0f;
    }
    public float GetShipWeight()
    {
        return ShipItems[PlayerPrefs.GetInt("CurrentShip", 0)].weight / 100.0f;
    }
}
