/// <summary>
/// Represents the current state of a tween
/// </summary>
public enum GoTweenState
{
    /// <summary>
    /// Running is 0, so a field left unset reads Running.
    /// </summary>
    Running,
    Paused,
    Complete,
    Destroyed
}
