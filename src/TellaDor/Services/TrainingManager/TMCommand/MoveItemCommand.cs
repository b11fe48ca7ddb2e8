/*
 * Undoable move: Execute sets the item's world position to the target, Undo restores the start;
 * both are absolute, so repeating either gives the same result.
 */
using UnityEngine;

namespace TMCommand
{
    public class MoveItemCommand : ITMCommand
    {
        private readonly GameObject item;
        private readonly Vector3 from;
        private readonly Vector3 to;

        public MoveItemCommand(GameObject item, Vector3 from, Vector3 to)
        {
            this.item = item;
            this.from = from;
            this.to = to;
        }

        public void Execute()
        {
            item.transform.position = to;
        }

        public void Undo()
        {
            item.transform.position = from;
        }
    }
}
