/*
 * Shows the machine's IPv4 address on the attached Text and logs the IPv6 address.
 */
using NetSystem.UDP;
using UnityEngine;
using UnityEngine.UI;

public class IP : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = "IP: " + IPManager.GetIP(IPv.IPv4);
        print("6 " + IPManager.GetIP(IPv.IPv6));
    }

}
