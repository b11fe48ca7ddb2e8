using System;
using Zenject;
using UnityEngine;

/// <summary> Interface that define methods required to know from Vehicle Wipers. </summary>
public interface IVehicleWiperManager : IInitializable, IDisposable
{
    /// <summary> Event that issues when wipers turns on. </summary> 
    event Action<Animator> OnPlayWiper;

    /// <summary> Event that issues when wipers turns off. </summary> 
    event Action OnStopWiper;

    /// <summary> Method to obtain Vehicle Wipers from another script</summary>
    /// <returns>Specific Vehicle Wiper Configuration</returns>
    int GetWiperStatus();

    /// <summary>
    /// The main animator is the one that drives the wipers.
    /// </summary>
    Animator GetMainAnimator();

}
