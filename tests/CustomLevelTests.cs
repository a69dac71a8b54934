/*
 * Checks the custom level menu on files written to a temporary folder. OpenMenu writes Level 1 to
 * n as .txt files plus a notes.md, builds the menu scene and runs one frame so Start has run. The
 * tests cover the buttons' listing and layout, showing a choice, and the scene load after play,
 * edit or new. They also cover the map built from a saved level and the map builder's placeholder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomLevelTests : System.IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each one gets its own empty temp folder,
    /// removed again in Dispose.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Thirteen rows of thirteen characters: the first row starts 1, 2, 3, the last ends 4, and
    /// every other character is 0.
    /// </summary>
    readonly string level = string.Join("\n", Enumerable.Repeat("0000000000000", 11).Prepend("1230000000000").Append("0000000000004"));

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    CustomLevelPanel OpenMenu(int levels)
    {
        for (int i = 1; i <= levels; i++)
        {
            File.WriteAllText(Path.Combine(folder, "Level " + i + ".txt"), level);
        }
        File.WriteAllText(Path.Combine(folder, "notes.md"), "not a level");
        CustomLevelPanel customLevelPanel = Scenes.CustomLevelMenu(folder);
        Engine.Frame(0.02f);
        return customLevelPanel;
    }

    static CustomLevelButton Button(string name)
    {
        return Object.FindObjectsOfType<CustomLevelButton>().Single(b => b.levelName == name);
    }

    [Fact]
    public void J4_ListsOneNumberedButtonALevelAndGrowsThePanelPastSix()
    {
        OpenMenu(8);

        CustomLevelButton[] buttons = Object.FindObjectsOfType<CustomLevelButton>();
        FileInfo[] files = new DirectoryInfo(folder).GetFiles("*.txt");
        Assert.Equal(8, buttons.Length);
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(Path.GetFileNameWithoutExtension(files[i].Name), buttons[i].levelNameText.text);
            Assert.Equal(files[i].FullName, buttons[i].levelPath);
            // Buttons are matched to files by index, so the i-th one is expected at y -40 * (i +
            // 1), e.g. -120 for the third.
            Assert.Equal(-40 * (i + 1), buttons[i].GetComponent<RectTransform>().anchoredPosition.y);
        }
        Assert.Equal(-80, GameObject.Find("CustomLevelList").GetComponent<RectTransform>().offsetMin.y);
    }

    [Fact]
    public void J5_ChoosingALevelShowsItsNameOnThePanel()
    {
        CustomLevelPanel customLevelPanel = OpenMenu(2);
        Assert.Equal("Please choose a level or create a new one", customLevelPanel.levelChosenText.text);

        Button("Level 2").ChooseLevel();
        // ChooseLevel sets only the panel's name and path fields, so the text is read after a
        // frame.
        Engine.Frame(0.02f);

        Assert.Equal("Level 2", customLevelPanel.levelChosenText.text);
        Assert.Equal(Path.Combine(folder, "Level 2.txt"), customLevelPanel.levelChosenPath);
    }

    [Theory]
    [InlineData("play", "Level 1", "CustomMapPlay")]
    [InlineData("edit", "Level 1", "MapBuilderStaging")]
    [InlineData("new", "New map", "MapBuilderStaging")]
    public void J6_PlayEditAndCreateStoreTheLevelAndLoadTheSceneOnceFadedOut(string command, string stored, string scene)
    {
        CustomLevelPanel customLevelPanel = OpenMenu(1);
        // PlayerPrefs is static and outlives earlier tests, so the key is emptied first.
        PlayerPrefs.SetString("ChosenCustomLevel", "");
        System.Action click = command == "play" ? customLevelPanel.PlayChosenCustomLevel
            : command == "edit" ? customLevelPanel.EditCustomLevel : customLevelPanel.CreateCustomLevel;
        if (command != "new")
        {
            click();
            Scenes.RunFrames(2);
            Assert.Equal(("", "CustomLevelMenu"), (PlayerPrefs.GetString("ChosenCustomLevel"), Application.loadedLevelName));
            Button("Level 1").ChooseLevel();
        }

        click();
        // With Fading's default fadeTime of 1 s, a fade out lifts alpha by 0.02 a frame and
        // reaches 1 after about 50 frames, between the 0.9 s check and the 1.1 s one.
        Scenes.RunFrames(0.9f);
        Assert.Equal(("CustomLevelMenu", stored), (Application.loadedLevelName, PlayerPrefs.GetString("ChosenCustomLevel")));
        Scenes.RunFrames(0.2f);
        Assert.Equal((scene, 1f), (Application.loadedLevelName, GameObject.Find("FadeOverlay").GetComponent<CanvasGroup>().alpha));
    }

    [Fact]
    public void J7_CustomMapPlayBuildsTheSavedLevel()
    {
        Application.persistentDataPath = folder;
        File.WriteAllText(Path.Combine(folder, "Saved.txt"), level);
        PlayerPrefs.SetString("ChosenCustomLevel", "Saved");
        Scenes.CustomMapPlay();
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);

        Map map = Object.FindObjectOfType<Map>();
        Assert.Equal(("1", "4"), (map.MapArray[0, 0], map.MapArray[12, 12]));
        foreach (string tile in new[] { "Brick4(Clone)", "Grass(Clone)", "Water(Clone)", "Cement4(Clone)", "Flag(Clone)", "BrickCity(Clone)", "MapBackground(Clone)" })
        {
            Assert.Single(LevelTests.Named(tile));
        }
        // x 11 = 12 * 0.88 + 0.44 and y -10.12 = 0.44 - 12 * 0.88, the cell in column 12, row 12,
        // where the level's last character sits.
        LevelTests.AssertAt(11f, -10.12f, LevelTests.Named("Cement4(Clone)")[0]);
    }

    [Fact]
    public void J8_FileNameFieldShowsTheChosenLevelAsItsPlaceholder()
    {
        PlayerPrefs.SetString("ChosenCustomLevel", "Level 3");
        FileNameField fileNameField = Scenes.MapBuilderStaging();
        Engine.Frame(0.02f);

        Assert.Equal("Level 3", fileNameField.placeHolderTextField.text);
    }
}
