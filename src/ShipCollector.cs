/*
 * Drives the player ship. During a round it pushes the ship along its up vector at the shop's
 * speed, turns collected perk elements into timed effects on the background and on ElementSoul,
 * and calls MenuManager.GameOver when the ship leaves the playable area. Ordinary elements it
 * touches become its children and add mass, which lowers its velocity. Between rounds it parks the
 * ship, hands its children back to Elements, clears perk state, and rebuilds its trigger collider
 * when the shop sprite or color changes.
 */
using UnityEngine;

public class ShipCollector : MonoBehaviour {

    MenuManager menuManager;
    GameObject elementsParent, playableArea;
    /// <summary>
    /// perkTimes holds the seconds left for each perk, indexed by ElementSoul.special 0 to 3.
    /// perkDones marks that a perk's end effects have already been applied, so they are applied
    /// only once after its timer runs out.
    /// </summary>
    private float[] perkTimes = new float[4] { 0, 0, 0, 0 };
    private bool[] perkDones = new bool[4] { false, false, false, false };
    /// <summary>
    /// Mirrors whether perk 1 is running; Update multiplies the speed by 1.4 while it is true.
    /// </summary>
    private bool faster = false;
    // Start is called before the first frame update
    void Start() {
        menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
        elementsParent = GameObject.Find("Elements");
        playableArea = GameObject.Find("PlayableArea");
        GetComponent<SpriteRenderer>().sprite = menuManager.shopManager.CurrentSprite;
        // The collider is replaced after the sprite is set, because a newly added
        // PolygonCollider2D takes its outline from the current sprite.
        Destroy(GetComponent<PolygonCollider2D>());
        PolygonCollider2D poly = gameObject.AddComponent<PolygonCollider2D>();
        poly.isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.gameObject.tag == "element") {
            // A perk pickup is only consumed when StartPerkTimer accepts it. A pickup refused
            // while another perk is running stays active in the scene. Consumed pickups are
            // parked, inactive, under Elements.
            switch (collision.GetComponent<ElementSoul>().special) {
                case 0: {
                        float duration = UnityEngine.Random.Range(2f, 5f);
                        if (menuManager.StartPerkTimer("Time Freeze", duration)) {
                            // The same duration goes to MenuManager's display timer, so both
                            // timers count down together, frame by frame.
                            perkTimes[0] += duration;

                            collision.transform.parent = elementsParent.transform;
                            collision.gameObject.SetActive(false);

                        }
                        break;
                    }
                case 1: {
                        float duration = UnityEngine.Random.Range(1f, 3f);
                        if (menuManager.StartPerkTimer("Faster", duration)) {
                            perkTimes[1] += duration;

                            collision.transform.parent = elementsParent.transform;
                            collision.gameObject.SetActive(false);

                        }
                        break;
                    }
                case 2: {

                        float duration = UnityEngine.Random.Range(1f, 4f);
                        if (menuManager.StartPerkTimer("Escape", duration)) {
                            perkTimes[2] += duration;

                            collision.transform.parent = elementsParent.transform;
                            collision.gameObject.SetActive(false);

                        }
                        break;
                    }
                case 3: {
                        float duration = UnityEngine.Random.Range(2f, 5f);
                        if (menuManager.StartPerkTimer("Attraction", duration)) {
                            perkTimes[3] += duration;

                            collision.transform.parent = elementsParent.transform;
                            collision.gameObject.SetActive(false);

                        }
                        break;
                    }
                default: {
                        // Any other special value attaches the element to the ship, where it adds
                        // mass.
                        collision.transform.parent = transform;
                        break;
                    }
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        // The isPlaying check keeps this from firing again when Update moves the parked ship after
        // GameOver.
        if (collision.gameObject.tag == "PlayableArea" && menuManager.isPlaying) {
            menuManager.GameOver();
        }
    }
    // Update is called once per frame
    void Update() {
        GetComponent<SpriteRenderer>().enabled = menuManager.isPlaying;

        if (!menuManager.isPlaying) {
            // Multiplying by 0 stops the ship. (0, -48) is where it waits between rounds.
            GetComponent<Rigidbody2D>().velocity *= 0;
            transform.position = new Vector2(0, -48);

            GameObject elements = GameObject.Find("Elements");

            // Collected elements are hidden and handed back to Elements, which also removes their
            // mass from the next round.
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
                transform.GetChild(i).SetParent(elements.transform);
            }

            // Reset all perks
            perkTimes = new float[perkTimes.Length];
            // With every perkDones false and perkTimes 0, the first frame of play runs each end
            // branch once. This resets resize, blinking, speed, escape and attraction to their
            // defaults.
            perkDones = new bool[perkTimes.Length];

            // The collider is rebuilt only when the selection changes, not on every idle frame.
            // The trail takes the new color at the same time.
            if (GetComponent<SpriteRenderer>().sprite != menuManager.shopManager.CurrentSprite || GetComponent<SpriteRenderer>().color != menuManager.shopManager.CurrentColor) {
                GetComponent<SpriteRenderer>().sprite = menuManager.shopManager.CurrentSprite;
                GetComponent<SpriteRenderer>().color = menuManager.shopManager.CurrentColor;
                Destroy(GetComponent<PolygonCollider2D>());
                PolygonCollider2D poly = gameObject.AddComponent<PolygonCollider2D>();
                poly.isTrigger = true;

                GetComponent<TrailRenderer>().startColor = menuManager.shopManager.CurrentColor;
                GetComponent<TrailRenderer>().endColor = menuManager.shopManager.CurrentColor;
            }



        }
        else {
            #region Perk Timer
            //: Freeze
            if (perkTimes[0] > 0) {

                // While frozen, the background stops resizing and blinking. Clearing perkDones[0]
                // lets the else branch restore both effects once the timer runs out.
                perkTimes[0] -= Time.deltaTime;
                playableArea.GetComponent<BGResizer>().resize = false;
                GameObject.Find("BlinkingBG").GetComponent<BGBlinker>().freeze = true;
                perkDones[0] = false;
            }
            else {
                if (!perkDones[0]) {
                    perkDones[0] = true;
                    playableArea.GetComponent<BGResizer>().resize = true;
                    GameObject.Find("BlinkingBG").GetComponent<BGBlinker>().freeze = false;
                }
            }
            if (perkTimes[1] > 0) {

                perkTimes[1] -= Time.deltaTime;
                // Faster also tells BGResizer to speed up, and sets the flag that raises ship
                // speed below.
                playableArea.GetComponent<BGResizer>().faster = true;
                faster = true;
                perkDones[1] = false;
            }
            else {
                if (!perkDones[1]) {
                    perkDones[1] = true;
                    faster = false;
                    playableArea.GetComponent<BGResizer>().faster = false;
                }
            }
            //: Escape
            if (perkTimes[2] > 0) {

                perkTimes[2] -= Time.deltaTime;
                // The escape and attraction flags are static, so they switch the behavior of every
                // ElementSoul at once.
                ElementSoul.escape = true;
                perkDones[2] = false;
            }
            else {
                if (!perkDones[2]) {
                    perkDones[2] = true;
                    ElementSoul.escape = false;
                }
            }//: Attraction
            if (perkTimes[3] > 0) {

                perkTimes[3] -= Time.deltaTime;
                ElementSoul.attraction = true;
                perkDones[3] = false;
            }
            else {
                if (!perkDones[3]) {
                    perkDones[3] = true;
                    ElementSoul.attraction = false;
                }
            }
            #endregion


            // For example, a shop speed of 100 becomes 140 while Faster runs.
            float tempspeed = faster ? menuManager.shopManager.GetShipSpeed() * 1.4f : menuManager.shopManager.GetShipSpeed();
            // Velocity is set each frame to what the force gives in one physics step, so speed does
            // not build up, however many frames run between two steps.
            GetComponent<Rigidbody2D>().velocity = transform.up * tempspeed * Time.fixedDeltaTime / GetComponent<Rigidbody2D>().mass;
            // Each carried child adds 0.2 to the mass. With weight 1 and 3 children the mass is
            // 1.6, so at speed 100 and fixedDeltaTime 0.02 the velocity works out to 1.25. The
            // mass is set after the velocity, so it takes effect on the next frame.
            GetComponent<Rigidbody2D>().mass = menuManager.shopManager.GetShipWeight() + (transform.childCount*0.2f);

        }


    }
}
