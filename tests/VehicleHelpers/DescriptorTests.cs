/*
 * Checks the vehicle descriptor components: the wheels descriptor's validation messages and wheel
 * listing, the wiper descriptor's need for at least one wiper, the front/back split of wheel
 * pivots by name, and the default names and angle ranges of rearview mirrors. The last test builds
 * two networked vehicles, one with authority and one without, and moves rigidbody state between
 * their child-sync components through a NetworkWriter and a NetworkReader.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using VehicleDynamics;
using Xunit;

namespace Tests.VehicleHelpers;

public class DescriptorTests
{
    /// <summary>
    /// Builds an axle with a left and right wheel; its unique wheel stays unset.
    /// </summary>
    private static WheelsDescriptor.Axle Pair(int index, Transform left, Transform right)
    {
        var axle = new WheelsDescriptor.Axle { index = index };
        axle.leftWheel.wheel = left;
        axle.rightWheel.wheel = right;
        return axle;
    }

    [Fact]
    public void WheelsDescriptorValidatesAndListsWheels()
    {
        Host.NewScene("wheels");
        var d = new GameObject("Car").AddComponent<WheelsDescriptor>();
        Transform fl = new GameObject("FL").transform, fr = new GameObject("FR").transform, rear = new GameObject("R").transform;

        // An empty axle list fails validation with its own message.
        Assert.False(d.ValidateDescriptor());
        Assert.Equal("Axle list is in Wheels descriptor is empty. Please fill", d.ValidateMsg);

        var unique = new WheelsDescriptor.Axle { index = 1 };
        unique.uniqueWheel.wheel = rear;
        // One paired axle and one axle with a unique wheel; the wheels come out in axle order,
        // left then right then unique.
        d.axles = new List<WheelsDescriptor.Axle> { Pair(0, fl, fr), unique };
        Assert.True(d.ValidateDescriptor());
        Assert.Equal(string.Empty, d.ValidateMsg);
        Assert.Equal(new[] { fl, fr, rear }, d.GetAllTransformWheels());

        // The same transform on both sides counts as a duplicate, and the message names the axle
        // index.
        d.axles[0] = Pair(0, fl, fl);
        Assert.False(d.ValidateDescriptor());
        Assert.Equal("Null or Duplicated wheel in axle: 0. Please check", d.ValidateMsg);

        // An axle with no wheel set at all fails with the same null-or-duplicate message.
        d.axles = new List<WheelsDescriptor.Axle> { Pair(0, fl, fr), new WheelsDescriptor.Axle { index = 1 } };
        Assert.False(d.ValidateDescriptor());
        Assert.Equal("Null or Duplicated wheel in axle: 1. Please check", d.ValidateMsg);

        // The indices {1, 0} are a complete set but sit out of list order, and validation rejects
        // index 1 at position 0.
        d.axles = new List<WheelsDescriptor.Axle> { Pair(1, fl, fr), Pair(0, fl, fr) };
        Assert.False(d.ValidateDescriptor());
        Assert.Equal("Axle index:1 is incorrect. Maybe is duplicated. Index needs to be [0, Count of Axles - 1]", d.ValidateMsg);
    }

    [Fact]
    public void WiperDescriptorNeedsWipers()
    {
        Host.NewScene("wipers");
        var d = new GameObject("Car").AddComponent<WiperDescriptor>();
        Assert.False(d.ValidateDescriptor());
        Assert.Equal("There is no wipers attached to Wiper Descriptor. Please fill", d.ValidateMsg);
        // A default Wiper is enough to pass, so the check shown here concerns only an empty list.
        d.wipers = new List<WiperDescriptor.Wiper> { new WiperDescriptor.Wiper() };
        Assert.True(d.ValidateDescriptor());
        Assert.Equal(string.Empty, d.ValidateMsg);
    }

    [Fact]
    public void PivotsAreSortedByFrontWheelName()
    {
        Host.NewScene("pivots");
        var d = new GameObject("Wheels").AddComponent<WheelsPivotDescriptor>();
        // "Wheel_FL", "pivot_wheel_fr" and "Wheel_F" must end up front, and "Wheel_BL" and
        // "Wheel_RR" back, so a lowercase name and a name without a side letter are also matched.
        var names = new[] { "Wheel_FL", "Wheel_BL", "pivot_wheel_fr", "Wheel_RR", "Wheel_F" };
        var t = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            t[i] = new GameObject(names[i]).transform;
            d.TransformPivots.Add(new VehicleTextureDescriptor.MyList { TransformPivot = t[i] });
        }

        d.SetWheelsFrontBack();
        // Called twice so the assertions show that the lists are rebuilt, not appended to.
        d.SetWheelsFrontBack();
        Assert.Equal(new[] { t[0], t[2], t[4] }, d.FrontWheels);
        Assert.Equal(new[] { t[1], t[3] }, d.BackWheels);
    }

    [Fact]
    public void RearviewDefaultsNameEachMirrorAndSetTheAngleRanges()
    {
        var s = new RearviewSetting.Settings();
        s.rearviewList.Add(new RearviewSetting.Rearview { name = "x" });
        s.rearviewList.Add(new RearviewSetting.Rearview());
        // Default names are based on the index and replace even the existing name "x".
        s.SetDefaultValues();
        Assert.Equal("Rearview 0", s.rearviewList[0].name);
        Assert.Equal("Rearview 1", s.rearviewList[1].name);
        var r = s.rearviewList[1];
        Assert.Equal((new Vector3(-3, -3, 0), new Vector3(3, 3, 0)), (r.rearviewCorrectAngles.minValue, r.rearviewCorrectAngles.maxValue));
        Assert.Equal((new Vector3(-6, -10, 0), new Vector3(7, 9, 0)), (r.rearviewRandomCapAngles.minValue, r.rearviewRandomCapAngles.maxValue));
    }

    // A vehicle root with its network identity and the child sync, the rigidbody on a child.
    private static (VehicleRigidbodyChildSync, Rigidbody) SyncedVehicle(string name, bool authority)
    {
        // The root carries the NetworkIdentity and the sync component, while the rigidbody sits on
        // a child, so synced state must land on the child only.
        var root = new GameObject(name);
        var identity = root.AddComponent<NetworkIdentity>();
        identity.localPlayerAuthority = true;
        // The role flags are flipped by authority, giving one side that writes state and one that
        // receives it.
        Host.SetNetworkRole(identity, !authority, true, authority);
        var body = new GameObject("Body").AddComponent<Rigidbody>();
        body.transform.SetParent(root.transform);
        var sync = root.AddComponent<VehicleRigidbodyChildSync>();
        // The sync component reads its rigidbody from the private "child" field, which is set by
        // reflection here.
        typeof(VehicleRigidbodyChildSync).GetField("child", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sync, body);
        return (sync, body);
    }

    [Fact]
    public void ChildRigidbodyWrittenByAuthorityIsAppliedOnTheOtherSide()
    {
        Host.NewScene("sync");
        var (local, localBody) = SyncedVehicle("Local", true);
        var (remote, remoteBody) = SyncedVehicle("Remote", false);
        Host.Step();

        localBody.position = new Vector3(1, 2, 3);
        localBody.rotation = Quaternion.Euler(0, 45, 0);
        localBody.velocity = new Vector3(4, 0, 0);
        localBody.angularVelocity = new Vector3(0, 1, 0);
        var writer = new NetworkWriter();
        // A true result means the authority wrote state into the writer.
        Assert.True(local.OnSerialize(writer, false));
        remote.OnDeserialize(new NetworkReader(writer), false);

        Assert.Equal((new Vector3(1, 2, 3), Quaternion.Euler(0, 45, 0)), (remoteBody.position, remoteBody.rotation));
        Assert.Equal((new Vector3(4, 0, 0), new Vector3(0, 1, 0)), (remoteBody.velocity, remoteBody.angularVelocity));
        // The remote root stays at the origin because only the child body receives the state.
        Assert.Equal(Vector3.zero, remote.transform.position);

        // The authority keeps its own state after the initial one.
        remoteBody.position = new Vector3(9, 9, 9);
        writer = new NetworkWriter();
        remote.OnSerialize(writer, false);
        local.OnDeserialize(new NetworkReader(writer), false);
        // The authority ignores the non-authority's serialized state, so its body stays at (1, 2,
        // 3).
        Assert.Equal(new Vector3(1, 2, 3), localBody.position);
    }
}
