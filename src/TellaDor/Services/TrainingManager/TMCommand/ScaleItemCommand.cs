/*
 * Undoable scaling: Execute sets localScale, relative to the parent, to the target, Undo restores
 * the start; absolute values make repeated calls give the same result.
 */
using UnityEngine;

namespace TMCommand
{
    public class ScaleItemCommand : ITMCommand
    {
        private readonly GameObject item;
        private readonly Vector3 from;
        private readonly Vector3 to;

        public ScaleItemCommand(GameObject item, Vector3 from, Vector3 to)
        {
            this.item = item;
            this.from = from;
            this.to = to;
        }

        public void Execute()
        {
            item.transform.localScale = to;
        }

        public void Undo()
        {
            item.transform.localScale = from;
        }
    }
}
