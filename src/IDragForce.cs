/// <summary>
/// Interface for the data related to an aerodynamic drag force exerted in a body.
/// </summary>
public interface IDragForce
{
    #region Forces related data (read only)

    /// <summary>
    /// Unit vector of the airfoil's velocity in the body's local coordinates.
    /// </summary>
    UnityEngine.Vector3 LocalVelocity { get; }

    /// <summary>
    /// Unit vector of the resulting drag force in the body's local coordinates.
    /// </summary>
    UnityEngine.Vector3 LocalForce { get; }

    /// <summary>
    /// Magnitude of the resulting drag force in newtons.
    /// </summary>
    /// <see cref="Vector3.magnitude"/>
    float ForceMagnitude { get; }

    /// <summary>
    /// Surface area of the airfoil used to calculate the drag force.
    /// </summary>
    float Area { get; }

    /// <summary>
    /// Geometric centroid of the arifoil.
    /// </summary>
    UnityEngine.Vector3 WorldCentroid { get; }

    /// <summary>
    /// Correction angle over the local X and Y axes of the airfoil.
    /// </summary>
    UnityEngine.Vector3 AngleOfAttack { get; }

    /// <summary>
    /// Are there any isolated or 100% occluded parts of the airfoil to be considered?
    /// </summary>
    /// <remarks>
    /// If, for example, 50% of another airfoil's area is behind this one, then this value
    /// must be set to <code>true</code>.
    /// </remarks>
    bool HasOcclusion { get; }

    /// <summary>
    /// Main wind velocity of the environment affecting this airfoil.
    /// </summary>
    UnityEngine.Vector3 DragMainVelocity { get; }

    /// <summary>
    /// Multiplier activated by the potetial wind gusts of the environment.
    /// </summary>
    float DragGustModifier { get; }

    /// <summary>
    /// Potential correction multiplier for the drag forces.
    /// </summary>
    float CorrectionFactor { get; }

    /// <summary>
    /// Resulting drag force in world coordinates of the vehicle.
    /// </summary>
    UnityEngine.Vector3 Force { get; }

    /// <summary>
    /// Resulting wind velocity affecting the airfoil.
    /// </summary>
    /// <remarks>
    /// This cannot be null or default, the default value for this must be equal to the processed velocity.
    /// </remarks>
    UnityEngine.Vector3 DragFinalVelocity { get; }

    #endregion Forces related data (read only)

    #region Aerodynamic values
 
    /// <summary>
    /// Drag coefficient of the airfoil in each axis.
    /// </summary>
    UnityEngine.Vector3 DragCoefficient { get; }
    #endregion Aerodynamic values
}
