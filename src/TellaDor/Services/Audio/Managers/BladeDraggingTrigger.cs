using System;
using UnityEngine;

namespace TellaDor.Services.Audio.Managers
{
    /// <summary>
    /// Marks a blade of the vehicle; reports when the blade starts or stops dragging on the ground.
    /// </summary>
    public class BladeDraggingTrigger : MonoBehaviour
    {
        public event Action<bool> onDragging;

        private bool _dragging;

        public bool IsDragging()
        {
            return _dragging;
        }

        public void SetDragging(bool dragging)
        {
            if (_dragging == dragging)
            {
                return;
            }
            _dragging = dragging;
            onDragging?.Invoke(dragging);
        }
    }
}
