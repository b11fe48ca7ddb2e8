/*
 * Collapsible group header in the settings window. Init sets the caption and category and starts
 * collapsed, and ShowHideContent toggles the content and its icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class GroupViewControlller : MonoBehaviour
    {
        public BaseItem.Category category;

        [SerializeField] private Text caption;
        [SerializeField] private Sprite sprtDeploy,sprtCollapse;
        [SerializeField] private Image imageCollapseDeploy;
        public GameObject container;
        private GameObject dynamicSettingsWindow;

        public void Init(GameObject dynamicSettingsWindow,
                    String caption, BaseItem.Category category)
        {
            this.caption.text = caption;
            this.category = category;
            this.dynamicSettingsWindow = dynamicSettingsWindow;

            container.SetActive(false);
        }

        public void ShowHideContent()
        {
            container.SetActive(!container.activeInHierarchy);
            // Read after the toggle, so the collapse sprite shows while open and the deploy sprite
            // while closed.
            imageCollapseDeploy.sprite = container.activeInHierarchy ? sprtCollapse : sprtDeploy;
            // The group is rebuilt before the window, so the window lays out with the group's new
            // height.
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(dynamicSettingsWindow.GetComponent<RectTransform>());
        }

    }

}
