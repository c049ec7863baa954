/// <summary>
/// defines the type of smoothing used for all GoSpline Tweens
/// </summary>
public enum GoSmoothingType
{
    /// <summary>
    /// Lerp is 0, so an unset field uses Lerp.
    /// </summary>
    Lerp,
    Slerp
}
