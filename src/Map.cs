/*
 * Holds a level grid of one-character strings and builds the scene from it. Each nonzero digit
 * becomes a brick, grass, water or cement tile, and a background, four borders, a flag and a brick
 * city are added. With a TextAsset assigned, Awake reads the grid and builds everything at once.
 * Without one, Awake only allocates a 13×13 grid, which the caller fills before calling the Create
 * methods. While cementCityTimer is positive, Update shows a cement city instead of the brick one.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    /// <summary>
    /// Indexed [row, column], and "0" marks an empty cell.
    /// </summary>
    public string[,] MapArray;
    public int maxColumn;
    public int maxRow;
    public TextAsset mapData;
    /// <summary>
    /// Public, so setting it above zero shows the cement city for that many seconds of frame time.
    /// </summary>
    public float cementCityTimer;
    /// <summary>
    /// Records which city is shown, so that each swap happens once per timer run rather than every
    /// frame.
    /// </summary>
    bool isBrick = true;

    // When the game starts
    void Awake()
    {
        if (mapData == null)
        {
            MapArray = new string[13, 13];
            maxColumn = 13;
            maxRow = 13;
        }
        if (mapData != null)
        {
            SetMapArrayFromTextFile();
        }
        if (mapData != null)
        {
            CreateGameMap();
            CreateBackGround();
            CreateBorder();
            CreateCity();
        }
    }

    /// <summary>
    /// On the first frame with time left the city turns to cement; on the first frame after the
    /// timer reaches zero or below, it turns back.
    /// </summary>
    void Update()
    {
        if (cementCityTimer > 0.0f)
        {
            cementCityTimer -= Time.deltaTime;
            if (isBrick)
            {
                SwapBrickToCement();
                isBrick = false;
            }
        }
        else if (cementCityTimer <= 0.0f && !isBrick)
        {
            SwapCementToBrick();
            isBrick = true;
        }
    }

    public void SetMapArrayFromTextFile()
    {
        // Trailing line breaks are trimmed so that no empty last row is counted, and all three
        // line-ending forms are split on. For example, "12\r\n34\r\n" gives ["12","34"], so the
        // grid is 2 by 2.
        string[] lines = mapData.text.TrimEnd('\r', '\n').Split(new string[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None);
        if (lines != null)
        {
            // The width comes from the first line, so every other line must be at least that long
            // or the indexing below throws.
            maxColumn = lines[0].Length;
            maxRow = lines.Length;
            MapArray = new string[maxRow, maxColumn];

            for (int i = 0; i < maxRow; i++)
            {
                for (int j = 0; j < maxColumn; j++)
                {
                    MapArray[i, j] = lines[i][j].ToString();
                }
            }
        }
        else { Debug.LogError("Map data is empty!"); }
    }

    // Construct the game map based on the generated map array
    public void CreateGameMap()
    {
        for (int i = 0; i < maxRow; i++)
        {
            for (int j = 0; j < maxColumn; j++)
            {
                // Points take (column, row), so x is j and y is i. Every non-"0" cell must parse
                // as an int, and numbers without a case below create nothing.
                if (MapArray[i, j] != "0")
                {
                    CreateTileObject(int.Parse(MapArray[i, j]), new Point(j, i));
                }
            }
        }
    }

    // Create a tile at the sent point, using an interger as its tile type
    public void CreateTileObject(int tileType, Point pointPosition)
    {
        // Prefabs are loaded from Resources by name: 1 brick, 2 grass, 3 water, 4 cement.
        switch (tileType)
        {
            case 1: // Create Brick Tile
                GameObject brickTile = Instantiate(Resources.Load("Brick4", typeof(GameObject)),
                                                   PointToPosition.ConvertPointToPosition(pointPosition),
                                                   transform.rotation) as GameObject;
                brickTile.transform.SetParent(transform);
                break;
            case 2: // Create Grass Tile
                GameObject grassTile = Instantiate(Resources.Load("Grass", typeof(GameObject)),
                                                   PointToPosition.ConvertPointToPosition(pointPosition),
                                                   transform.rotation) as GameObject;
                grassTile.transform.SetParent(transform);
                break;
            case 3: // Create Water Tile
                GameObject waterTile = Instantiate(Resources.Load("Water", typeof(GameObject)),
                                                   PointToPosition.ConvertPointToPosition(pointPosition),
                                                   transform.rotation) as GameObject;
                waterTile.transform.SetParent(transform);
                // Water checks each neighbour that lies inside the grid: a water neighbour extends
                // this tile toward it, and anything else gets a connector on that side. On a grid
                // edge that side gets neither, so water in row 0 skips the up check.
                if (pointPosition.y > 0)
                {
                    if (MapArray[pointPosition.y - 1, pointPosition.x] == "3")
                    {
                        waterTile.GetComponent<Water>().ExpandUp();
                    }
                    else
                    {
                        waterTile.GetComponent<Water>().CreateWaterConnectorUp();
                    }
                }
                if (pointPosition.y < maxRow - 1)
                {
                    if (MapArray[pointPosition.y + 1, pointPosition.x] == "3")
                    {
                        waterTile.GetComponent<Water>().ExpandDown();
                    }
                    else
                    {
                        waterTile.GetComponent<Water>().CreateWaterConnectorDown();
                    }
                }
                if (pointPosition.x > 0)
                {
                    if (MapArray[pointPosition.y, pointPosition.x - 1] == "3")
                    {
                        waterTile.GetComponent<Water>().ExpandLeft();
                    }
                    else
                    {
                        waterTile.GetComponent<Water>().CreateWaterConnectorLeft();
                    }
                }
                if (pointPosition.x < maxColumn - 1)
                {
                    if (MapArray[pointPosition.y, pointPosition.x + 1] == "3")
                    {
                        waterTile.GetComponent<Water>().ExpandRight();
                    }
                    else
                    {
                        waterTile.GetComponent<Water>().CreateWaterConnectorRight();
                    }
                }
                break;
            case 4: // Create Concrete Tile
                GameObject concreteTile = Instantiate(Resources.Load("Cement4", typeof(GameObject)),
                                                   PointToPosition.ConvertPointToPosition(pointPosition),
                                                   transform.rotation) as GameObject;
                concreteTile.transform.SetParent(transform);
                break;
            default:
                break;
        }
    }

    public void CreateBackGround()
    {
        // Placed at a fixed spot at depth 10, whatever the grid size.
        GameObject mapBackground = Instantiate(Resources.Load("MapBackground", typeof(GameObject)),
                                          new Vector3(5.72f, -4.84f, 10), transform.rotation) as GameObject;
        mapBackground.transform.SetParent(transform);
    }

    public void CreateBorder()
    {
        // Border positions scale with the grid at 0.44 per unit. For 13×13 the top sits at (5.72,
        // 1.1), the bottom at y -10.78, and the left and right borders, turned 90°, at y -4.84
        // with x -0.22 and 11.66.
        GameObject borderTop = Instantiate(Resources.Load("Border", typeof(GameObject)),
                                          new Vector3(maxColumn * 0.44f, 1.1f, 1), transform.rotation) as GameObject;
        borderTop.transform.SetParent(transform);
        GameObject borderBottom = Instantiate(Resources.Load("Border", typeof(GameObject)),
                                          new Vector3(maxColumn*0.44f, -maxRow*0.44f*2.0f+ 0.66f, 1), transform.rotation) as GameObject;
        borderBottom.transform.SetParent(transform);
        GameObject borderLeft = Instantiate(Resources.Load("Border", typeof(GameObject)),
                                          new Vector3(-0.22f, -maxRow*0.44f + 0.88f, 1), Quaternion.Euler(0, 0, 90)) as GameObject;
        borderLeft.transform.SetParent(transform);
        GameObject borderRight = Instantiate(Resources.Load("Border", typeof(GameObject)),
                                          new Vector3(maxColumn * 0.44f * 2.0f + 0.22f, -maxRow*0.44f + 0.88f, 1), Quaternion.Euler(0, 0, 90)) as GameObject;
        borderRight.transform.SetParent(transform);
    }

    public void CreateCity()
    {
        // The flag goes in the middle column of the bottom row and the city one row above it. With
        // 13 columns, (13-1)/2 is column 6, so the flag is at row 12 and the city at row 11. With
        // an even width, integer division puts both left of centre.
        GameObject cityFlag = Instantiate(Resources.Load("Flag", typeof(GameObject)),
                                          PointToPosition.ConvertPointToPosition(new Point((maxColumn - 1) / 2, maxRow - 1)),
                                          transform.rotation) as GameObject;
        cityFlag.transform.SetParent(transform);
        // Not parented to the map; the swap methods find it by its default "(Clone)" instance
        // name.
        Instantiate(Resources.Load("BrickCity", typeof(GameObject)),
                   PointToPosition.ConvertPointToPosition(new Point((maxColumn - 1) / 2, maxRow - 2)),
                   transform.rotation);
    }

    public void SwapBrickToCement()
    {
        // GameObject.Find returns only an active object with this name, and the replacement city
        // takes the same cell.
        Destroy(GameObject.Find("BrickCity(Clone)"));
        Instantiate(Resources.Load("CementCity", typeof(GameObject)),
           PointToPosition.ConvertPointToPosition(new Point((maxColumn - 1) / 2, maxRow - 2)),
           transform.rotation);
    }

    public void SwapCementToBrick()
    {
        Destroy(GameObject.Find("CementCity(Clone)"));
        Instantiate(Resources.Load("BrickCity", typeof(GameObject)),
           PointToPosition.ConvertPointToPosition(new Point((maxColumn - 1) / 2, maxRow - 2)),
           transform.rotation);
    }

    private void CreateGradientBackground()
    {
        // Sits at depth 15, behind the map background at depth 10.
        Instantiate(Resources.Load("GradientBackground", typeof(GameObject)), new Vector3(5.28f, -4.84f, 15.0f),
            transform.rotation);
    }
}
