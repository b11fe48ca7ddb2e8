/*
 * Top panel of the dynamics settings window, forwarding collapse, save, load and default-file
 * choices to SMBDynamicsFileSettingsController. Start shows the content and keeps the
 * load-at-start toggle in step with the controller in both directions.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class WindowViewController : MonoBehaviour
    {
        [SerializeField] private GameObject container;

        [SerializeField] private SMBDynamicsFileSettingsController dynamicSettingsController;
        [SerializeField] private Sprite sprtDeploy, sprtCollapse;
        [SerializeField] private Image imageCollapseDeploy;
        [SerializeField] private Toggle toggleSetAsDefault;
        [SerializeField] private Toggle toggleLoadSettingsFileByDefault;


        private void Start()
        {
            container.SetActive(true);
            // The listener is added before isOn is set. If the controller's state differs from the
            // toggle's current one, setting isOn fires the listener and writes the same value back
            // to the controller.
            toggleLoadSettingsFileByDefault.onValueChanged.AddListener((bool a) => { ToggleValueChanged(toggleLoadSettingsFileByDefault); });
            toggleLoadSettingsFileByDefault.isOn = dynamicSettingsController.GetIfLoadSettingsFileAtStart();

        }
        private void ToggleValueChanged(Toggle toggle)
        {
            dynamicSettingsController.SetIfLoadSettingsFileAtStart(toggle.isOn);
        }
        public void ShowHideContent()
        {
            container.SetActive(!container.activeInHierarchy);
            imageCollapseDeploy.sprite = container.activeInHierarchy ? sprtCollapse : sprtDeploy;
            LayoutRebuilder.ForceRebuildLayoutImmediate(container.GetComponent<RectTransform>());
        }
        public void Save(bool value) => dynamicSettingsController.Save(value);

        public void Load() => dynamicSettingsController.Load();

        /// <summary>
        /// When set as default, the default file is updated and the controller is flagged to load
        /// it at start; otherwise the settings are saved through Save(false).
        /// </summary>
        public void OverwriteDefaultSetting()
        {
            if (toggleSetAsDefault.isOn)
            {
                dynamicSettingsController.UpdateDefaultSettingsFile();
                dynamicSettingsController.SET_CONFIGFILE_AT_START = true;
            }
            else
            {
                Save(false);
            }
        }
    }
}
