/*
 * Picks a local address of the requested IP family. It walks the interfaces that are up and
 * returns the first non-loopback address of that family. Otherwise it falls back to the first
 * loopback address it saw, and then to the fixed loopback constant.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace NetSystem.UDP
{
    public enum IPv
    {
        IPv4,
        IPv6
    }

    /// <summary>
    /// Finds this machine's address of the asked family on an interface that is up (loopback last).
    /// </summary>
    public static class IPManager
    {
        public static string GetIP(IPv version)
        {
            // IPv4 maps to InterNetwork; every other value maps to InterNetworkV6.
            AddressFamily family = version == IPv.IPv4 ? AddressFamily.InterNetwork : AddressFamily.InterNetworkV6;
            string loopback = null;
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Interfaces that are down, testing or unknown are skipped, so their addresses are
                // never returned.
                if (item.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }

                foreach (UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily != family)
                    {
                        continue;
                    }

                    // The first matching non-loopback address ends the search, so enumeration
                    // order decides between several adapters.
                    if (item.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        return ip.Address.ToString();
                    }

                    // Only the first loopback address found is kept, in case no other interface
                    // has one.
                    loopback = loopback ?? ip.Address.ToString();
                }
            }

            return loopback ?? (version == IPv.IPv4 ? IPAddress.Loopback : IPAddress.IPv6Loopback).ToString();
        }
    }
}
