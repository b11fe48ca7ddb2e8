/*
 * Receives UDP datagrams on a background thread and keeps the latest payload for polling.
 * Configure it through the constructor or SetData. StartConnection then starts the thread, which
 * binds the local port and loops until listening is cleared. CloseConnection clears the flag and
 * waits for the thread, and GetData returns what the last receive left, which is null after a
 * timeout or error.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class UDPReceiver
{
    /// <summary>
    /// Receive timeout in milliseconds, applied when the thread opens its socket. It limits how
    /// long CloseConnection waits for the loop to see the cleared flag.
    /// </summary>
    public static int TIME_OUT = 500;

    private UdpClient udpClient;
    private Thread receiveThread;

    private IPEndPoint remoteEndPoint;
    private bool listening;
    private string senderIP;
    private int localPort;
    private int TPS;
    private int sleepTime;
    private byte[] data;

    public UDPReceiver(string senderIP, int localPort, int TPS)
    {
        SetData(senderIP, localPort, TPS);
    }

    public void SetData(string senderIP, int localPort, int TPS)
    {
        if (listening)
        {
            CloseConnection();
        }
        this.senderIP = senderIP;
        this.localPort = localPort;
        this.TPS = TPS;
        Debug.Log("Receiver config: Sender IP: " + senderIP + " localPort: " + localPort + " TPS " + TPS);
    }

    public void StartConnection()
    {
        // Integer division, so a TPS of 50 gives 20 and a TPS of 3 gives 333.
        sleepTime = (1000 / TPS);
        // The sender string is parsed here, so a bad address throws before the thread starts.
        // Receive later overwrites this endpoint with each datagram's source.
        remoteEndPoint = new IPEndPoint(IPAddress.Parse(senderIP), localPort);
        udpClient = new UdpClient();
        receiveThread = new Thread(new ThreadStart(ReceiveData));
        receiveThread.IsBackground = true;
        // Set before the thread starts, which checks it in its loop.
        listening = true;
        receiveThread.Start();

        Debug.Log("UDPReceiver StartConnection");
    }

    public void CloseConnection()
    {
        Debug.Log("UDPReceiver Close connection");
        listening = false;
        // Blocks until the loop ends, which can take up to TIME_OUT after the flag is cleared.
        // StartConnection must have run first.
        receiveThread.Join();
        udpClient.Close();
    }

    public byte[] GetData()
    {
        return data;
    }

    public bool IsListening()
    {
        return listening;
    }

    private void ReceiveData()
    {
        // The client created in StartConnection is replaced by one bound to localPort.
        if (udpClient != null)
        {
            udpClient.Close();
            udpClient.Dispose();
        }

        udpClient = new UdpClient(localPort);
        udpClient.Client.ReceiveTimeout = TIME_OUT;

        while (listening)
        {
            try
            {
                data = udpClient.Receive(ref remoteEndPoint);
                if (data == null || data.Length == 0)
                {
                    Debug.Log("UDPReceiver: Not Received ");
                }
            }
            catch (SocketException)
            {
                // A receive timeout raises SocketException, so data turns null between datagrams
                // while the loop keeps going.
                data = null;

            }
            catch (Exception e)
            {
                data = null;
                Debug.Log(e.ToString());
                // Any other exception ends the loop, and only a new StartConnection call restarts
                // receiving.
                listening = false;
            }
        }
    }
}
