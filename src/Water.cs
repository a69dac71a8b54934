/*
 * Adds water pieces around a water tile. Each public method picks the WaterExpand or
 * WaterConnector prefab and an angle about z. AddWaterPiece then places a copy on that side and
 * makes it a child of the tile.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public void ExpandUp()
    {
        AddWaterPiece("WaterExpand", 0);
    }

    public void ExpandDown()
    {
        AddWaterPiece("WaterExpand", 180);
    }

    public void ExpandLeft()
    {
        // Positive angles turn counterclockwise, so 90 takes the offset (0, 0.44) to (-0.44, 0),
        // the left side; -90 gives the right.
        AddWaterPiece("WaterExpand", 90);
    }

    public void ExpandRight()
    {
        AddWaterPiece("WaterExpand", -90);
    }

    public void CreateWaterConnectorUp()
    {
        AddWaterPiece("WaterConnector", 0);
    }

    public void CreateWaterConnectorDown()
    {
        AddWaterPiece("WaterConnector", 180);
    }

    public void CreateWaterConnectorLeft()
    {
        AddWaterPiece("WaterConnector", 90);
    }

    public void CreateWaterConnectorRight()
    {
        AddWaterPiece("WaterConnector", -90);
    }

    // The piece faces the side it is turned to, half a cell from the tile's centre.
    void AddWaterPiece(string pieceName, float angle)
    {
        Quaternion turn = Quaternion.Euler(0, 0, angle);
        GameObject waterPiece = Instantiate(Resources.Load(pieceName, typeof(GameObject)),
                                            transform.position + turn * new Vector3(0, 0.44f, 0),
                                            turn) as GameObject;
        waterPiece.transform.SetParent(transform);
    }
}
