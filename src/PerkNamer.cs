using UnityEngine;
using UnityEngine.UI;

public class PerkNamer : MonoBehaviour {

    // Update is called once per frame
    void Update() {
        // Copies the parent's text every frame so this label mirrors it.
        GetComponent<Text>().text = transform.parent.GetComponent<Text>().text;
    }
}
