using System;
using UnityEngine;

namespace VehicleDatabase
{
    /// <summary>
    /// The prefabs that give a vehicle its sound: audio managers and audio pieces.
    /// </summary>
    [Serializable]
    public class VehicleSounds
    {
        public GameObject[] AudioManagers;
        public GameObject[] audioPieces;
    }
}
