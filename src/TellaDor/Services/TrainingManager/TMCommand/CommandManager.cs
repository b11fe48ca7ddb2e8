using System.Collections.Generic;
using UnityEngine;

namespace TMCommand
{
    /// <summary>
    /// Keeps the executed commands for undo and the undone ones for redo. A new command clears
    /// the redo history.
    /// </summary>
    public class CommandManager : MonoBehaviour
    {
        private readonly Stack<ITMCommand> undoStack = new Stack<ITMCommand>();
        private readonly Stack<ITMCommand> redoStack = new Stack<ITMCommand>();

        public void Execute(ITMCommand command)
        {
            command.Execute();
            undoStack.Push(command);
            redoStack.Clear();
        }

        public void Undo()
        {
            if (undoStack.Count == 0)
            {
                return;
            }

            ITMCommand command = undoStack.Pop();
            command.Undo();
            redoStack.Push(command);
        }

        public void Redo()
        {
            if (redoStack.Count == 0)
            {
                return;
            }

            ITMCommand command = redoStack.Pop();
            command.Execute();
            undoStack.Push(command);
        }
    }
}
