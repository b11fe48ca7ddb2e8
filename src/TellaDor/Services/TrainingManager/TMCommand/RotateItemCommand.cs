/*
 * Undoable rotation: Execute sets the item's world rotation to the target, Undo restores the
 * start; values are absolute, so repeated calls give the same result.
 */
using UnityEngine;

namespace TMCommand
{
    public class RotateItemCommand : ITMCommand
    {
        private readonly GameObject item;
        private readonly Quaternion from;
        private readonly Quaternion to;

        public RotateItemCommand(GameObject item, Quaternion from, Quaternion to)
        {
            this.item = item;
            this.from = from;
            this.to = to;
        }

        public void Execute()
        {
            item.transform.rotation = to;
        }

        public void Undo()
        {
            item.transform.rotation = from;
        }
    }
}
