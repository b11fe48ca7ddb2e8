namespace TrainingManager
{
    /// <summary>
    /// Names become the names of items made without a prefab, so renaming changes those names.
    /// </summary>
    public enum TMItemType
    {
        SpawnPoint,
        Trigger,
        Pallet,
        Asset,
        LogSimAsset
    }
}
