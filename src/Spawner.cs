/*
 * Spawns pooled objects near the edges of a spawn area while the game plays, choosing each kind by
 * weighted chance and hiding objects that leave the area. Start builds one queue of inactive
 * instances per SpawnElement tag. It also fills a ten-slot rarityTag table in which each element
 * takes as many slots as its rarity. Update spawns one object each time the timer reaches
 * frequency, and frequency slowly shrinks so spawns speed up. When MenuManager reports not
 * playing, Update deactivates every object once and restores the starting frequency.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [System.Serializable]
    public class SpawnElement
    {
        public string tag;
        public int spawnNumber;
        [Range(0, 10)]
        public int rarity;
        public GameObject prefab;
    }
    public float frequency;
    public Transform parent;
    public GameObject spawnArea, player;
    public List<SpawnElement> SpawnElements;

    bool resetted;
    float time;
    private float startFrequency;

    private string[] rarityTag;
    private MenuManager menuManager;

    private Dictionary<string, Queue<GameObject>> pool;

    void Start()
    {
        startFrequency = frequency;

        menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
        // Each slot is an equally likely pick in Update, so an element's odds are rarity/10; for
        // example, rarities 6 and 4 give 60% and 40%. The rarities together must not exceed 10
        // slots.
        rarityTag = new string[10];
        pool = new Dictionary<string, Queue<GameObject>>();

        int rar = 0;
        foreach (SpawnElement element in SpawnElements)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for (int i = 0; i < element.spawnNumber; i++)
            {
                GameObject temp = Instantiate(element.prefab, parent);
                temp.SetActive(false);
                temp.name = element.tag + "_" + i;
                // Every pooled instance shares the tag "element"; only the name keeps its kind and
                // index.
                temp.tag = "element";
                objectPool.Enqueue(temp);

            }
            for (int i = 0; i < element.rarity; i++, rar++)
            {
                rarityTag[rar] = element.tag;
            }

            pool.Add(element.tag, objectPool);
        }
    }

    void Update()
    {
        if (!menuManager.isPlaying)
        {
            // resetted makes the cleanup run once per stop. It becomes false again only after the
            // next spawn.
            if (!resetted)
            {
                foreach (Queue<GameObject> queue in pool.Values)
                {
                    foreach (GameObject element in queue)
                    {
                        if (element.activeInHierarchy)
                        {
                            element.SetActive(false);
                        }
                    }
                }

                resetted = true;
                frequency = startFrequency;
            }
            return;
        }

        Bounds bounds = spawnArea.GetComponent<SpriteRenderer>().bounds;

        if (time >= frequency)
        {
            time = 0;

            int elementNumber = Random.Range(0, rarityTag.Length); //Decide which element spawn (use rarity)
            Vector3 pos = RandomPos(bounds);    //Calculate a random position around the camera

            SpawnFromPool(rarityTag[elementNumber], pos, Random.Range(0.5f, 1.0f));
            resetted = false;
        }

        foreach (Queue<GameObject> queue in pool.Values) //Search every element which is already spawned
        {
            foreach (GameObject element in queue)
            {
                // Only objects still under parent are culled; SpawnFromPool also skips any that
                // were moved elsewhere.
                if (element.activeInHierarchy && element.transform.parent == parent)
                {
                    if (!element.GetComponent<SpriteRenderer>().bounds.Intersects(bounds)) element.SetActive(false);
                }
            }
        }

        // Each frame multiplies frequency by about 1 - 0.0002 * deltaTime. For example, 2.0
        // becomes about 2 * e^-0.2 ≈ 1.64 after 1000 seconds of play.
        frequency *= 1.0f - 0.0002f * Time.deltaTime;
        time += Time.deltaTime;
    }

    /// <summary>
    /// Picks a band at random: left or right with full height, or top or bottom with full width.
    /// Each band reaches 95% of the bounds and keeps out of the central 20% region. For example, x
    /// from -10 to 10 yields x in [-9.5, -2] or [2, 9.5].
    /// </summary>
    public Vector2 RandomPos(Bounds b)
    {
        float x, y;

        if (Random.Range(0, 2) % 2 == 0)
        {
            x = Random.Range(0, 2) % 2 == 0 ? Random.Range(b.min.x * 0.95f, b.min.x * 0.2f) : Random.Range(Mathf.Abs(b.min.x * 0.2f), b.max.x * 0.95f);
            y = Random.Range(b.min.y * 0.95f, b.max.y * 0.95f);
        }
        else
        {
            x = Random.Range(b.min.x * 0.95f, b.max.x * 0.95f);
            y = Random.Range(0, 2) % 2 == 0 ? Random.Range(b.min.y * 0.95f, b.min.y * 0.2f) : Random.Range(Mathf.Abs(b.min.y * 0.2f), b.max.y * 0.95f);
        }

        return new Vector2(x, y);
    }

    /// <summary>
    /// Takes the front instance, rotating past any no longer under parent, then resets and
    /// reactivates it. It re-enqueues the instance at the back, so the oldest instance is reused
    /// even if it is still active. An unknown tag throws KeyNotFoundException.
    /// </summary>
    public void SpawnFromPool(string tag, Vector3 position, float mass)
    {
        GameObject temp = pool[tag].Dequeue();

        for (int i = 0; temp.transform.parent != parent && i < pool[tag].Count; i++, temp = pool[tag].Dequeue())
        {
            pool[tag].Enqueue(temp);
        }

        temp.transform.position = position;
        temp.transform.rotation = Quaternion.identity;
        temp.transform.localScale = new Vector3(mass, mass);
        temp.SetActive(true);

        // Destroy is deferred to the end of the frame, so indexing children by i still reaches
        // each child.
        for (int i = 0; i < temp.transform.childCount; i++)
        {
            Destroy(temp.transform.GetChild(i).gameObject);
        }

        // The random scale also becomes the weight before Specialize runs.
        temp.GetComponent<ElementSoul>().Weight = mass;
        temp.GetComponent<ElementSoul>().Specialize();

        pool[tag].Enqueue(temp);
    }
}
