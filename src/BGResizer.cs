/*
 * Scales a sprite to fill the camera view times startSize while the game is not playing. During
 * play it shrinks the sprite in pulses that grow stronger over time, and ends the game once the
 * sprite is below smallerLimit on both axes. AddMass grows it back, capped at the scale fitted in
 * Awake or on the last non-playing frame. Resize saves each child's local scale and puts it back
 * around the rescale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGResizer : MonoBehaviour {
	
	public bool resize;
	public float frequency;
	public float strenght;
	[HideInInspector]
	public bool active;
	[HideInInspector]
	public bool faster;
	public GameObject smallerLimit;

	[Range(0, 1)]
	public float startSize = 1f;

	private readonly float fasterMultiplier = 1.5f;

	private float time;
	/// <summary>
	/// Inspector value of strenght, restored whenever play stops, because strenght grows during
	/// play.
	/// </summary>
	private float startStrenght;
	private Vector3 StartScale;
	private MenuManager menuManager;

	private void Awake()
	{
		menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
		Resize();
		StartScale = transform.localScale;
		startStrenght = strenght;
	}

	private void Update()
	{
		if (!menuManager.isPlaying)
		{
			Resize();
			StartScale = transform.localScale;
			strenght = startStrenght;
			return;
		}
			if (resize)
		{
			// Shrinking pulses last half of frequency, and the pauses between them last the full
			// frequency.
			if (time >= frequency || (active && time >= frequency / 2))
			{
				time = 0;
				active = !active;
			}

			if (active)
			{
				// The multiplier applies when faster is set; otherwise the step is 1.
				float mult = faster ? fasterMultiplier : 1;

				// Moves toward half the current scale by at most strenght per second, so the shrink
				// rate grows with strenght and not with the frame rate.
				transform.localScale = Vector3.MoveTowards(transform.localScale, transform.localScale * 0.5f, strenght * mult * Time.deltaTime);
			}

			// Grows strenght by about 1.5% per second, so shrinking speeds up over a round; for
			// example, 1 becomes about 1.015 after one second.
			strenght *= 1f + 0.015f * Time.deltaTime;

			if (smallerLimit != null)
			{
				// The game ends only when both axes are below the limit's scale.
				if(transform.localScale.x < smallerLimit.transform.localScale.x)
				{
					if (transform.localScale.y < smallerLimit.transform.localScale.y)
					{
						menuManager.GameOver();
					}
				}

			}

		}

        time += Time.deltaTime;

    }

	public void AddMass(float m)
	{
		Vector3 addedMass = transform.localScale + new Vector3(m, m);

		// Caps each axis at StartScale, so added mass never makes the area larger than its fitted
		// size.
		if(addedMass.x > StartScale.x)
		{
			addedMass.x = StartScale.x;
		}

		if (addedMass.y > StartScale.y)
		{
			addedMass.y = StartScale.y;
		}

		transform.localScale = addedMass;
	}

	private void Resize()
	{
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
		{
			return;
		}

		Queue<Vector3> childrenScales = new Queue<Vector3>();

		if (transform.childCount > 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				childrenScales.Enqueue(transform.GetChild(i).localScale);
			}
		}
		
		// Only x and y are set below, so this reset leaves z at 1.
		transform.localScale = new Vector3(1f, 1f, 1f);
		
		float _rawSpriteWidth = spriteRenderer.sprite.bounds.size.x;
		float _rawSpriteHeight = spriteRenderer.sprite.bounds.size.y;

		float _camWorldHeight = Camera.main.orthographicSize * 2;
		// World width follows the screen aspect; for example, orthographicSize 5 on a 1920x1080
		// screen gives a height of 10 and a width of about 17.8.
		float _camWorldWidth = _camWorldHeight / Screen.height * Screen.width;

		Vector3 scale = transform.localScale;

			// A startSize of 1 fits the sprite to the camera width; any other value takes that part
			// of it.
			scale.x = _camWorldWidth * startSize / _rawSpriteWidth;

		transform.localScale = scale;

		scale = transform.localScale;

			scale.y = _camWorldHeight * startSize / _rawSpriteHeight;

		transform.localScale = scale;

		if (childrenScales.Count > 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).localScale = childrenScales.Dequeue();
			}
		}

	}
}
