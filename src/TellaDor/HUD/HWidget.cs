using UnityEngine;

namespace TellaDor.HUD
{
    /// <summary>
    /// A HUD element under a component; knows the component and the screen it belongs to.
    /// </summary>
    public class HWidget : MonoBehaviour
    {
        public AbstractHComponent ParentComponent { get; set; }
        public IHScreen ContainerScreen { get; set; }
    }
}
