/*
 * Points each BindLocalRotation under the vehicle at the triangle transform of the
 * TriangleJointDescriptor at the same index in the model's hierarchy order. The two are paired by
 * position only.
 */
using UnityEngine;
using EdyCommonTools;

public static class TriangleJointHandler
{
    public static void Setup(VehiclePhysics.VehicleBase vehicle, GameObject model)
    {
        TriangleJointDescriptor[] triangleJoints = model.GetComponentsInChildren<TriangleJointDescriptor>();
        BindLocalRotation[] invertedUpdateRotations = vehicle.GetComponentsInChildren<BindLocalRotation>();

        // A count mismatch is logged, but pairing still runs up to the shorter array. For example,
        // 3 descriptors and 2 bindings pair the first two and leave the third unbound.
        if(triangleJoints.Length != invertedUpdateRotations.Length)
        {
            Debug.LogError("BindLocalRotation must have the same number of appearances as TriangleJointDescriptor.");
        }

        for (int i = 0; i < triangleJoints.Length && i < invertedUpdateRotations.Length; i++)
        {
            var triangleJoint = triangleJoints[i];
            var invertedUpdateRotation = invertedUpdateRotations[i];
            invertedUpdateRotation.targets = new Transform[] { triangleJoint.triangle };
        }
    }
}
