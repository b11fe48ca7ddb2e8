/*
 * Selects which tangent of a curve key is meant: Left, Right or Both.
 */
using UnityEngine;

namespace RuntimeCurveEditor {
    public enum TangentPart {
        Left, Right, Both
    }
}
