/*
 * Turns the ship toward the touch or mouse point during a round. It also tracks how long input has
 * been held, and sets MenuManager.firstSwipeHappened once the hold passes one second, which hides
 * the tutorial. Outside a round it resets the rotation, the hold time and that flag every frame.
 */
using UnityEngine;

public class ShipRotator : MonoBehaviour {
    public GameObject ship;

    public float TouchSensitivity = 20.0f;
    private float holdTime = 0;
    private MenuManager menuManager;

    // Start is called before the first frame update
    void Start() {
        menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
    }

    // Update is called once per frame
    void Update() {
        if (!menuManager.isPlaying) {
            ship.transform.rotation = Quaternion.identity;
            menuManager.firstSwipeHappened = false;
            holdTime = 0;
            return;
        }
        if (menuManager.started && (Input.touchCount >= 1 || Input.GetMouseButton(0))) {
            if (menuManager.started) {
                // holdTime is not reset on release, so separate presses add up. The flag is set on
                // the first frame after the total passes 1 s.
                if (holdTime > 1) {
                    menuManager.firstSwipeHappened = true;
                }
                holdTime += Time.deltaTime;

            }

        }

        Vector3 pos = Input.mousePosition;
        if (Input.touchCount >= 1) {
            pos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        }
        else if (Input.GetMouseButton(0)) {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else {
            pos = ship.transform.position;
        }

        // Points within 10 units are ignored. This includes the no-input case, where pos is the
        // ship's own position, so the ship keeps its heading.
        if (Vector2.Distance(ship.transform.position, pos) > 10) {
            Vector2 target = new Vector2(pos.x - ship.transform.position.x, pos.y - ship.transform.position.y);
            ship.transform.up = target;
        }



    }
}
