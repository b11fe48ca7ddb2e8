/*
 * Holds the data of one editable dynamics setting as a component and links it to a view built from
 * a prefab. InstantiateView creates the view under a container and hands this item to it.
 * Subclasses override RefreshView to push their values into that view, casting itemView to their
 * own view type. Init, Feed, Print and RefreshView do nothing here.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using System;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class BaseItem : MonoBehaviour
    {
        [SerializeField] public GameObject itemViewPrefab;
        [SerializeField] public Category category;
        [SerializeField] public String caption;
        [SerializeField] public String help;

        public enum Category
        {
            SISTEMS,
            BODYROLL,
            VIRUTAL_MOTORBIKE,
            AUTO_HB_STEERING
        }
        protected ItemView itemView;
        protected SMBDynamicsFileSettingsController dynamicSettingsController;
        public virtual void Init() { }
        public virtual void Feed() { }
        public virtual void SetController(SMBDynamicsFileSettingsController dynamicSettingsController) =>  this.dynamicSettingsController = dynamicSettingsController;
        public virtual void Print() { }
        public void SetView(ItemView view) => this.itemView = view;
        public virtual void RefreshView() { }
        /// <summary>
        /// With no prefab, a view given earlier through SetView is linked instead. With neither,
        /// nothing is linked and itemView stays null, so a later RefreshView in a subclass has no
        /// view to cast.
        /// </summary>
        public virtual void InstantiateView(Transform container)
        {
            if(itemViewPrefab != null)
            {
                itemView = GameObject.Instantiate(itemViewPrefab, container).GetComponent<ItemView>();
            }

            if(itemView != null)
            {
                itemView.SetItem(this);
            }
        }
    }
}
