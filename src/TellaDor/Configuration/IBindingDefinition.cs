using Zenject;

namespace TellaDor.Configuration {

    /// <summary>
    /// Interface containing the description of objects to be instantiated and injected into a
    /// running container.
    /// </summary>
    /// <remarks>In order to add new services to the container do as follow:
    /// <list type="bullet">
    /// <item>
    /// 1. Define a new interface that models the service to be added under the namespace Service from Services.cs
    /// </item>
    /// <item>
    /// 2. Provide concrete implementations that are internally added to the container
    /// </item>
    /// <item>
    /// 3. Using Bind from an extended definition of this interface, make the references to the concrete
    ///    interface implementations
    /// </item>
    /// </list>
    /// </remarks>
    public interface IBindingDefinition {

        /// <summary>
        /// Runs while the container is configured, so bindings made here decide what injection can
        /// resolve.
        /// </summary>
        void Bind(DiContainer container);
    }
}
