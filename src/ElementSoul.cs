/*
 * Drives one element, which wanders around the spot where it was enabled and picks a new nearby
 * target and rotation every two seconds or on arrival. It stops moving once it is reparented. The
 * shared static flags escape and attraction override the wandering: escape pushes elements away
 * from the object named Ship, and attraction pulls them toward the world origin. Specialize gives
 * about one element in five a question-mark child and a random color from the table, and the rest
 * a fixed red. OnEnable destroys the first child, which clears a question mark left from earlier
 * use.
 */
using UnityEngine;

public class ElementSoul : MonoBehaviour {
	private float mass;
	public float baseValue;
	public GameObject qMark;

	private float time;
	private Vector3 StartingPos;
	private Vector3 targetPos;
	private Vector3 targetRot;

	[HideInInspector]
	public int special = -1;

	private Transform parent;

	//Specialized elements colors
	static Color[] colors = new Color[] {
		new Color(0.98f, 0.415f, 0.039f),

		new Color(0.65f, 0.262f, 0.658f), 

		new Color(0.309f, 0.533f, 0.25f),

        new Color(0.976f, 0.447f, 0.368f),

		new Color (0.85f, 0.25f, 0.55f),

		new Color(0.592f, 0.36f, 0.352f),

		new Color(0.27f, 0.462f, 0.937f),

		new Color(0.129f, 0.325f, 0.101f),

		new Color(0.694f, 0.023f, 0.207f),

		new Color(0.023f, 0.694f, 0.419f)
    };

    public static bool escape = false;
    public static bool attraction = false;

    public float Weight {
		// Weight adds baseValue to the value that was set, so setting 2 with a baseValue of 1
		// reads back 3.
		get { return mass + baseValue;}
		set { mass = value;}
	}

    private void Awake()
    {
		parent = transform.parent;
    }

    private void OnEnable()
	{
		StartingPos = transform.position;
		// Random.Range with ints excludes the top value, so each offset is -5 to 4 units.
		targetPos = transform.position - new Vector3(Random.Range(-5, 5), Random.Range(-5, 5));
		targetRot = new Vector3(0, 0, Random.Range(0f, 360f));

		if (transform.childCount > 0)
		{
			Destroy(transform.GetChild(0).gameObject);
		}

	}

	public void Specialize()
	{
		special = Random.Range(0, 10) <= 1 ? Random.Range(0, 4) : -1;

        switch (special)
		{
			case 0: case 1: case 2: case 3:
				Instantiate(qMark, transform);
				GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
				break;
			default:
				GetComponent<SpriteRenderer>().color = new Color(0.79f, 0f, 0f, 1f);
				break;
		}
	}

	// Update is called once per frame
	private void Update () {

		if (transform.parent != parent)
		{
			return;
		}

		// Exact arrival is possible because MoveTowards stops on the target instead of
		// overshooting it.
		if(time > 2 || Vector3.Distance(transform.position, targetPos) == 0)
        {
            targetPos = StartingPos - new Vector3(Random.Range(-5, 5), Random.Range(-5, 5));
            targetRot = new Vector3(0, 0, Random.Range(0f, 360f));
			time = 0;
        }

        if (escape)
        {
            Vector3 shipPos = GameObject.Find("Ship").transform.position;
            Vector3 targetDir = new Vector3(shipPos.x - transform.position.x, shipPos.y - transform.position.y);
            // Moves at 3 units per second toward -50 times the offset to the ship, a point far off
            // that takes the element roughly away from the ship.
            transform.position = Vector3.MoveTowards(transform.position, targetDir * -50, 3 * Time.deltaTime);
        }
        else if (attraction)
        {
            Vector3 toCenter = new Vector3(0- transform.position.x, 0- transform.position.y);
            // Aims at 50 times the offset to the origin, a point past it, so the element keeps
            // moving through the center at 3 units per second.
            transform.position = Vector3.MoveTowards(transform.position, toCenter * 50, 3 * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime);
        }

        // Euler angles come back in 0 to 360, as targetRot is drawn, so MoveTowards can turn the
        // long way round but reaches it.
        transform.eulerAngles = Vector3.MoveTowards(transform.eulerAngles, targetRot, 10 * Time.deltaTime);

        time += Time.deltaTime;
	}

}
