/*
 * Spends one energy by raising the stored used count up to LevelSelect.maxEnergy, skipped when
 * EnergyBought is 1.
 */
using UnityEngine;

public class EnergyDown : MonoBehaviour {
	public void EnergyDownStep() {
		if(PlayerPrefs.GetInt ("EnergyBought") != 1){
			if (PlayerPrefs.GetInt ("Energy") < LevelSelect.maxEnergy) {
				PlayerPrefs.SetInt ("Energy", PlayerPrefs.GetInt ("Energy")+1);
			}
		}
	}
}
