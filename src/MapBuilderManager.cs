/*
 * Takes the level name stored under ChosenCustomLevel when awoken, or empty when none is stored.
 */
using UnityEngine;

public class MapBuilderManager : MonoBehaviour
{
    public string levelName;

    void Awake()
    {
        levelName = PlayerPrefs.GetString("ChosenCustomLevel");
    }
}
