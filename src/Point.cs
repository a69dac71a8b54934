/// <summary>
/// A grid cell: x is the column, y the row, which counts downward.
/// </summary>
public class Point
{
    public int x;
    public int y;

    public Point(int column, int row)
    {
        x = column;
        y = row;
    }
}
