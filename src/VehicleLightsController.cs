/*
 * A component that only nests a light id enum with no values.
 */
using UnityEngine;

public class VehicleLightsController : MonoBehaviour
{
    public enum LightID
    {
    }
}
