// Stand-in for the collider viewer's camera component (not available here): it keeps which collider kinds are drawn.
using System;
using UnityEngine;

public class CV_Camera : MonoBehaviour
{
    [Flags]
    public enum Flags
    {
        Boxes = 1,
        Spheres = 2,
        Capsules = 4,
        Meshes = 8,
        NoTriggers = 16,
        NoDepth = 32,
        NoFaces = 64,
        NoLines = 128,
        NoGUI = 256
    }

    public Flags renderFlags;

    public bool IsSet(Flags flag) { return (renderFlags & flag) == flag; }
    public void Set(Flags flag) { renderFlags |= flag; }
    public void Clear(Flags flag) { renderFlags &= ~flag; }
}
