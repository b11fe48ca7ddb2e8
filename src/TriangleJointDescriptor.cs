using UnityEngine;

/// <summary>
/// Marks the triangle transform of a triangle joint in a vehicle model.
/// </summary>
public class TriangleJointDescriptor : MonoBehaviour
{
    public Transform triangle;
}
