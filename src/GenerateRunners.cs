/*
 * Sets up the runners scoreboard: only the normal score panel stays shown, and the rival score
 * label is disabled while its object stays active.
 */
using UnityEngine;

public class GenerateRunners : MonoBehaviour {

	[Header("Interface Elements")]
    public GameObject normalScorePanel;
    public GameObject progressBar;
    public GameObject coinsPanel;
    public GameObject heroIcon;
    public GameObject enemyScore;
    public GameObject enemyBonus;

	void Start () {
        normalScorePanel.SetActive(true);
        progressBar.SetActive(false);
        coinsPanel.SetActive(false);
        heroIcon.SetActive(false);
        enemyScore.GetComponent<UILabel>().enabled = false;
        enemyBonus.SetActive(false);
	}
	
	
	void FixedUpdate () {
	    
	}
}
