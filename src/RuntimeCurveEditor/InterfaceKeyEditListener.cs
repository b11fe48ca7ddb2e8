/*
 * Receives a new value or a new time for an edited curve key.
 */
using UnityEngine;

namespace RuntimeCurveEditor
{
    public interface InterfaceKeyEditListener
    {
        void ChangeKeyValue(float value);

        void ChangeKeyTime(float time);
    }
}
