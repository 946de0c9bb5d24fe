/// <summary>
/// A board cell; its value equality lets it key GameManager.obstacles.
/// </summary>
[System.Serializable]
public struct Coordinate
{
	public int x;
	public int y;

	public Coordinate(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
