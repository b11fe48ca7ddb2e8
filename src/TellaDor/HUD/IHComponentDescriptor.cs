using UnityEngine;

namespace TellaDor.HUD
{
    /// <summary>
    /// The scene layout a HUD component works on.
    /// </summary>
    public interface IHComponentDescriptor
    {
        RectTransform RootPanel { get; }
    }
}
