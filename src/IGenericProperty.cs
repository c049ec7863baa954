/// <summary>
/// all objects that use GoTweenProperty must implement this interface. it contains a convenient propertyName field
/// that is used to create the correct GoTweenProperty for tweening.
/// </summary>
public interface IGenericProperty
{
    /// <summary>
    /// the propertyName for the concrete IGenericProperty object
    /// </summary>
    string propertyName{ get; }
}
