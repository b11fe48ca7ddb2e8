/*
 * Declares one parameterless void method, GetInternalObject, that implementers must provide.
 */
using UnityEngine;
using VehicleDynamics;

public interface IInternalObjectReliant
{
    void GetInternalObject();
}
