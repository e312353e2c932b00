/*
 * Flips a sprite between two colors while the game is playing: colorA for half of frequency and
 * colorB for the full frequency. A fixed dark blue is shown while freeze is set.
 */
using UnityEngine;

public class BGBlinker : MonoBehaviour {

	public float frequency;
	public Color colorA;
	public Color colorB;

	[HideInInspector]
	public bool freeze;

	private bool active;
	private float time;
	private MenuManager menuManager;

	private void Start()
	{
		menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
	}

	// Update is called once per frame
	private void Update () {

		if (!menuManager.isPlaying)
		{
			return;
		}

        // For example, a frequency of 2 gives 1 second of colorA and 2 seconds of colorB.
        if (time >= frequency || (active && time >= frequency/2))
		{
			time = 0;
			active = !active;
		}

		if (!freeze)
		{
			if (active)
			{
				GetComponent<SpriteRenderer>().color = colorA;
			}
			else
			{
				GetComponent<SpriteRenderer>().color = colorB;
			}
		}
		else
		{
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0.65f);
		}

		time += Time.deltaTime;	
	}
}
