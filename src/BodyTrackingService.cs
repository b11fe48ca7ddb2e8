/*
 * Tracks whether a body is detected and seated on the bike from data supplied by an instantiated
 * receiver controller. Init clones the serialized controller, initializes it and marks the service
 * ready. Start does this itself only in scenes whose name contains "test scene"; otherwise
 * InitializeInScene does it and raises OnServiceReady. Once the service is ready and enabled,
 * Update polls the receiver and recomputes isOnBike. IsRunning combines isOnBike with data
 * reception and body detection.
 */
using NetSystem.Controllers;
using TellaDor;
using TellaDor.Configuration;
using TellaDor.Services;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using static UnityEngine.Debug;

public class BodyTrackingService : MonoService, IBodyTrackingService, IBodytrackingExposedData
{
    [Inject]
    private IOrchestrator orchestrator;
    [Inject]
    private IConfiguration configuration;

    [SerializeField]
    bool isBodytrackingEnabled;
    [SerializeField]
    bool usingExternalApp;
    [SerializeField]
    HFReceiverController receiverController;

    [SerializeField]
    float maxRawRollValue;
    [SerializeField]
    float maxScreenXValueToBeOnBike;
    [SerializeField]
    float minScreenXValueToBeOnBike;
    [SerializeField] float maxDistanceZToTrack;

    [SerializeField]
    float offset;

    bool isOnBike;

    bool isInsideCore;

    public override event ServiceReady OnServiceReady;
    public override event ServiceInitializationFailed OnServiceFailed;

    void Start()
    {
        isInsideCore = !SceneManager.GetActiveScene().name.Contains("test scene");
        if (!isInsideCore)
            Init();
    }

    public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
    {
        Init();
        if (OnServiceReady != null)
            OnServiceReady(this);

    }

    public void Init()
    {
        isOnBike = false;

        // The field is replaced by the clone, so a later Init clones that instance rather than the
        // prefab.
        receiverController = Instantiate(receiverController, transform);

        if (!receiverController)
            LogError("ReceiverController not created!");
        else
            receiverController.Initialize();

        IsServiceReady = true;
    }

    public bool IsReceivingData()
    {
        return receiverController.IsReceivingData();
    }

    public bool BodyFound()
    {
        return receiverController.IsReceivingData() && receiverController.GetData().bodyFound == 1;
    }

    public bool BodyOnBike()
    {
        return isOnBike;
    }

    public bool IsRunning()
    {
        return IsReceivingData() && BodyFound() && BodyOnBike();
    }

    public float GetRawBodyDelta()
    {
        return receiverController.GetData().bodyDeltaHT;
    }

    public float GetScrenXDelta()
    {
        // Horizontal offset as a fraction of half the screen width: on a 1920-pixel screen, a
        // delta of -480 gives 0.5.
        return Mathf.Abs(receiverController.GetData().xScreenDelta) / (Screen.width * 0.5f);
    }

    public float GetBodyDelta()
    {
        return GetRawBodyDelta() + offset;
    }
    public float GetNormalizedBodyDelta()
    {
        // Passes the offset-corrected delta, its source range of plus or minus maxRawRollValue and
        // the target range -1 to 1 to Tools.Scale.
        return SMB_Adv.Tools.Scale(GetBodyDelta(), -maxRawRollValue, maxRawRollValue, -1, 1);
    }

    void UpdateHFData()
    {

        receiverController.GetData();
    }

    void UpdateIsOnBike()
    {
        if (!BodyFound())
        {
            isOnBike = false;
            return;
        }

        if (GetZDistance() > maxDistanceZToTrack)
        {
            isOnBike = false;
            return;
        }



        // Getting on needs the screen delta at or below the min threshold, while staying on only
        // needs it at or below the max threshold. With a max above the min, a delta between the
        // two keeps whichever state was already set.
        if (!isOnBike)
            isOnBike = GetScrenXDelta() <= minScreenXValueToBeOnBike;
        else
            isOnBike = GetScrenXDelta() <= maxScreenXValueToBeOnBike;
    }

    void Update()
    {

        if (!IsServiceReady || !isBodytrackingEnabled)
            return;

        UpdateHFData();
        UpdateIsOnBike();
    }

    public float GetScreenDelta()
    {
        return GetScrenXDelta();
    }
    public float GetZDistance()
    {
        return 0;
    }

    public void FinalizeInScene()
    {
        receiverController.ClickOnCloseConnection();
    }

    public void OnExerciseEndInScene()
    {

    }
}
