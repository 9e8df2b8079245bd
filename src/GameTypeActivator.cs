/*
 * Stores the chosen game type number and the map's enum name in player preferences, under the keys
 * GameType and Map.
 */
using UnityEngine;

public class GameTypeActivator : MonoBehaviour
{

    [Header("GameType")]
	public int GameType;

    [Header("Which map to use?")]
    public Map map;

    public enum Map
    {
        Street,
        Port,
        Roof,
        Train,
        Const
    }

    public void TypeActivator()
    {
        PlayerPrefs.SetInt("GameType", GameType);
        PlayerPrefs.SetString("Map", map.ToString());
    }

}
