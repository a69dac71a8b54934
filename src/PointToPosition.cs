using UnityEngine;

public class PointToPosition
{
    // Cells are 0.88 apart; column 0, row 0 is centred at (0.44, 0.44) and rows go down.
    public static Vector3 ConvertPointToPosition(Point point)
    {
        return new Vector3(point.x * 0.88f + 0.44f, 0.44f - point.y * 0.88f, 0);
    }
}
