using UnityEngine;

namespace MojoSharp.SmartObjects
{
    /// <summary>
    /// A scene object that exercise scripts can address.
    /// </summary>
    public class SmartObject : MonoBehaviour
    {
    }
}
