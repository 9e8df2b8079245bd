/*
 * Moves a pooled scenery chunk into place and retires it once the hero has passed. Start picks a
 * removal distance and a target height from the map and game type. FixedUpdate eases the chunk
 * toward x 0 and that height on level 0 or the Roof map, recycles it once the hero is far enough
 * past, and shows its first child only within the main camera's far clip distance.
 */
using UnityEngine;

public class DestroyCity : MonoBehaviour 
{
    private Transform fol;
    private Vector3 destination;
    private float smooth, destroyPoint;
    private int Level;
    private float startY;
    // Use this for initialization
    void Start () 
    {
        Level = PlayerPrefs.GetInt("Level");

        if (GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners")
        {
			if (GAME_CONTROLLER.GameType == 0)
            {
                string map = PlayerPrefs.GetString("Map");
                switch (map)
                {
                    case "Street":
                        destroyPoint = 250f;
                        startY = 0f;
                        break;
                    case "Port":
                        destroyPoint = 260f;
                        startY = 0f;
                        break;
                    case "Roof":
                        destroyPoint = 160f;
                        startY = -45f;
                        break;
                    // Roof and an empty map name place the chunk at y -45 and remove it once it is
                    // 160 behind the hero.
                    case "":
                        destroyPoint = 160f;
                        startY = -45f;
                        break;
                }
            }
			if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
			{
				destroyPoint = 95f;
				startY = 0f;
			}
		}
		smooth = 0.05f;
        fol = NewBehaviourScript.animator.gameObject.transform;
    }
	
	void FixedUpdate () 
	{
        if (GAME_CONTROLLER.Level == 0 || PlayerPrefs.GetString("Map") == "Roof")
        {
            destination = new Vector3(0, startY, transform.position.z);

            // Lerp with factor deltaTime × 0.05 closes a small share of the gap each step, for
            // example 0.1% at a 0.02 s step.
            transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * smooth);
        }

        if ((fol.position.z - transform.position.z) > destroyPoint)
        {
            if (fol.position.z > transform.position.z)
            {
                ObjectPool.Recycle(gameObject);											
            }
        }

        // Child 0 is hidden only when the chunk is ahead of the hero by more than the far clip
        // plane.
        if ((transform.position.z - fol.position.z) > Camera.main.farClipPlane)
        {
            if (fol.position.z < transform.position.z)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
