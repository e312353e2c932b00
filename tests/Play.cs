using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scene the example builds and drives it the way the example does.</summary>
public static class Play
{
    public static MenuManager Menu => Get<MenuManager>("Manager");
    public static GameObject Ship => GameObject.Find("Ship");

    /// <summary>A fresh scene on the given saved keys, after its first frame.</summary>
    public static MenuManager Start(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Random.InitState(1);
        ElementSoul.escape = ElementSoul.attraction = false;
        GameScene.Build();
        Run(GameScene.FrameTime);
        return Menu;
    }

    /// <summary>Starts a round with a ship that stays where it is put and no spawns of its own.</summary>
    public static void StartStillRound()
    {
        Menu.shopManager.ShipItems[0].speed = 0;
        Program.Press("Play", -1);
        Get<Spawner>("Spawner").frequency = 1e6f;
        Run(GameScene.FrameTime);
    }

    public static void Run(float seconds, float frameTime = GameScene.FrameTime) => Program.Run(seconds, frameTime);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    /// <summary>Spawns an element of that kind on the ship, with the given perk (-1 for none).</summary>
    public static ElementSoul Meet(int special, string kind = "Ruby", float mass = 1)
    {
        Spawner spawner = Get<Spawner>("Spawner");
        spawner.SpawnFromPool(kind, Ship.transform.position, mass);
        ElementSoul element = spawner.parent.Cast<Transform>().Select(t => t.GetComponent<ElementSoul>())
            .Last(e => e.gameObject.activeSelf && e.transform.position == Ship.transform.position);
        element.special = special;
        Run(GameScene.FrameTime);
        return element;
    }

    /// <summary>Carries a plain element to the centre and leaves the ship beside it.</summary>
    public static void Deliver()
    {
        Meet(-1);
        Ship.transform.position = Vector3.zero;
        Run(GameScene.FrameTime);
        Ship.transform.position = new Vector3(0, -30);
        Run(GameScene.FrameTime);
    }
}
