/*
 * Finds the user's vehicle when the scene initializes, marks itself ready and releases queued
 * callbacks. SubscribeVehicleReady runs a callback at once when ready, otherwise queues it until
 * InitializeInScene finds a vehicle; FinalizeInScene resets readiness so later subscribers queue
 * again.
 */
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

        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;

        public UserVehicle MainVehicle { get; private set; }
        public UserVehicleHelper StaticInfo { get; } = new UserVehicleHelper();

        public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
        {
            // A vehicle already set is kept; otherwise the scene is searched. With none found the
            // service stays not ready and queued callbacks keep waiting.
            MainVehicle = MainVehicle != null ? MainVehicle : FindObjectOfType<UserVehicle>();
            if (MainVehicle == null)
            {
                return;
            }
            // Sounds already present in StaticInfo are not overwritten.
            if (StaticInfo.VehicleSounds == null)
            {
                StaticInfo.VehicleSounds = vehicleSounds;
            }
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
            // Copying and clearing before invoking lets a callback that subscribes again run at
            // once, since IsServiceReady is already true, without altering the list mid-loop.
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
