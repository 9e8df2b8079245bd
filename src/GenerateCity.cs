/*
 * Builds the endless scenery ahead of the hero in the Story and Runners modes. Start picks a map
 * from the stored Map name, or the construction set in versus play. It shows that map's
 * environment and sets the segment length, spawn height, first spawn position and trigger
 * position. FixedUpdate then spawns one pooled segment each time the hero passes the trigger,
 * moving both the trigger and the next spawn position forward by one segment length.
 */
using UnityEngine;

public class GenerateCity : MonoBehaviour
{
    /// <summary>
    /// When set, the Street environment is cloned with Instantiate instead of being switched on in
    /// place.
    /// </summary>
    [Header("Instantiate?")]
    public bool inst;

    [Header("Street")]
    public Transform street_env;

    public Transform street;

    [Header("Port")]
    public Transform port_env;

    public Transform port;

    [Header("Roofs")]
    public Transform city_env;

    public Transform city;

    [Header("Construction")]
    public Transform constr_env;

    public Transform constr;

    public GameObject[] sceneObjects;

    Transform Environement;
    Transform fol;

    int Level;

    float currentZ;
    float LastZ;

    int maplength;
    float x;
    float y;

    Quaternion EnvRotation;

    bool create;

    /// <summary>
    /// Trigger point: only its z is compared with the hero's z to decide when the next segment
    /// spawns.
    /// </summary>
    Vector3 gen_dot;

    /// <summary>
    /// When set, FixedUpdate spawns nothing, and the Roof and Train maps leave Environement
    /// unassigned.
    /// </summary>
    public bool NoCity;

	// Use this for initialization
	void Start ()
	{
	    Level = PlayerPrefs.GetInt("Level");

        if (GAME_CONTROLLER.GameMode == "Story" ||  GAME_CONTROLLER.GameMode == "Runners")
	    {

            if (GAME_CONTROLLER.GameType == 0)
            {
                string map = PlayerPrefs.GetString("Map");

                if (map != null)
                {
                    switch (map)
                    {
                        case "Street":
                            Environement = street;
                            if (!inst)
                            {
                                street_env.gameObject.SetActive(true);
                            }
                            else
                            {
                                Instantiate(street_env);
                            }

                            // Street example: segments are 240 long, the first spawns at z 710
                            // once the hero passes z 240, and each later one 240 further on.
                            maplength = 240;
                            LastZ = 470 + maplength;
                            x = -3;
                            y = 0;
                            gen_dot = new Vector3(0, 0, maplength);
                            EnvRotation = Quaternion.Euler(-90, 0, 0);
                            break;

                        case "Port":
                            Environement = port;
                            port_env.gameObject.SetActive(true);

                            maplength = 240;
                            // Port starts spawning at z 479, with the same 240-long segments.
                            LastZ = 470 + 9;
                            x = 0;
                            y = 0;
                            gen_dot = new Vector3(0, 0, maplength);
                            EnvRotation = Quaternion.Euler(-90, 0, 0);
                            break;

                        case "Roof":

                            if (!NoCity) Environement = city;

                            city_env.gameObject.SetActive(true);
                            for (int i = 0; i < sceneObjects.Length; i++)
                            {
                                if (sceneObjects[i] != null) sceneObjects[i].SetActive(true);
                            }

                            // Roof and Train share their settings: segments 300 long at height
                            // -245, the first at z 845 once the hero passes z 100.
                            maplength = 300;
                            LastZ = 845;
                            x = 0;
                            y = -245;
                            gen_dot = new Vector3(0, -245, 100);
                            EnvRotation = Quaternion.Euler(-90, 0, 0);
                            break;

                        case "Train":
                            if (!NoCity) Environement = city;
                            
                            city_env.gameObject.SetActive(true);
                            for (int i = 0; i < sceneObjects.Length; i++)
                            {
                                if (sceneObjects[i] != null) sceneObjects[i].SetActive(true);
                            }

                            maplength = 300;
                            LastZ = 845;
                            x = 0;
                            y = -245;
                            gen_dot = new Vector3(0, -245, 100);
                            EnvRotation = Quaternion.Euler(-90, 0, 0);
                            break;
                    }
                }

                // Cleared so that no segment spawns until the hero actually passes the first
                // trigger.
                create = false;
            }

            // Versus play uses the construction set with 75-long segments, the first at z 225 once
            // the hero passes z 75.
            if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
            {
                Environement = constr;
                constr_env.gameObject.SetActive(true);
                maplength = 75;
                LastZ = 75 * 3;

                x = 0;
                y = 0;

                gen_dot = new Vector3(0, 0, maplength);

                EnvRotation = Quaternion.Euler(-90, 0, 0);
            }
        }
	}
	
	void FixedUpdate () {

        if (!NoCity)
        {
            // The trigger moves by only one segment per fixed step, so if the hero gets far past
            // it, one segment spawns per step until the trigger is ahead again.
            if (GAME_CONTROLLER.HeroTransform.position.z > gen_dot.z)
            {
                create = true;
                gen_dot.z += maplength;
            }

            if (create)
            {

                // Spawns whatever prefab is last in the pool's startup list at the next spawn
                // position; that position then moves on by one segment length.
                ObjectPool.Spawn(ObjectPool.instance.startupPools[ObjectPool.instance.startupPools.Length - 1].prefab, new Vector3(x, y, LastZ),
                EnvRotation);

                create = false;
                currentZ = GAME_CONTROLLER.HeroTransform.position.z;
                LastZ += maplength;
            }
        }

    }
}
