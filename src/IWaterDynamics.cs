/*
 * Exposes left and right visual objects and a splash collider object.
 */
using UnityEngine;



public interface IWaterDynamics
{
    GameObject GetVisualLeft { get;  }
    GameObject GetVisualRight { get; }
    GameObject GetSplashCollider { get; }
}
