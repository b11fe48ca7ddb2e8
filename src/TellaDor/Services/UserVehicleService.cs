using System;
using System.Collections.Generic;
using TellaDor.Vehicles;
using UnityEngine;
using VehicleDatabase;

namespace TellaDor.Services
{
    /// <summary>
    /// Holds the user's vehicle of the scene and tells subscribers when it is ready.
    /// </summary>
    public class UserVehicleService : MonoBehaviour, IVehicleService
    {
        private readonly List<Action> readyCallbacks = new List<Action>();

        public VehicleSounds vehicleSounds;

        public string ServiceName => GetType().Name;
        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        public UserVehicle MainVehicle { get; private set; }
        public UserVehicleHelper StaticInfo { get; private set; } = new UserVehicleHelper();

        public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
        {
            var vehicle = MainVehicle != null ? MainVehicle : FindObjectOfType<UserVehicle>();
            if (vehicle == null)
            {
                OnServiceFailed?.Invoke(this, 1, 1, "No user vehicle in the scene");
                return;
            }
            if (StaticInfo.VehicleSounds == null)
            {
                StaticInfo.VehicleSounds = vehicleSounds;
            }
            SetMainVehicle(vehicle, StaticInfo);
        }

        public void SetMainVehicle(UserVehicle vehicle, UserVehicleHelper staticInfo)
        {
            MainVehicle = vehicle;
            StaticInfo = staticInfo ?? new UserVehicleHelper();
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
            var callbacks = readyCallbacks.ToArray();
            readyCallbacks.Clear();
            foreach (var callback in callbacks)
            {
                callback();
            }
        }

        public void SubscribeVehicleReady(Action callback)
        {
            if (IsServiceReady)
            {
                callback();
            }
            else
            {
                readyCallbacks.Add(callback);
            }
        }

        public void FinalizeInScene()
        {
            IsServiceReady = false;
            MainVehicle = null;
        }

        public void OnExerciseEndInScene()
        {
        }
    }
}
