using UnityEngine;
using Zenject;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The add-item panel opened at the pointer on a ground click. The controller stands at the
    /// ground point; its screen panel, placed at the pointer, is shown and hidden with it.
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

        public override void EnablePanel(bool enable)
        {
            base.EnablePanel(enable);
            EnableScreenPanel(enable);
        }

        public override void EnablePanelRecursively(bool enable)
        {
            base.EnablePanelRecursively(enable);
            EnableScreenPanel(enable);
        }

        private void EnableScreenPanel(bool enable)
        {
            if (panelTransform != null)
            {
                SetActiveRecursively(panelTransform, enable);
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
