namespace VehicleDynamics.Input
{
    /// <summary>
    /// Rewired action ids of the simulator's input map, by name.
    /// </summary>
    public static class RewiredActions
    {
        public const int UIUp = 1;
        public const int UIDown = 2;
        public const int UILeft = 15;
        public const int UIRight = 16;
        public const int UICancel = 17;
        public const int ParkingBrake = 29;
        public const int TestButton = 30;
        public const int UISubmit = 45;
        public const int Brake = 228;
        public const int Key1 = 236;
        public const int Key2 = 237;
        public const int LeanBasedOnSeatSensors = 230;
        public const int FrontBrake = 231;
        public const int RearBrake = 232;
        public const int KillSwitch = 233;
        public const int Kickstand = 234;
        public const int Maneuver = 235;
        public const int StickBoom = 252;
        public const int StickBucket = 253;
        public const int StickArm = 257;
        public const int StickSwing = 258;
        public const int RipperLift = 292;
        public const int RipperTilt = 293;
        public const int BladeLift = 294;
        public const int BladeTilt = 295;
        public const int LeanBasedOnInclinometer = 395;
        public const int KeyActive = 480;
        public const int TGCMaster = 481;
        public const int Ignition = 482;
        public const int Battery2 = 490;
        public const int Battery1 = 491;
        public const int HandAccelerator = 492;
        public const int LoadDumpBrake = 498;
        public const int RetarderPedal = 499;
        public const int IdlingMode = 500;
        public const int BlockSticks = 501;
        public const int SkipIgnitionBlock = 502;
        public const int StickOpenBucket = 503;
        public const int StickCloseBucket = 504;
        public const int BlockImplements = 539;
    }
}
