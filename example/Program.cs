/*
 * Drives the custom level menu from the command line. It builds the menu for FOLDER, runs one
 * frame, then prints every live level button and the panel text. It may choose the level named
 * NAME and press play, edit or new, then runs three seconds of frames and reports the scene name
 * Application recorded. A play scene is then built and run for ten seconds before live objects are
 * counted by name, and a map builder scene prints its file name placeholder.
 */
using System;
using System.Linq;
using UnityEngine;

// dotnet run --project example -- FOLDER [play NAME | edit NAME | new]
if (args.Length == 0)
{
    Console.WriteLine("usage: dotnet run --project example -- FOLDER [play NAME | edit NAME | new]");
    return 1;
}
CustomLevelPanel customLevelPanel = Scenes.CustomLevelMenu(args[0]);
Engine.Frame(0.02f);
CustomLevelButton[] levelButtons = UnityEngine.Object.FindObjectsOfType<CustomLevelButton>();
foreach (CustomLevelButton levelButton in levelButtons)
{
    Console.WriteLine($"level: {levelButton.levelNameText.text} ({levelButton.levelPath})");
}
Console.WriteLine($"panel: {customLevelPanel.levelChosenText.text}");

string command = args.Length > 1 ? args[1] : "";
// Runs before the command so play and edit see the choice; with no NAME or no match,
// FirstOrDefault gives null and nothing is chosen.
levelButtons.FirstOrDefault(b => args.Length > 2 && b.levelName == args[2])?.ChooseLevel();
if (command == "play")
{
    customLevelPanel.PlayChosenCustomLevel();
}
else if (command == "edit")
{
    customLevelPanel.EditCustomLevel();
}
else if (command == "new")
{
    customLevelPanel.CreateCustomLevel();
}
Scenes.RunFrames(3);
Console.WriteLine($"panel: {customLevelPanel.levelChosenText.text}");
if (Application.loadedLevelName == "CustomLevelMenu")
{
    Console.WriteLine("no scene loaded");
}
else
{
    Console.WriteLine($"scene loaded: {Application.loadedLevelName}");
}

if (Application.loadedLevelName == "CustomMapPlay")
{
    Scenes.CustomMapPlay();
    Scenes.RunFrames(10);
    foreach (var objects in UnityEngine.Object.FindObjectsOfType<GameObject>().GroupBy(g => g.name).OrderBy(g => g.Key))
    {
        Console.WriteLine($"{objects.Key}: {objects.Count()}");
    }
    Console.WriteLine($"enemy tanks out: {UnityEngine.Object.FindObjectsOfType<EnemyTank>().Length}, enemy lives: {InGameManager.enemyLivesCount}");
}
else if (Application.loadedLevelName == "MapBuilderStaging")
{
    FileNameField fileNameField = Scenes.MapBuilderStaging();
    Engine.Frame(0.02f);
    Console.WriteLine($"file name placeholder: {fileNameField.placeHolderTextField.text}");
}
return 0;
