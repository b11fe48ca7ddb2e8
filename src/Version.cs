/*
 * Shows the application version, prefixed with V, on the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Version : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = "V " + Application.version;
    }
}
