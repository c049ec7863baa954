/// <summary>
/// determines the lookAt mode of GoSpline Tweens
/// </summary>
public enum GoLookAtType
{
    /// <summary>
    /// None is 0, so an unset field means no lookAt.
    /// </summary>
    None,

    /// <summary>
    /// looks at the next path node
    /// </summary>
    NextPathNode,

    /// <summary>
    /// looks at the (optional) lookAtTransform
    /// </summary>
    TargetTransform
}
