/*
 * Integer-choice setting whose RefreshView sends only caption, help and the selected index. The
 * names list is not passed to DropdownItemView, and Load and ValueChanged do nothing here.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class DropdownItem : BaseItem
    {
        [SerializeField] public int currentOptionSelected;
        [SerializeField] private List<string> names;

        public virtual void Load(int defatulOptionSelected, List<String> names) { }
        public virtual void ValueChanged(int value) { }

        public override void RefreshView()
        {
            ((DropdownItemView)itemView).Refresh(caption, help, currentOptionSelected);
        }
    }
}
