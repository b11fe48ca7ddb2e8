namespace TellaDor.HUD.DataObject
{
    /// <summary>
    /// Screen data of the ID login: whether the student or the instructor logs in.
    /// </summary>
    public class InfoScreenData
    {
        public bool IsStudent { get; set; }
    }
}
