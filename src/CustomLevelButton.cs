/*
 * One entry of the level list: SetCustomLevelData stores and shows a level, and ChooseLevel copies
 * its name and path onto the first live CustomLevelPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomLevelButton : MonoBehaviour
{
    public string levelName;
    public string levelPath;
    public Text levelNameText;

    public void SetCustomLevelData(string name, string path, int counter)
    {
        levelName = name;
        levelPath = path;
        levelNameText.text = name;
        // Counter 1 sits at y -40, counter 3 at -120.
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -40 * counter);
    }

    public void ChooseLevel()
    {
        CustomLevelPanel customLevelPanel = FindObjectOfType<CustomLevelPanel>();
        customLevelPanel.levelChosenName = levelName;
        customLevelPanel.levelChosenPath = levelPath;
    }
}
