/*
 * Wraps the native Babel and Native calls. Init starts Babel from an ini file in streaming assets,
 * unless the status already shows it active. The status number is written to a Text every frame.
 * Other methods set force-feedback parameters, read signal values, send motion platform data and
 * commands, and play or stop rumble.
 */
#region References
using System.IO;
using BabelSystem.LowLevel;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
#endregion

public class SMBBabelController : MonoBehaviour
{
    [SerializeField] Text textStatus;

    public void Init()
    {
        if (!StartBabel())
        {
            Debug.LogError("Babel starting error");
            return;
        }
        Debug.Log("Babel initialized");
    }

    void Update()
    {
        // Runs every frame, so textStatus must be assigned; it shows the raw status number.
        textStatus.text = GetBabelStatus().ToString();
    }

    public static int GetBabelStatus()
    {
        return JALTALORBabel.getStatus_JALTALORBabel();
    }

    /// <summary>
    /// Any status above zero counts as active, so zero or a negative value means not started.
    /// </summary>
    public static bool IsActive() { return GetBabelStatus() > 0; }

    public bool StartBabel()
    {
        // If Babel is already active, the native start is skipped and the method reports success.
        if (IsActive())
        {
            Debug.Log("Babel is already active");
            return true;
        }

        // The config path is the streaming assets folder, then SMBBabel, then
        // JALTALORBabelConfig.ini, joined with the platform's directory separator.
        int status = JALTALORBabel.start_JALTALORBabel2(string.Format("{0}{1}SMBBabel{2}JALTALORBabelConfig.ini", Application.streamingAssetsPath, Path.DirectorySeparatorChar, Path.DirectorySeparatorChar), "", "");
        // The code is cast to the enum only for the log message; BabelInput.IsStartCodeValid
        // decides success from the raw int.
        BabelInput.InitStatusCode initStatusCode = (BabelInput.InitStatusCode)status;
        Debug.Log(string.Format("<<<BabelInput.InitBabel>>> returns '{0}' initStatusCode (Code '{1}')", status, initStatusCode));
        return BabelInput.IsStartCodeValid(status);
    }

    public void CloseBabel()
    {
        Debug.Log("Close Babel");
        JALTALORBabel.close_JALTALORBabel();
    }

    public void SendPlatformPosition(float pitch, float roll, float yaw, float accX, float accY, float accZ, float angAcc)
    {
        Native.MP_updateDynamicParameters2(pitch, roll, yaw, accX, accY, accZ, angAcc);
    }

    public void SetHBEnabled(bool value)
    {
        print("Enabled HB " + value);
        // The native call takes an int flag, so true becomes 1 and false becomes 0.
        JALTALORBabel.FFB_setActive(value ? 1 : 0);
    }

    public void SetHBStrength(float value)
    {
        JALTALORBabel.FFB_setStrongness(value);
    }

    public void SetHBSpeed(float value)
    {
        JALTALORBabel.FFB_setSpeed(value);
    }

    public void SetHBPositon(float value)
    {
        JALTALORBabel.FFB_updateSteeringPosition(value);
    }

    public float GetAnalogicSignalValue(BabelSignal signal)
    {
        return BabelInput.GetRawValue(signal);
    }

    public bool GetBoolSignalValue(BabelSignal signal)
    {
        return BabelInput.GetButtonValue(signal);
    }

    public float GetSignalValue(string signalName)
    {
        return JALTALORBabel.getValue_JALTALORBabel(signalName);
    }

    public void PlatformEngage()
    {
        JALTALORBabel.MP_sendCommand(1);
    }

    public void PlatformParking()
    {
        JALTALORBabel.MP_sendCommand(0);
    }

    public float GetPlatformStatus()
    {
        return Native.MP_getParameter(0);
    }

    public void PlayRumble(int rumbleIndex, float intenstity)
    {
        Native.MP_playRumble(rumbleIndex, intenstity);
    }

    public void StopRumble()
    {
        Native.MP_stopRumble();
    }
}
