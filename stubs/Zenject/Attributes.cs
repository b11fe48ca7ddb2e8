// Stand-in for the Zenject dependency injection framework's attributes and interfaces (not available here).
using System;

namespace Zenject
{
    /// <summary>
    /// Zenject's base also has a Source setting; this stub keeps only Id and Optional.
    /// </summary>
    public abstract class InjectAttributeBase : Attribute
    {
        public object Id { get; set; }
        public bool Optional { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Constructor)]
    public class InjectAttribute : InjectAttributeBase
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
    public class InjectOptionalAttribute : InjectAttributeBase
    {
        public InjectOptionalAttribute() { Optional = true; }
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public interface IFactory
    {
    }

    public interface IFactory<TParam1, TParam2, TValue> : IFactory
    {
        TValue Create(TParam1 param1, TParam2 param2);
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message) { }
    }
}
