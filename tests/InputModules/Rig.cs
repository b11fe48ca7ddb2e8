using System.Reflection;
using Rewired;
using TellaDor.Services;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.Input;
using VehiclePhysics;

namespace Tests.InputModules
{
    // A scene with the Rewired input service and a vehicle of real parts (physics, Vehicle, the
    // interior components on its root) running the given input modules.
    internal class Rig
    {
        public GameObject root;
        public VehicleBase physics;
        public Vehicle vehicle;

        public static Rig Build(params BaseInputModule[] modules) => Build<VehicleBase>(modules);

        public static Rig Build<TPhysics>(params BaseInputModule[] modules) where TPhysics : VehicleBase
        {
            Host.NewScene("input modules");
            RewiredHost.Reset();
            new GameObject("Input").AddComponent<RewiredInputService>();
            var r = new Rig { root = new GameObject("Vehicle") };
            r.physics = r.root.AddComponent<TPhysics>();
            r.vehicle = r.root.AddComponent<Vehicle>();
            r.vehicle.inputModules.AddRange(modules);
            return r;
        }

        // Runs frames; the scripts' messages must not have thrown.
        public static void Step(int frames = 1)
        {
            Host.Step(frames);
            Xunit.Assert.Empty(Host.errors);
        }

        public T Add<T>() where T : Component => root.AddComponent<T>();

        public static void Button(int action, bool pressed) => RewiredHost.SetButton(0, action, pressed);

        public static void Axis(int action, float value) => RewiredHost.SetAxis(0, action, value);

        public int In(int id) => physics.data.Get(Channel.Input, id);

        public void Vehicle(int id, int value) => physics.data.Set(Channel.Vehicle, id, value);

        // Sets a serialized field as the scene file would.
        public static T Set<T>(T target, string field, object value)
        {
            MotorbikeScene.Set(target, field, value);
            return target;
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
