/*
 * Runs decorative trails while the game is not playing. It spawns prefab children, one per frame,
 * up to TrailNumber, and eases each one toward a target position and color. Every rt seconds, a
 * random span of 0.1 to 1.5, it draws new targets, widths and colors. When play starts it destroys
 * the trails once.
 */
using UnityEngine;

public class BGTrail : MonoBehaviour {

	public int TrailNumber;
	public GameObject prefab;

	private MenuManager menuManager;
	private float t; 
	private float rt;
	private Vector3[] targetPos;
	private Color[] targetColor;
	private bool trailsCleared = false;
	// Use this for initialization
	void Start () {
		menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
		targetPos = new Vector3[TrailNumber];
		targetColor = new Color[TrailNumber];
		rt = Random.Range(0.1f, 1.5f);
	}

	void Update () {
		if (menuManager.isPlaying)
		{
			if (!trailsCleared)
			{
				// Trails are destroyed once on entering play; trailsCleared goes false again when a
				// new one is spawned.
				foreach (Transform child in transform) Destroy(child.gameObject);
				trailsCleared = true;
			}
			return;
		}
		
		if (transform.childCount < TrailNumber)
		{
			Instantiate(prefab, transform);
			trailsCleared = false;
		}

		for (int i = 0; i < transform.childCount; i++)
		{
			TrailRenderer trail = transform.GetChild(i).gameObject.GetComponent<TrailRenderer>();
			transform.GetChild(i).gameObject.SetActive(true);

			// t / rt rises toward 1 within each span, so the blend reaches the target color by the
			// end of the span.
			trail.startColor = Color.Lerp(trail.startColor, targetColor[i], t / rt);
			trail.endColor = Color.Lerp(trail.endColor, targetColor[i], t / rt);
			transform.GetChild(i).position = Vector3.MoveTowards(transform.GetChild(i).position, targetPos[i], 50 * Time.deltaTime);

			if (t > rt && !menuManager.isPlaying)
			{
				trail.startWidth = Random.Range(0.5f, 2);
				// A trail away from the origin goes back to it one time in four; otherwise it
				// picks a point within 100 units.
				targetPos[i] = targetPos[i] != Vector3.zero && Random.Range(0, 4) == 0 ? Vector2.zero: Random.insideUnitCircle * 100;
				targetColor[i] = Random.ColorHSV(0, 1, 0.8f, 1, 0.6f, 1, 1, 1);
			}
		}
		
		if (t > rt)
		{
			t = 0;
			rt = Random.Range(0.1f, 1.5f);
		}
		t += Time.deltaTime;
	}
}
