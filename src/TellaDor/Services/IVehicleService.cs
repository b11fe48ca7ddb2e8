using System;
using TellaDor.Vehicles;
using VehicleDatabase;

namespace TellaDor.Services
{
    public interface IVehicleService : ISceneService
    {
        UserVehicle MainVehicle { get; }

        UserVehicleHelper StaticInfo { get; }

        /// <summary>
        /// Runs the callback once the main vehicle is ready (at once if it already is).
        /// </summary>
        void SubscribeVehicleReady(Action callback);
    }
}
