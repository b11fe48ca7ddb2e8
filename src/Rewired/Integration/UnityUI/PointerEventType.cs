/*
 * Serializable enum distinguishing Mouse from Touch as the pointer event kind.
 */
namespace Rewired.Integration.UnityUI {
    using System;

    [Serializable]
    public enum PointerEventType {
        Mouse,
        Touch
    }
}
