/*
 * Holds one member, CONE, which takes the default value 0.
 */
namespace TellaDor.Cargo {
    public enum DynamicInteractuableObjects {
        CONE,
    }
}
