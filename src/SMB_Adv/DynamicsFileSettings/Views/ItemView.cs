/*
 * Base view for one setting row, holding the caption and help texts and a help panel that
 * ShowHideHelp toggles.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class ItemView : MonoBehaviour
    {
        [SerializeField] protected Text textCaption;
        [SerializeField] protected Text textHelp;
        
        [SerializeField] private GameObject panelHelp;

        protected BaseItem baseItem;

        protected virtual void Init(BaseItem baseItem)
        {
            panelHelp.SetActive(false);
        }

        /// <summary>
        /// The subclasses in this document override SetItem without calling it, so they keep the
        /// item in their own typed field and baseItem stays unset.
        /// </summary>
        public virtual void SetItem(BaseItem baseItem)
        {
            print("gon " + gameObject.name);
            this.baseItem = baseItem;
        }
        public void ShowHideHelp() => panelHelp.SetActive(!panelHelp.activeInHierarchy);
    }
}
