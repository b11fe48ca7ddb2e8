using UnityEngine;

namespace TellaDor.Model
{
    /// <summary>
    /// A node of a route or line placed in the editor.
    /// </summary>
    public class Node : MonoBehaviour
    {
    }
}
