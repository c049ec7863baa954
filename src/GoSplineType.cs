/// <summary>
/// defines the spline type used for GoSpline tweens
/// </summary>
public enum GoSplineType
{
    /// <summary>
    /// StraightLine is 0, so an unset field draws straight lines.
    /// </summary>
    StraightLine,
    QuadraticBezier,
    CubicBezier,
    CatmullRom
}
