/*
 * Releases a group of kinematic props on the first qualifying hit and plays a sound chosen by
 * thing on that hit and every later collision. Hits from RagdollBlock, wall2 or Untagged objects
 * do not release the group, but once fall is set any collision plays the sound. The first release
 * also adds 10 to the shared ragdoll score and updates the label.
 */
using UnityEngine;

public class RagdollFallActivator : MonoBehaviour {
	/// <summary>
	/// Props released together; for konder, element 1 must carry a RotateProps, which is disabled
	/// on release.
	/// </summary>
	public GameObject[] objects;
	bool scored;
	public UILabel scoresLabel;
	private bool fall;

	public enum Thing{
		fonar,
		podokonnik,
		gorshok,
		konder,
		bak,
		none
	}

	public Thing thing;

	void Start () {
		scored = false;
		fall = false;
	}

	void OnCollisionEnter (Collision other) {
		if (!fall) {
			if ((other.gameObject.tag != "RagdollBlock") && (other.gameObject.tag != "wall2") && (other.gameObject.tag != "Untagged")) {
				switch (thing) {
				case Thing.konder: 
					objects [1].GetComponent<RotateProps> ().enabled = false; 
					SoundPlayer.Instance.Play ("conditioner_hit" + Random.Range (1, 5), 1.0f);
					break;
				case Thing.fonar: 
					SoundPlayer.Instance.Play ("glass_break" + Random.Range (1, 4), 1.0f);
					break;
				case Thing.podokonnik: 
					SoundPlayer.Instance.Play ("wood_hit" + Random.Range (1, 7), 1.0f);
					break;
				case Thing.gorshok: 
					SoundPlayer.Instance.Play ("wood_hit" + Random.Range (1, 7), 1.0f);
					break;
				}

				// Turning gravity on and kinematic off hands each object to the physics engine so
				// it falls.
				for (int j = 0; j < objects.Length; j++) {
					objects [j].GetComponent<Rigidbody> ().useGravity = true;
					objects [j].GetComponent<Rigidbody> ().isKinematic = false;
				}
				if (!scored) {
					GenerateRagdoll.currentScore += 10; 
					scoresLabel.text = "" + GenerateRagdoll.currentScore;
					scored = true;
				}
				fall = true;
			}
		} else {
			switch (thing) {
			case Thing.konder:
				SoundPlayer.Instance.Play ("conditioner_hit" + Random.Range (1, 5), 1.0f);
				break;
			case Thing.fonar: 
				SoundPlayer.Instance.Play ("glass_break" + Random.Range (1, 4), 1.0f);
				break;
			case Thing.podokonnik: 
				SoundPlayer.Instance.Play ("wood_hit" + Random.Range (1, 7), 1.0f);
				break;
			case Thing.gorshok: 
				SoundPlayer.Instance.Play ("wood_hit" + Random.Range (1, 7), 1.0f);
				break;
			}
		}
	}
}
