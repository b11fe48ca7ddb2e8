/*
 * Undoable item placement. Execute asks the editor scene service for an item at the ground point
 * with identity rotation and keeps it in Item; each Execute makes a new object, so references to
 * an earlier Item go stale after an undo.
 */
using TellaDor.Services.TrainingManager;
using TrainingManager;
using UnityEngine;

namespace TMCommand
{
    /// <summary>
    /// Creates the item through the editor scene service; undo destroys it and redo creates it
    /// again.
    /// </summary>
    public class CreateItemCommand : ITMCommand
    {
        private readonly GameObject prefab;
        private readonly TMItemType type;
        private readonly Vector3 ground;
        private readonly TrainingManagerEditorSceneService editor;

        public GameObject Item { get; private set; }

        public CreateItemCommand(GameObject prefab, TMItemType type, Vector3 ground, TrainingManagerEditorSceneService editor)
        {
            this.prefab = prefab;
            this.type = type;
            this.ground = ground;
            this.editor = editor;
        }

        public void Execute()
        {
            Item = editor.CreateItem(prefab, type, ground, Quaternion.identity);
        }

        public void Undo()
        {
            if (Item != null)
            {
                Object.Destroy(Item);
            }
            // Item is cleared after destruction, so a second Undo in a row does nothing.
            Item = null;
        }
    }
}
