/// <summary>
/// Values are explicit and out of order: au is 5, none is 4.
/// </summary>
public enum CloudRegionCode
{
    // ReSharper disable once InconsistentNaming
    eu = 0,
    // ReSharper disable once InconsistentNaming

    us = 1,
    // ReSharper disable once InconsistentNaming

    asia = 2,
    // ReSharper disable once InconsistentNaming

    jp = 3,
    // ReSharper disable once InconsistentNaming

    au = 5,
    // ReSharper disable once InconsistentNaming

    none = 4
}
