using UnityEngine;

public class CenterGlow : MonoBehaviour {
    public GameObject Ship;
    
	// Update is called once per frame
	void Update () {
        // The glow shows only while Ship has at least one child.
        GetComponent<SpriteRenderer>().enabled = Ship.transform.childCount > 0;
	}
}
