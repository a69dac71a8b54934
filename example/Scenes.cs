/*
 * Sets up the scenes the example and tests drive, because Application.LoadLevel only records a
 * name. Each builder empties the scene with Engine.Clear, creates its objects, fills their public
 * fields and returns the component callers read. AddComponent runs Awake at once on active objects
 * in the scene, while Start waits for the next Engine.Frame, so callers run a frame before
 * checking results.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: each scene set up as its scene file would, after the last one is emptied.
public static class Scenes
{
    public static CustomLevelPanel CustomLevelMenu(string folder)
    {
        Engine.Clear();
        Application.persistentDataPath = folder;
        Application.LoadLevel("CustomLevelMenu");
        new GameObject("_SceneManager").AddComponent<Fading>().fadeOverlay = new GameObject("FadeOverlay").AddComponent<CanvasGroup>();
        GameObject levelButton = Resources.Load("CustomLevelButton", typeof(GameObject)) as GameObject;
        levelButton.AddComponent<RectTransform>();
        levelButton.GetComponent<CustomLevelButton>().levelNameText = levelButton.AddComponent<Text>();
        GameObject levelList = new GameObject("CustomLevelList");
        levelList.AddComponent<RectTransform>();
        // Any Awake it has runs inside this AddComponent, before the two fields below are set, so
        // only its Start or later code sees them.
        CustomLevelManager customLevelManager = levelList.AddComponent<CustomLevelManager>();
        customLevelManager.customLevelPanel = levelList;
        customLevelManager.customLevelPrefab = levelButton;
        CustomLevelPanel customLevelPanel = new GameObject("CustomLevelPanel").AddComponent<CustomLevelPanel>();
        customLevelPanel.levelChosenText = customLevelPanel.gameObject.AddComponent<Text>();
        return customLevelPanel;
    }

    // An enemy spawner in the top left cell, facing down.
    public static void CustomMapPlay()
    {
        Engine.Clear();
        new GameObject("Map").AddComponent<Map>();
        new GameObject("CustomMapPlay").AddComponent<CustomMapPlay>();
        new GameObject("InGameManager").AddComponent<InGameManager>();
        GameObject spawner = new GameObject("EnemyTankSpawner");
        // Cell (0, 0) lands at (0.44, 0.44, 0); turning 180 degrees about z takes the up vector
        // (0, 1, 0) to (0, -1, 0).
        spawner.transform.position = PointToPosition.ConvertPointToPosition(new Point(0, 0));
        spawner.transform.rotation = Quaternion.Euler(0, 0, 180);
        spawner.AddComponent<EnemyTankSpawner>();
    }

    public static FileNameField MapBuilderStaging()
    {
        Engine.Clear();
        // Its Awake, which reads ChosenCustomLevel, runs inside this AddComponent, so that pref
        // must be set before this builder is called.
        new GameObject("MapBuilderManager").AddComponent<MapBuilderManager>();
        FileNameField fileNameField = new GameObject("FileNameField").AddComponent<FileNameField>();
        fileNameField.fileNameTextField = fileNameField.gameObject.AddComponent<Text>();
        fileNameField.placeHolderTextField = new GameObject("Placeholder").AddComponent<Text>();
        return fileNameField;
    }

    public static void RunFrames(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.02f)
        {
            Engine.Frame(0.02f);
        }
    }
}
