/// <summary>
/// Flags selecting which transform properties a shake affects
/// </summary>
[System.Flags]
public enum GoShakeType
{
    /// <summary>
    /// Each member is a separate bit, so shakes combine with |.
    /// </summary>
    Position = 1,
    Scale = 2,
    Eulers = 4
}
