using UnityEngine;
using VehicleDynamics;

namespace TellaDor.Vehicles
{
    /// <summary>
    /// Root of the user's vehicle: its 3D model and its dynamics, with the parts found below it.
    /// </summary>
    public class UserVehicle : MonoBehaviour
    {
        [SerializeField] private GameObject model3D;
        [SerializeField] private Vehicle dynamics;

        public GameObject Model3D => model3D != null ? model3D : gameObject;

        public Vehicle Dynamics
        {
            get
            {
                if (dynamics == null)
                {
                    dynamics = GetComponentInChildren<Vehicle>();
                }
                return dynamics;
            }
        }

        public T GetComponentInVehicle<T>()
        {
            return GetComponentInChildren<T>();
        }

        public T[] GetComponentsInVehicle<T>()
        {
            return GetComponentsInChildren<T>();
        }
    }
}
