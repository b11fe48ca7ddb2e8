using UnityEngine;
using Zenject;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The add-item panel opened at the pointer on a ground click.
    /// </summary>
    public class AddItemController : PanelController
    {
        [Inject] private IInputMapService inputMapService;

        [SerializeField] private RectTransform panelTransform;

        public void SetCanvasCamera(Camera camera)
        {
            Canvas canvas = GetComponentInParent<Canvas>();
            if (canvas != null)
            {
                canvas.worldCamera = camera;
            }
        }

        public Transform GetPanelTransform()
        {
            return panelTransform != null ? panelTransform : transform;
        }

        public void SetInputMapsEnabled(bool enabled)
        {
            inputMapService.SetKeyboardMapEnabled(enabled);
        }
    }
}
