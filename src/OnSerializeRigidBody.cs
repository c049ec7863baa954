/// <summary>This setting defines which RigidbodyView data is sent.</summary>
public enum OnSerializeRigidBody
{
    /// <summary>Synchronizes only the velocity.</summary>
    OnlyVelocity,

    /// <summary>Synchronizes only the angular velocity.</summary>
    OnlyAngularVelocity,

    /// <summary>Synchronizes both velocity and angular velocity.</summary>
    All
}
