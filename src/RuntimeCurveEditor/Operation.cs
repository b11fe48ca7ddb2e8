/*
 * An undoable step: Undo reverses it and Redo applies it again.
 */
using UnityEngine;

namespace RuntimeCurveEditor
{
    public interface Operation
    {
        void Undo();

        void Redo();
    }
}
