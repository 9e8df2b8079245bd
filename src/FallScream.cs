/*
 * Plays the "fall3" sound at 1.3 whenever this object enters a trigger tagged "fall".
 */
using UnityEngine;

public class FallScream : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "fall") {
            SoundPlayer.Instance.Play("fall3",1.3f);
        }
    }
}
