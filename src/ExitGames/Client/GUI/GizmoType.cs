namespace ExitGames.Client.GUI
{

    /// <summary>In Unity 5.3, the internal Gizmo class was made static. We use this small enum to support older Unity versions.</summary>
    public enum GizmoType { WireSphere, Sphere, WireCube, Cube }
}
