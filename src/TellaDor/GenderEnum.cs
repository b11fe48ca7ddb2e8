/*
 * Declares GenderEnum, an enum with no named values at all.
 */
namespace TellaDor {
    public enum GenderEnum {
    }
}
