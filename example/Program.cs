// The start: builds the motorbike test scene, feeds the rider's input from the options (joystick axes or
// the rig's signals, body lean as UDP tracking packets on 127.0.0.1), runs frames with Host.Step and
// prints what the scripts wrote.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BabelSystem.LowLevel;
using UnityEngine;
using VehiclePhysics;

public class Options
{
    public float throttle, frontBrake, rearBrake, steer, hbTorque, lean, screenDelta, speed, roll, rpm, impact;
    public bool ignition, babel, autosteer, trace, help, noBody, debugPanels;
    public int frames = 50, port = 5005, gear = -1;
    public string scene = "test scene";

    /// <summary>
    /// name, argument, help, setter; a new option is one more line here.
    /// </summary>
    public static readonly List<(string name, string arg, string help, Action<Options, string> set)> Table = new List<(string, string, string, Action<Options, string>)>
    {
        ("--throttle", "0..1", "throttle", (o, v) => o.throttle = F(v)),
        ("--front-brake", "0..1", "front brake lever", (o, v) => o.frontBrake = F(v)),
        ("--rear-brake", "0..1", "rear brake lever (the rig's signal; ignition needs it above 0.5)", (o, v) => o.rearBrake = F(v)),
        ("--steer", "-1..1", "handlebar steer", (o, v) => o.steer = F(v)),
        ("--hb-torque", "-1..1", "handlebar torque", (o, v) => o.hbTorque = F(v)),
        ("--lean", "deg", "rider's body lean, sent as UDP body-tracking packets", (o, v) => o.lean = F(v)),
        ("--screen-delta", "px", "rider's distance from the tracking image centre (default 0)", (o, v) => o.screenDelta = F(v)),
        ("--no-body", null, "tracking packets say no body found", (o, v) => o.noBody = true),
        ("--ignition", null, "ask for ignition (joystick button 2, or the rig's Ignition signal)", (o, v) => o.ignition = true),
        ("--gear", "n", "request manual gear n", (o, v) => o.gear = int.Parse(v, CultureInfo.InvariantCulture)),
        ("--babel", null, "Babel rig enabled: input from the rig's signals instead of the joystick", (o, v) => o.babel = true),
        ("--autosteer", null, "handlebar autosteering on", (o, v) => o.autosteer = true),
        ("--speed", "m/s", "vehicle speed (physics state set by the host)", (o, v) => o.speed = F(v)),
        ("--roll", "deg", "bike roll (physics state set by the host)", (o, v) => o.roll = F(v)),
        ("--rpm", "rpm", "engine rpm (physics state set by the host)", (o, v) => o.rpm = F(v)),
        ("--impact", "m/s", "impact speed in the first frame", (o, v) => o.impact = F(v)),
        ("--frames", "n", "frames to run (default 50, 0.02 s each)", (o, v) => o.frames = int.Parse(v, CultureInfo.InvariantCulture)),
        ("--port", "n", "body-tracking UDP port (default 5005)", (o, v) => o.port = int.Parse(v, CultureInfo.InvariantCulture)),
        ("--scene", "name", "scene name (default \"test scene\"; another name wires through VehicleDynamics.Vehicle)", (o, v) => o.scene = v),
        ("--trace", null, "print a line per frame", (o, v) => o.trace = true),
        ("--debug-panels", null, "click the debug button after the first frame and print what the debug panels show (a settings file given as the first argument is loaded by them)", (o, v) => o.debugPanels = true),
        ("--help", null, "show this help", (o, v) => o.help = true),
    };

    static float F(string v) { return float.Parse(v, CultureInfo.InvariantCulture); }

    public static Options Parse(string[] args)
    {
        var o = new Options();
        for (int i = 0; i < args.Length; i++)
        {
            // A first argument that is no option is a dynamics settings file: the debug panels load it themselves.
            if (i == 0 && !args[i].StartsWith("--"))
                continue;
            var entry = Table.Find(e => e.name == args[i]);
            if (entry.name == null)
                throw new ArgumentException("unknown option " + args[i]);
            string value = null;
            if (entry.arg != null)
            {
                if (++i >= args.Length)
                    throw new ArgumentException(entry.name + " needs " + entry.arg);
                value = args[i];
            }
            entry.set(o, value);
        }
        return o;
    }

    public static void PrintHelp()
    {
        Console.WriteLine("usage: dotnet run --project example -- [options]");
        foreach (var e in Table)
            Console.WriteLine("  {0,-24}{1}", e.name + (e.arg != null ? " " + e.arg : ""), e.help);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        Options o;
        try
        {
            o = Options.Parse(args);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException)
        {
            Console.Error.WriteLine(e.Message);
            Options.PrintHelp();
            return 2;
        }
        if (o.help)
        {
            Options.PrintHelp();
            return 0;
        }

        JALTALORBabel.Reset();
        MotorbikeScene.Handles h = MotorbikeScene.Build(o.scene, o.babel, o.port);
        DebugPanelsScene.Handles debug = o.debugPanels ? DebugPanelsScene.Add(h, System.IO.Path.Combine(Application.dataPath, "configuration")) : null;
        h.handlebarController.allowAutosteering = o.autosteer;
        SetRiderInput(o);
        SetPhysicsState(h, o);

        using (var tracker = new UdpClient())
        {
            for (int frame = 1; frame <= o.frames; frame++)
            {
                string packet = string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", o.noBody ? 0 : 1, o.lean, o.screenDelta);
                byte[] bytes = Encoding.ASCII.GetBytes(packet);
                tracker.Send(bytes, bytes.Length, "127.0.0.1", o.port);
                // Let the receiver's thread take the packet (and bind its port in the first frames).
                Thread.Sleep(frame <= 2 ? 50 : 2);
                if (frame == 2 && o.gear >= 0)
                    h.motorbike.RequestGear(o.gear);
                Host.Step();
                if (frame == 1 && debug != null)
                    debug.button.onClick.Invoke();
                if (frame == 1)
                    h.vehicle.localImpactVelocity = Vector3.zero;
                if (o.trace)
                    Console.WriteLine(Trace(h, frame));
            }
        }
        Print(h);
        if (debug != null)
            Console.WriteLine(DebugPanelsScene.Describe(debug));
        Host.Quit();
        foreach (string error in Host.errors)
            Console.WriteLine("error: " + error);
        return 0;
    }

    static void SetRiderInput(Options o)
    {
        if (o.babel)
        {
            // The rig's signals: levers 0..1, steer and handlebar torque 0..1 with 0.5 centred.
            JALTALORBabel.Values["Throttle"] = o.throttle;
            JALTALORBabel.Values["FrontBrake"] = o.frontBrake;
            JALTALORBabel.Values["Steer"] = (o.steer + 1f) * 0.5f;
            JALTALORBabel.Values["HBToque"] = (o.hbTorque + 1f) * 0.5f;
            JALTALORBabel.Values["Ignition"] = o.ignition ? 1f : 0f;
        }
        else
        {
            Host.SetAxis("Joy1Axis3", o.throttle > 0f ? o.throttle : -o.frontBrake);
            Host.SetAxis("Horizontal", o.steer);
            Host.SetAxis("Joy1Axis4", o.hbTorque);
            if (o.ignition)
                Host.SetKey(KeyCode.Joystick1Button2, true);
        }
        // The rear brake lever is wired to the rig in both modes.
        JALTALORBabel.Values["RearBrake"] = o.rearBrake;
    }

    static void SetPhysicsState(MotorbikeScene.Handles h, Options o)
    {
        h.vehicle.speed = o.speed;
        foreach (VehicleBase.WheelState ws in h.vehicle.wheelState)
        {
            ws.angularVelocity = o.speed / ws.wheelCol.radius;
            ws.verticalForce = h.rigidbody.mass * 9.81f * 0.5f;
        }
        h.frontWheel.steerAngle = o.steer * h.vehicle.maxSteerAngle;
        h.root.transform.rotation = Quaternion.Euler(0f, 0f, o.roll);
        h.vehicle.data.Set(Channel.Vehicle, VehicleData.EngineRpm, (int)(o.rpm * 1000f));
        h.vehicle.localImpactVelocity = new Vector3(o.impact, 0f, 0f);
    }

    static int In(MotorbikeScene.Handles h, int id) { return h.vehicle.data.Get(Channel.Input, id); }

    static float Signed(float euler) { return euler > 180f ? euler - 360f : euler; }

    static string Trace(MotorbikeScene.Handles h, int frame)
    {
        return string.Format(CultureInfo.InvariantCulture,
            "frame {0,3}: throttle {1} brake {2} handbrake {3} steer {4} key {5} | target roll {6:0.###} roll {7:0.###} fallen {8} | body running {9} | hb strength {10:0.###} platform pitch {11:0.###} rumble {12:0.###}",
            frame, In(h, InputData.Throttle), In(h, InputData.Brake), In(h, InputData.Handbrake), h.steerSpy.read, In(h, InputData.Key),
            h.lean.GetMotorbikeTargetRoll(), h.lean.NMotorbikeRoll, h.fallOff.IsFallOff, h.bodyTracking.IsRunning(),
            JALTALORBabel.FfbStrength, Native.PlatformPosition[0], Native.RumblePlaying ? Native.RumbleIntensity : 0f);
    }

    static void Print(MotorbikeScene.Handles h)
    {
        var c = CultureInfo.InvariantCulture;
        Vector3 torque = Vector3.zero, force = Vector3.zero;
        foreach (AppliedForce f in h.rigidbody.appliedForces)
        {
            if (f.relativeTorque)
                torque += f.value;
            else
                force += f.value;
        }
        Console.WriteLine("input channel:");
        Console.WriteLine(string.Format(c, "  Throttle {0}  Brake {1}  Handbrake {2}  Steer {3} (physics step; {4} at frame end)  Key {5}  ManualGear {6}  AutomaticGear {7}",
            In(h, InputData.Throttle), In(h, InputData.Brake), In(h, InputData.Handbrake), h.steerSpy.read, In(h, InputData.Steer),
            In(h, InputData.Key), In(h, InputData.ManualGear), In(h, InputData.AutomaticGear)));
        Console.WriteLine("body tracking:");
        Console.WriteLine(string.Format(c, "  receiving {0}  body found {1}  on bike {2}  running {3}  body delta {4:0.###} (normalized {5:0.###})  screen delta {6:0.###}",
            h.bodyTracking.IsReceivingData(), h.bodyTracking.BodyFound(), h.bodyTracking.BodyOnBike(), h.bodyTracking.IsRunning(),
            h.bodyTracking.GetBodyDelta(), h.bodyTracking.GetNormalizedBodyDelta(), h.bodyTracking.GetScreenDelta()));
        Console.WriteLine("roll:");
        Console.WriteLine(string.Format(c, "  body roll {0:0.###}  target roll {1:0.###}  NMotorbikeRoll {2:0.###}  module {3:0.###}  bike roll {4:0.##} deg  roll torque {5:0.##}",
            h.lean.GetBodyRollResult(), h.lean.GetMotorbikeTargetRoll(), h.lean.NMotorbikeRoll, h.lean.ModuleNMotorbikeRoll,
            Signed(h.root.transform.eulerAngles.z), torque.z));
        Console.WriteLine(string.Format(c, "  fallen off {0}  camber force ({1:0.##}, {2:0.##}, {3:0.##})  inertia tensor {4}  speed normalized {5:0.###}",
            h.fallOff.IsFallOff, force.x, force.y, force.z,
            ((EdyCommonTools.Inertia)h.vehicle.GetInternalObject(typeof(EdyCommonTools.Inertia))).settings.inertiaTensor, h.sensor.SpeedNormalized));
        Console.WriteLine(string.Format(c, "  handlebar hardness {0:0.###}  autosteer target {1:0.###}  visual handlebar {2:0.##} deg",
            h.handlebarController.GetHBHardness(), h.handlebarController.GetHBAutosteeringTargetPosition(), Signed(h.handlebar.localEulerAngles.y)));
        Console.WriteLine("rig (Babel driver):");
        Console.WriteLine(string.Format(c, "  status {0} (shown \"{1}\")  starts {2}  FFB active {3}  strength {4:0.###}  position {5:0.###}",
            JALTALORBabel.Status, h.babelStatus.text, JALTALORBabel.StartCount, JALTALORBabel.FfbActive, JALTALORBabel.FfbStrength, JALTALORBabel.FfbSteeringPosition));
        Console.WriteLine(string.Format(c, "  platform ({0}) updates {1}  rumble {2} index {3} intensity {4:0.###}",
            string.Join(", ", Array.ConvertAll(Native.PlatformPosition, v => v.ToString("0.###", c))), Native.PlatformUpdates,
            Native.RumblePlaying ? "playing" : "stopped", Native.RumbleIndex, Native.RumbleIntensity));
    }
}
