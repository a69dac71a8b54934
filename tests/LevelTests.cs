/*
 * Builds small maps from level text and checks where Map places tiles, border, background, flag
 * and base, how water pieces join, and how the base swaps between brick and cement over timed
 * frames. Each test builds through BuildMap, finds spawned clones with Named and checks positions
 * with AssertAt.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    public LevelTests()
    {
        // Clearing gives each test an empty scene, so Named counts only what that test spawned.
        Engine.Clear();
    }

    internal static GameObject[] Named(string name)
    {
        return Object.FindObjectsOfType<GameObject>().Where(g => g.name == name).ToArray();
    }

    internal static void AssertAt(float x, float y, GameObject gameObject)
    {
        // Three decimal places absorb float error on the 0.88 tile grid.
        Assert.Equal(x, gameObject.transform.position.x, 3);
        Assert.Equal(y, gameObject.transform.position.y, 3);
    }

    // Set up as a scene file would: mapData is in place before Awake.
    static Map BuildMap(string text)
    {
        GameObject mapObject = new GameObject("Map");
        // Inactive first so Awake waits until mapData is assigned; activating afterwards runs it.
        mapObject.SetActive(false);
        Map map = mapObject.AddComponent<Map>();
        map.mapData = new TextAsset(text);
        mapObject.SetActive(true);
        return map;
    }

    [Fact]
    public void J1_LevelTextBuildsTilesBorderBackgroundFlagAndBase()
    {
        string[] rows = Enumerable.Repeat("0000000000000", 13).ToArray();
        rows[0] = "1204000000000";
        Map map = BuildMap(string.Join("\n", rows));

        Assert.Equal((13, 13, "4"), (map.maxRow, map.maxColumn, map.MapArray[0, 3]));
        // Tiles sit 0.88 apart starting at 0.44, so column 3 lands at 0.44 + 3 × 0.88 = 3.08 and
        // row 0 at y 0.44.
        AssertAt(0.44f, 0.44f, Assert.Single(Named("Brick4(Clone)")));
        AssertAt(1.32f, 0.44f, Assert.Single(Named("Grass(Clone)")));
        AssertAt(3.08f, 0.44f, Assert.Single(Named("Cement4(Clone)")));
        Assert.Equal(map.transform, Named("Cement4(Clone)")[0].transform.parent);
        AssertAt(5.72f, -4.84f, Assert.Single(Named("MapBackground(Clone)")));
        GameObject[] border = Named("Border(Clone)");
        AssertAt(5.72f, 1.1f, border[0]);
        AssertAt(5.72f, -10.78f, border[1]);
        AssertAt(-0.22f, -4.84f, border[2]);
        AssertAt(11.66f, -4.84f, border[3]);
        // Flag is in row 12 (0.44 − 12 × 0.88 = −10.12) and the base one row above, both in column
        // 6.
        AssertAt(5.72f, -10.12f, Assert.Single(Named("Flag(Clone)")));
        AssertAt(5.72f, -9.24f, Assert.Single(Named("BrickCity(Clone)")));

        Engine.Clear();
        // CRLF endings plus a trailing newline must still give a 13 by 13 grid whose last cell is
        // "0".
        map = BuildMap(string.Join("\r\n", rows) + "\r\n");
        Assert.Equal((13, 13, "4", "0"), (map.maxRow, map.maxColumn, map.MapArray[0, 3], map.MapArray[12, 12]));
    }

    [Fact]
    public void J2_WaterExpandsTowardWaterAndConnectsToAnythingElseInsideTheGrid()
    {
        BuildMap("33\n10");

        GameObject[] waterTiles = Named("Water(Clone)");
        GameObject expand = Assert.Single(Named("WaterExpand(Clone)"), p => p.transform.parent == waterTiles[0].transform);
        AssertAt(0.88f, 0.44f, expand);
        GameObject[] connectors = Named("WaterConnector(Clone)");
        Assert.Equal(2, connectors.Length);
        // Connectors sit at y 0, midway between rows 0 and 1, under each water tile; the first
        // points down.
        AssertAt(0.44f, 0f, connectors[0]);
        Assert.Equal(-1f, connectors[0].transform.up.y, 3);
        AssertAt(1.32f, 0f, connectors[1]);
        Assert.Single(Named("WaterExpand(Clone)"), p => p.transform.parent == waterTiles[1].transform);
    }

    [Fact]
    public void J3_BaseTurnsToCementWhileTheTimerRunsThenBackToBrick()
    {
        Map map = BuildMap("000\n000\n000");
        map.cementCityTimer = 1;

        Engine.Frame(0.5f);
        Assert.Empty(Named("BrickCity(Clone)"));
        AssertAt(1.32f, -0.44f, Assert.Single(Named("CementCity(Clone)")));
        // After 1.1 s the one-second timer has run out; one more frame is stepped before brick is
        // expected back.
        Engine.Frame(0.6f);
        Engine.Frame(0.1f);
        Assert.Empty(Named("CementCity(Clone)"));
        AssertAt(1.32f, -0.44f, Assert.Single(Named("BrickCity(Clone)")));
    }
}
