/// <summary>
/// controls in which update loop tweens are processed
/// </summary>
public enum GoUpdateType
{
    /// <summary>
    /// Update is 0, so tweens default to the Update loop.
    /// </summary>
    Update,
    LateUpdate,
    FixedUpdate,
    TimeScaleIndependentUpdate
}
