using UnityEngine;
using VehicleDynamics;

/// <summary>
/// IVehicleReliant.
/// </summary>
public interface IVehicleReliant
{
	/// <summary>
	/// Hands the vehicle to components that depend on it.
	/// </summary>
	void SetVehicle(Vehicle vehicle);
}
