/*
 * Shows a webcam feed chosen by the remote serial number. TryToInitialize looks up the device name
 * for that serial in the webcam configuration and confirms Unity lists a camera with exactly that
 * name. It then creates the WebCamTexture, assigns it to the descriptor's image material and tints
 * the image black. OnClick toggles _buttonOn, which also drives the descriptor's button indicator,
 * and plays or stops the texture to match; playing tints the image white, stopping turns it black
 * again. Play reads webcamTexture without a null check, so it needs a successful TryToInitialize
 * first.
 */
using TellaDor.Configuration;
using TellaDor.HUD;
using TellaDor.Services;
using UnityEngine;

public class WebcamManager : IWebcamManager
{
    IConfiguration _configuration;
    IContextService _contextService;

    HDES_PI_Webcam _descriptor;

    bool _buttonOn;
    public bool WebcamIsPlaying { get => webcamTexture.isPlaying; private set { if (_buttonOn != WebcamIsPlaying) ChangeStateButton(); } }

    WebCamTexture webcamTexture;

    public WebcamManager(IConfiguration configuration, IContextService contextService, HDES_PI_Webcam descriptor)
    {
        _configuration = configuration;
        _contextService = contextService;
        _descriptor = descriptor;
        _buttonOn = false;
    }

    public bool TryToInitialize()
    {
        string deviceName;

        if (!TryDeviceNameWebcam(out deviceName))
            return false;
        if (!TryWebcamDeviceConnected(deviceName))
            return false;

        // Any exception from creating or assigning the texture is caught, logged and reported as
        // false.
        try
        {
            webcamTexture = new WebCamTexture(deviceName);
            _descriptor.webcamImage.material.mainTexture = webcamTexture;
            _descriptor.webcamImage.color = Color.black;

            Debug.Log("Se ha conectado el dispositivo " + deviceName);
            return true;
        }
        catch
        {
            Debug.Log("No hemos encontrado el dispositivo " + deviceName);
            return false;
        }
    }

    private bool TryDeviceNameWebcam(out string deviceName)
    {
        deviceName = "";
        if (_configuration.WebcamConfigurationDB == null)
        {
            Debug.Log("No existe el fichero WebcamConfig.xml de configuración para la webcam.");
            return false;
        }

        // responsability for toremove the "NULL" of de serial number (an unset serial stays null and matches no ID)
        string remoteSerialNumber = _contextService.GetVariableValue<string>("Remote_Serial_Number")?.Replace("\0", "");


        WebcamConfigParam webcamParam = _configuration.WebcamConfigurationDB.GetParamByID(remoteSerialNumber);
        Debug.Log("REMOTE_SERIAL_NUMBER " + remoteSerialNumber + " to connect webcam");

        if (webcamParam == null)
        {
            Debug.Log("No existe nombre de dispositivo para ese serial");
            return false;
        }
        deviceName = webcamParam.DeviceName;
        return true;
    }

    private static bool TryWebcamDeviceConnected(string deviceName)
    {

        bool connected = false;
        WebCamDevice[] devices = WebCamTexture.devices;

        if (devices.Length == 0)
        {
            Debug.Log("No hay dispositivos webcam conectados");
            return false;
        }

        Debug.Log("WebCamDevice List:");
        // Every device name is logged before the result is decided; matching uses exact,
        // case-sensitive equality.
        for (int i = 0; i < devices.Length; i++)
        {
            Debug.Log(devices[i].name);

            if (devices[i].name == deviceName)
                connected = true;
        }
        if (!connected)
        {
            Debug.Log("La webcam configurada (" + deviceName + ") para ese serial no está conectada al pi");
            return false;
        }
        return true;
    }

    public void OnClick()
    {
        ChangeStateButton();

        if (_buttonOn)
            Play();
        else
            Stop();
    }

    private void ChangeStateButton()
    {
        _buttonOn = !_buttonOn;
        _descriptor.buttonOn.enabled = _buttonOn;
    }

    /// <summary>
    /// ChangeStateButton flips the state, so calling this while the button is already on turns the
    /// indicator off while the camera still plays.
    /// </summary>
    public void AutomaticPlay()
    {
        ChangeStateButton();
        Play();
    }

    private void Play()
    {
        if (webcamTexture.isPlaying)
        {
            return;
        }

        webcamTexture.Play();
        _descriptor.webcamImage.color = Color.white;
    }

    public void Finalize()
    {
        Stop();
    }

    private void Stop()
    {
        // Stop does nothing before initialization or when the texture is already stopped, so
        // Finalize can be called at any time.
        if (webcamTexture != null)
        {
            if (!webcamTexture.isPlaying)
            {
                return;
            }

            webcamTexture.Stop();
            _descriptor.webcamImage.color = Color.black;
        }
    }
}
