using TellaDor.Configuration;
using UnityEngine;
using Zenject;

/// <summary>
/// A product's own service implementations, replacing the default ones when bound.
/// </summary>
public class ServicesDefinition : ScriptableObject, IBindingDefinition
{
    public GameObject VehicleServiceImpl;

    public virtual void Bind(DiContainer container)
    {
    }
}
