/*
 * Covers vehicle helpers that run with a vehicle built from a Rigidbody, a VehicleBase and a
 * Vehicle: rollover torque by roll angle, a databus spy that reads or writes a channel, loading of
 * steering wheel settings from a file named after the vehicle, inertia matching between a vehicle
 * and a trailer, and the binding of triangle joints in hierarchy order. Most tests change state
 * and then call Host.Step so the components' update code runs before the assertions.
 */
using System.IO;
using System.Linq;
using EdyCommonTools;
using UnityEngine;
using VehicleDynamics;
using VehicleFactory;
using VehiclePhysics;
using Xunit;

namespace Tests.VehicleHelpers;

public class VehicleJobTests
{
    /// <summary>
    /// Components are added in this order so the Rigidbody exists before VehicleBase and Vehicle.
    /// </summary>
    private static VehicleBase NewVehicle(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<Rigidbody>();
        var vb = go.AddComponent<VehicleBase>();
        go.AddComponent<Vehicle>();
        return vb;
    }

    private static Vector3 RolloverTorque(VehicleBase vb)
    {
        // Picks the single relative torque applied in acceleration mode; SingleOrDefault gives a
        // zero vector when none was applied.
        var t = vb.cachedRigidbody.appliedForces.SingleOrDefault(f => f.relativeTorque && f.mode == ForceMode.Acceleration);
        return t.value;
    }

    [Fact]
    public void RolloverPushesAlongTheRollOnlyAtOrPastMaxRoll()
    {
        Host.NewScene("rollover");
        var vb = NewVehicle("Truck");
        new GameObject("Rollover").AddComponent<RolloverGenerator>().transform.SetParent(vb.transform);

        // Yawed and pitched: only the roll about the forward axis counts.
        vb.transform.localRotation = Quaternion.Euler(25, 90, 8);
        Host.Step();
        // A roll of 8° applies no torque.
        Assert.Equal(Vector3.zero, RolloverTorque(vb));
        vb.transform.localRotation = Quaternion.Euler(25, 90, -12);
        Host.Step();
        // A roll of -12° pushes with (0, 0, -3), and a roll of 40° below pushes with (0, 0, 3):
        // the sign follows the roll's direction while the magnitude stays 3.
        Assert.Equal(new Vector3(0, 0, -3), RolloverTorque(vb));
        vb.transform.localRotation = Quaternion.Euler(-30, 200, 40);
        Host.Step();
        Assert.Equal(new Vector3(0, 0, 3), RolloverTorque(vb));
    }

    [Fact]
    public void DatabusSpyReadsOrWritesItsChannelEachVehicleUpdate()
    {
        Host.NewScene("spy");
        var vb = NewVehicle("Truck");
        var spy = new GameObject("Spy").AddComponent<DatabusSpy>();
        spy.transform.SetParent(vb.transform);
        spy.channel = Channel.Vehicle;
        spy.id = VehicleData.EngineRpm;
        vb.data.Set(Channel.Vehicle, VehicleData.EngineRpm, 1500);
        Host.Step();
        // In the default read mode the spy copies the channel value and its write field stays at
        // -1.
        Assert.Equal(1500, spy.read);
        Assert.Equal(-1, spy.write);

        spy.mode = DatabusSpy.Mode.Write;
        spy.write = 900;
        Host.Step();
        Assert.Equal(900, vb.data.Get(Channel.Vehicle, VehicleData.EngineRpm));
        // In write mode the value is pushed into the databus and read is reset to -1.
        Assert.Equal(-1, spy.read);
    }

    [Theory]
    [InlineData("Truck Sound Variant")]
    [InlineData("Truck")]
    public void FactoryLoadsWheelSettingsFileNamedAfterTheCleanedVehicle(string prefabName)
    {
        Host.NewScene("simucube");
        string oldData = Host.dataPath;
        Host.dataPath = Path.Combine(Path.GetTempPath(), "vh-simucube-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            var prefab = NewVehicle(prefabName);
            var wheelGo = new GameObject("Wheel");
            wheelGo.transform.SetParent(prefab.transform);
            wheelGo.AddComponent<JALTALOR_VPWheelDeviceInput>();
            prefab.gameObject.AddComponent<SimucubeFileSettingsComponent>();
            Host.AddResource("truck", prefab.gameObject);
            Host.Step();
            IVehicleFactory factory = new VehicleFactoryService();

            // No file yet: the wheel keeps its values.
            Assert.Equal(900f, factory.Create(prefab.gameObject, null).GetComponentInChildren<JALTALOR_VPWheelDeviceInput>().degreesOfRotation);

            string dir = Path.Combine(Host.dataPath, "configuration", "SimucubeSettings");
            Directory.CreateDirectory(dir);
            // JSON settings for the wheel, which the next Create must apply.
            File.WriteAllText(Path.Combine(dir, "Truck.txt"), "{\"degreesOfRotation\":540,\"forceFeedbackGain\":0.6}");
            var wheel = factory.Create(prefab.gameObject, null).GetComponentInChildren<JALTALOR_VPWheelDeviceInput>();
            Assert.Equal((540f, 0.6f), (wheel.degreesOfRotation, wheel.forceFeedbackGain));
        }
        finally
        {
            Directory.Delete(Host.dataPath, true);
            Host.dataPath = oldData;
        }
    }

    [Fact]
    public void MatchInertiaScalesOtherInertiaByMassRatioAndFactor()
    {
        Host.NewScene("inertia");
        var vb = NewVehicle("Truck");
        var trailer = NewVehicle("Trailer");
        var match = vb.gameObject.AddComponent<VehiclePhysics.Utility.MatchInertia>();
        match.matchInertiaFactor = 0.5f;
        vb.cachedRigidbody.mass = 1000;
        vb.cachedRigidbody.inertiaTensor = new Vector3(0, 300, 400);
        vb.cachedRigidbody.isKinematic = true;
        trailer.cachedRigidbody.mass = 2000;
        trailer.cachedRigidbody.inertiaTensor = new Vector3(2, 0, 0);

        // The expected (500, 0, 0) keeps the trailer's x-only axis; its length equals the truck
        // tensor's length of 500 (from 300 and 400) times the mass ratio 2000/1000 times the
        // factor 0.5.
        MatchInertiaHandler.Setup(vb, trailer);

        Assert.Same(trailer.cachedRigidbody, match.otherRigidbody);
        // Setup leaves the truck kinematic.
        Assert.True(vb.cachedRigidbody.isKinematic);
        Assert.Equal(new Vector3(500, 0, 0), trailer.cachedRigidbody.inertiaTensor);
    }

    [Fact]
    public void TriangleJointsBindInHierarchyOrder()
    {
        Host.NewScene("joints");
        var vb = NewVehicle("Excavator");
        var model = new GameObject("Model");
        var binds = new BindLocalRotation[2];
        var triangles = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            binds[i] = new GameObject("Bind" + i).AddComponent<BindLocalRotation>();
            binds[i].transform.SetParent(vb.transform);
            var joint = new GameObject("Joint" + i).AddComponent<TriangleJointDescriptor>();
            joint.transform.SetParent(model.transform);
            joint.triangle = triangles[i] = new GameObject("Triangle" + i).transform;
        }

        // Each BindLocalRotation under the vehicle is paired with the joint at the same position
        // under the model.
        TriangleJointHandler.Setup(vb, model);
        Assert.Equal(new[] { triangles[0] }, binds[0].targets);
        Assert.Equal(new[] { triangles[1] }, binds[1].targets);

        binds[1].transform.localRotation = Quaternion.Euler(0, 0, 30);
        Host.Step();
        // After a step the bind copies its local rotation onto the paired triangle.
        Assert.True(Quaternion.Euler(0, 0, 30) == triangles[1].localRotation);
    }
}
