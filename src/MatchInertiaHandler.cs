/*
 * Links a vehicle's MatchInertia component to another vehicle's rigidbody and rescales the other
 * rigidbody's inertia tensor from this vehicle's tensor. Setup does nothing when the vehicle has
 * no such component in its children.
 */
using TellaDor.Vehicles;
using UnityEngine;

public class MatchInertiaHandler : IUserVehicleBehaviourDeprecated
{
    public static void Setup(VehiclePhysics.VehicleBase vehicle, VehiclePhysics.VehicleBase otherVehicle)
    {
        var matchInertiaComponent = vehicle.GetComponentInChildren<VehiclePhysics.Utility.MatchInertia>();
        if (matchInertiaComponent != null)
        {
            // The kinematic flag is cleared while the reference is assigned and then set back to
            // its earlier value.
            var kinematicValue = vehicle.cachedRigidbody.isKinematic;
            vehicle.cachedRigidbody.isKinematic = false;
            matchInertiaComponent.otherRigidbody = otherVehicle.cachedRigidbody;
            vehicle.cachedRigidbody.isKinematic = kinematicValue;

            // The other vehicle's rigidbody is the one changed, since it is passed as toRigidbody.
            Match(otherVehicle.cachedRigidbody, vehicle.cachedRigidbody, matchInertiaComponent.matchInertiaFactor);
        }
    }

    static void Match(Rigidbody toRigidbody, Rigidbody fromRigidbody, float matchInertiaFactor)
    {
        // Example: a to-mass of 2000 and a from-mass of 1000 give a ratio of 2. With a from-tensor
        // length of 500 and a factor of 1, the target is 1000, so the to-tensor keeps its
        // direction and gets length 1000. The length never drops below Vector3.one.magnitude,
        // about 1.732.
        float massRatio = toRigidbody.mass / fromRigidbody.mass;
        float targetInertia = fromRigidbody.inertiaTensor.magnitude * massRatio * matchInertiaFactor;
        toRigidbody.inertiaTensor = toRigidbody.inertiaTensor.normalized * Mathf.Max(targetInertia, Vector3.one.magnitude);
    }

    public void OnUpdate()
    {
    }

    public void OnFixedUpdate()
    {
    }
}
