namespace TMCommand
{
    /// <summary>
    /// An undoable edit of the training-manager editor.
    /// </summary>
    public interface ITMCommand
    {
        void Execute();
        void Undo();
    }
}
