/// <summary>
/// Mirror modes stored in a single byte, with None as the zero default.
/// </summary>
public enum EMirror : byte
{
    None = 0,
    Left = 1,
    LeftExtend = 2,
    Center = 3,
    Right = 4,
    RightExtend = 5,
}
