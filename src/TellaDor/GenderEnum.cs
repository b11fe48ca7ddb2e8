namespace TellaDor {
    public enum GenderEnum {
        Male,
        Female
    }
}
