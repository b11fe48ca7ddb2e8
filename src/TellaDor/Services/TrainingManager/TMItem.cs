namespace TrainingManager
{
    /// <summary>
    /// An item placed in the editor: its type, prefab name and pose (x, y, z; Euler angles; scale).
    /// </summary>
    public class TMItem
    {
        public TMItemType Type { get; set; }
        public string Prefab { get; set; }
        public float[] Position { get; set; } = new float[3];
        public float[] Rotation { get; set; } = new float[3];
        public float[] Scale { get; set; } = { 1f, 1f, 1f };
    }
}
