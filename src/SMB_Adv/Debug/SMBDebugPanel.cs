/*
 * Base class for debug panels: the public Init stores the owning controller first, then calls the
 * protected Init hook that subclasses override to read references from it.
 */
using UnityEngine;

namespace SMB_Adv.Debug
{
    public class SMBDebugPanel : MonoBehaviour
    {
        protected SMBDebugPanelsController debugPanelController;

        public void Init(SMBDebugPanelsController debugPanelController)
        {
            this.debugPanelController = debugPanelController;
            Init();
        }

        protected virtual void Init()
        {
            //do nothing
        }
    }
}
