using CardGameTypes;

/// <summary>
/// A place on the board: x from left to right, y from bottom to top.
/// </summary>
public class CG_Slot
{
	public CG_Slot(int a_x, int a_y)
	{
		x = a_x;
		y = a_y;
	}

	public int x { get; private set; }
	public int y { get; private set; }

	/// <summary>
	/// The slot next to this one; it may lie off the board.
	/// </summary>
	public CG_Slot GetNeighbourSlot(Direction a_direction)
	{
		switch (a_direction)
		{
			case Direction.TOP:
				return new CG_Slot(x, y + 1);
			case Direction.RIGHT:
				return new CG_Slot(x + 1, y);
			case Direction.BOTTOM:
				return new CG_Slot(x, y - 1);
			default:
				return new CG_Slot(x - 1, y);
		}
	}

	public bool IsValid()
	{
		return x >= 0 && x < Constants.BOARD_WIDTH && y >= 0 && y < Constants.BOARD_HEIGHT;
	}

	public bool IsEqualTo(CG_Slot a_slot)
	{
		return a_slot.x == x && a_slot.y == y;
	}
}
