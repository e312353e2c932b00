/*
 * Counts elements that enter this trigger and updates the score text and the stored last and high
 * scores. It passes each element's weight to the play area's BGResizer through AddMass, then moves
 * the element under elementsParent and disables it. Outside play the score is reset to zero and
 * its text is hidden.
 */
using UnityEngine;

public class CenterCollector : MonoBehaviour {

	public GameObject elementsParent;
	public GameObject PlayableArea;
	public UnityEngine.UI.Text scoreText;

	private MenuManager menuManager;

	private int score;

    public void ResetScore()
    {
        score = 0;
        scoreText.text = score.ToString();
    }

    private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "element")
		{
			score++;
			scoreText.text = score.ToString();
			PlayableArea.GetComponent<BGResizer>().AddMass(collision.GetComponent<ElementSoul>().Weight);
			collision.transform.parent = elementsParent.transform;
			collision.gameObject.SetActive(false);

			PlayerPrefs.SetInt("LastScore", score);

			if(PlayerPrefs.GetInt("HighScore", 0) < score)
            {
				PlayerPrefs.SetInt("HighScore", score);
			}
		}
	}

    private void Start()
    {
		menuManager = GameObject.Find("Manager").GetComponent<MenuManager>();
    }

    private void Update()
	{
		if (!menuManager.isPlaying)
		{
			score = 0;
			scoreText.text = score.ToString();
			scoreText.gameObject.SetActive(false);
			return;
		}

		if (!scoreText.gameObject.activeInHierarchy)
		{
			scoreText.gameObject.SetActive(true);
		}

       
    }
}
