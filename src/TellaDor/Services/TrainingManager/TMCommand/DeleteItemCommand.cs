using UnityEngine;

namespace TMCommand
{
    /// <summary>
    /// Deleting deactivates the item, so undo can bring the same object back.
    /// </summary>
    public class DeleteItemCommand : ITMCommand
    {
        private readonly GameObject item;

        public DeleteItemCommand(GameObject item)
        {
            this.item = item;
        }

        public void Execute()
        {
            item.SetActive(false);
        }

        public void Undo()
        {
            item.SetActive(true);
        }
    }
}
