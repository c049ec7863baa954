/// <summary>
/// Specifies what to do when an identical property is added to a tween while another running tween
/// already contains it.
/// </summary>
public enum GoDuplicatePropertyRuleType
{
    /// <summary>
    /// default. all properties are added to the tween regardless of whether or not duplicates exist.
    /// </summary>
    None,

    /// <summary>
    /// all running tweens containing the property have the property removed.
    /// </summary>
    RemoveRunningProperty,

    /// <summary>
    /// the property being added is not added.
    /// </summary>
    DontAddCurrentProperty
}
