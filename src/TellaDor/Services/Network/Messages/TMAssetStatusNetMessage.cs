using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace TellaDor.Services.Network.Messages
{
    /// <summary>
    /// The state of each training-manager asset: its network id, whether it is in use, its scale
    /// and its indication colour.
    /// </summary>
    public class TMAssetStatusNetMessage : BaseNetMessage
    {
        public struct AssetData
        {
            public NetworkInstanceId assetId;
            public bool status;
            public Vector3 scale;
            public Color color;
        }

        public List<AssetData> AssetDataList = new List<AssetData>();
    }
}
