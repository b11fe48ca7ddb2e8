/*
 * An editor panel relying entirely on PanelController's show and hide.
 */
namespace TellaDor.Services.TrainingManager
{
    public class FreeRoutePanelController : PanelController
    {
    }
}
