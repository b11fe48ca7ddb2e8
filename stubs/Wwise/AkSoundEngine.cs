// Stand-in for the Wwise sound engine's static API (not available here): it hands out playing ids and keeps what is playing.
using System.Collections.Generic;
using UnityEngine;

public class AkPlayingEvent
{
    public uint PlayingId;
    public string EventName;
    public GameObject GameObject;
    public uint CallbackFlags;
    public AkCallbackManager.EventCallback Callback;
    public object Cookie;
}

public static class AkSoundEngine
{
    private static uint nextPlayingId = 1;

    public static readonly List<AkPlayingEvent> Playing = new List<AkPlayingEvent>();
    public static readonly List<AkPlayingEvent> Posted = new List<AkPlayingEvent>();
    public static readonly HashSet<string> LoadedBanks = new HashSet<string>();
    public static readonly HashSet<string> MissingBanks = new HashSet<string>();
    public static readonly Dictionary<string, string> States = new Dictionary<string, string>();
    public static readonly Dictionary<(GameObject, string), string> Switches = new Dictionary<(GameObject, string), string>();
    public static readonly Dictionary<(GameObject, string), float> RTPCValues = new Dictionary<(GameObject, string), float>();
    public static readonly Dictionary<GameObject, AkAuxSendArray> AuxSends = new Dictionary<GameObject, AkAuxSendArray>();
    public static bool IsSuspended { get; private set; }

    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
    {
        return PostEvent(in_pszEventName, in_gameObjectID, 0, null, null);
    }

    /// <summary>
    /// Every post gets a new playing id here, whatever the event name or the banks loaded; the real
    /// engine returns 0 when an event cannot be posted.
    /// </summary>
    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID, uint in_uFlags, AkCallbackManager.EventCallback in_pfnCallback, object in_pCookie)
    {
        var playing = new AkPlayingEvent
        {
            PlayingId = nextPlayingId++,
            EventName = in_pszEventName,
            GameObject = in_gameObjectID,
            CallbackFlags = in_uFlags,
            Callback = in_pfnCallback,
            Cookie = in_pCookie
        };
        Posted.Add(playing);
        Playing.Add(playing);
        return playing.PlayingId;
    }

    public static bool IsPlaying(uint playingId) { return Playing.Exists(p => p.PlayingId == playingId); }

    // Ends a playing event as the sound engine does when it is over or stopped: the end-of-event
    // callback is called when it was asked for.
    public static void EndEvent(uint playingId)
    {
        var playing = Playing.Find(p => p.PlayingId == playingId);
        if (playing == null)
            return;
        Playing.Remove(playing);
        if (playing.Callback != null && (playing.CallbackFlags & (uint)AkCallbackType.AK_EndOfEvent) != 0)
        {
            var info = new AkEventCallbackInfo { playingID = playing.PlayingId, eventName = playing.EventName, gameObject = playing.GameObject };
            playing.Callback(playing.Cookie, AkCallbackType.AK_EndOfEvent, info);
        }
    }

    /// <summary>
    /// Stopping here ends the event at once and runs the end-of-event callback synchronously; in
    /// the Wwise Unity integration, callbacks arrive later, when queued callbacks are dispatched.
    /// </summary>
    public static void StopPlayingID(uint in_playingID) { EndEvent(in_playingID); }

    public static void StopAll()
    {
        foreach (var playing in Playing.ToArray())
            EndEvent(playing.PlayingId);
    }

    public static AKRESULT SetState(string in_pszStateGroup, string in_pszState)
    {
        States[in_pszStateGroup] = in_pszState;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT SetSwitch(string in_pszSwitchGroup, string in_pszSwitchState, GameObject in_gameObjectID)
    {
        Switches[(in_gameObjectID, in_pszSwitchGroup)] = in_pszSwitchState;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT SetRTPCValue(string in_pszRtpcName, float in_value)
    {
        return SetRTPCValue(in_pszRtpcName, in_value, null);
    }

    public static AKRESULT SetRTPCValue(string in_pszRtpcName, float in_value, GameObject in_gameObjectID)
    {
        RTPCValues[(in_gameObjectID, in_pszRtpcName)] = in_value;
        return AKRESULT.AK_Success;
    }

    /// <summary>
    /// in_uNumSendValues is ignored and the array object itself is kept, while Wwise reads that
    /// many sends from the array.
    /// </summary>
    public static AKRESULT SetGameObjectAuxSendValues(GameObject in_gameObjectID, AkAuxSendArray in_aAuxSendValues, uint in_uNumSendValues)
    {
        AuxSends[in_gameObjectID] = in_aAuxSendValues;
        return AKRESULT.AK_Success;
    }

    // A bank loads unless the host listed it in MissingBanks.
    public static AKRESULT LoadBank(string in_pszString, int in_memPoolId, out uint out_bankID)
    {
        out_bankID = 0;
        if (string.IsNullOrEmpty(in_pszString) || MissingBanks.Contains(in_pszString))
            return AKRESULT.AK_FileNotFound;
        if (!LoadedBanks.Add(in_pszString))
            return AKRESULT.AK_BankAlreadyLoaded;
        out_bankID = (uint)LoadedBanks.Count;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT UnloadBank(string in_pszString, System.IntPtr in_pInMemoryBankPtr = default)
    {
        return LoadedBanks.Remove(in_pszString) ? AKRESULT.AK_Success : AKRESULT.AK_Fail;
    }

    public static AKRESULT Suspend()
    {
        IsSuspended = true;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT WakeupFromSuspend()
    {
        IsSuspended = false;
        return AKRESULT.AK_Success;
    }
}
