/*
 * An editor panel with no behaviour beyond PanelController's show and hide.
 */
namespace TellaDor.Services.TrainingManager
{
    public class CircuitLinePanelController : PanelController
    {
    }
}
