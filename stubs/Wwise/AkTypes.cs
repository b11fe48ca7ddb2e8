// Stand-in for the result, callback and aux-send types of the Wwise sound engine (not available here).
using System.Collections.Generic;

public enum AKRESULT
{
    AK_Success = 1,
    AK_Fail = 2,
    AK_FileNotFound = 66,
    AK_BankAlreadyLoaded = 73
}

/// <summary>
/// Only AK_EndOfEvent exists in this stub; Wwise defines many more callback flags.
/// </summary>
public enum AkCallbackType : uint
{
    AK_EndOfEvent = 1
}

public class AkCallbackInfo
{
}

public class AkEventCallbackInfo : AkCallbackInfo
{
    public uint playingID;
    public string eventName;
    public UnityEngine.GameObject gameObject;
}

public static class AkCallbackManager
{
    public delegate void EventCallback(object in_cookie, AkCallbackType in_type, AkCallbackInfo in_info);
}

public class AkAuxSendArray
{
    private readonly List<KeyValuePair<uint, float>> sends = new List<KeyValuePair<uint, float>>();

    public IReadOnlyList<KeyValuePair<uint, float>> Sends { get { return sends; } }

    public bool Add(uint in_AuxBusID, float in_fValue)
    {
        sends.Add(new KeyValuePair<uint, float>(in_AuxBusID, in_fValue));
        return true;
    }

    public int Count() { return sends.Count; }
}

public static class AkBankManager
{
    public static void UnloadBank(string name) { AkSoundEngine.UnloadBank(name); }
}
