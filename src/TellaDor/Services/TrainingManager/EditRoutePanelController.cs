/*
 * An editor panel that uses PanelController's show and hide unchanged.
 */
namespace TellaDor.Services.TrainingManager
{
    public class EditRoutePanelController : PanelController
    {
    }
}
