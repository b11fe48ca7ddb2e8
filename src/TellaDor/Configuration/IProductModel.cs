/*
 * Exposes product configuration parameters as a Param dictionary keyed by string.
 */
using System.Collections.Generic;

namespace TellaDor.Configuration {
    public interface IProductModel {

        Dictionary<string, Param> ProductConfigParameters { get; }
    }
}
