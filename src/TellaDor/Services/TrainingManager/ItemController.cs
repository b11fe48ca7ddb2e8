/*
 * An editor panel whose show and hide come from PanelController unchanged.
 */
namespace TellaDor.Services.TrainingManager
{
    public class ItemController : PanelController
    {
    }
}
