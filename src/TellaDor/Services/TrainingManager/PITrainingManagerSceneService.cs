/*
 * Keeps the instructor-side training-manager assets in sync over the network. InitializeInScene
 * registers the message handlers, asks the server for the current asset status and reports the
 * service ready at once, without waiting for the reply. Each status response is applied in
 * ReceiveTMAssetStatusSync. For every listed object it either shows it or parks it far away, then
 * sets its scale, reinitialises offset textures beneath it and tints indication objects.
 * hiddenPositions carries state from one response to the next, so a parked object can return to
 * where it was.
 */
using TellaDor.Graphics;
using TellaDor.Services.Network.Messages;
using MojoSharp.Context;
using MojoSharp.SmartObjects;
using TellaDor.Services.Network;
using TrainingManager;
using UnityEngine.Networking;
using UnityEngine;
using Zenject;

namespace TellaDor.Services.TrainingManager
{
    public class PITrainingManagerSceneService : ITrainingManagerSceneService
    {
        [Inject] private INetworkMessageService networkMessageService;

        public string ServiceName
        {
            get { return "PITrainingManagerSceneService"; }
        }

        public bool IsServiceReady { get; private set; }

        public SmartUserVehicle SmartUserVehicle
        {
            get { throw new System.NotImplementedException(); }
        }

        public SmartExercise SmartExercise
        {
            get { throw new System.NotImplementedException(); }
        }

        public TrainingManagerScenePrefabs Prefabs
        {
            get { throw new System.NotImplementedException(); }
        }

        public string ParsingErrors
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public event System.Action OnExerciseEnded;
        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;
        private NetworkMessageID tmAssetStatusMessageId;

        /// <summary>
        /// Order matters here. The response handler is registered before the request goes out, so a
        /// reply that arrives right after sending finds its handler. Readiness is signalled right
        /// after the request is sent, so listeners must not assume the asset state has been applied
        /// yet.
        /// </summary>
        public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
        {
            SubscribeToMessages();
            SendRequestMessage();
            SetServiceReady();
        }

        private void SetServiceReady()
        {
            IsServiceReady = true;
            // IsServiceReady is set before the event is raised, so a handler that reads it sees
            // true. Listeners are notified only when at least one is attached.
            OnServiceReady?.Invoke(this);
        }

        private void SendRequestMessage()
        {
            // The request carries no payload. The reply comes back as TM_ASSET_STATUS_RESPONSE and
            // is handled by ReceiveTMAssetStatusSync.
            networkMessageService.ClientSendMessageToServer(NetMessageType.TM_ASSET_STATUS_REQUEST,
                new EmptyNetMessage());
        }

        private void SubscribeToMessages()
        {
            // Registers the request type so that the server rebroadcasts it to the other clients.
            networkMessageService.RegisterServerBroadcastOthers<EmptyNetMessage>(NetMessageType.TM_ASSET_STATUS_REQUEST);
            // The handler receives the base message type and casts it itself. The returned id is
            // kept in tmAssetStatusMessageId.
            tmAssetStatusMessageId = networkMessageService.RegisterClientMessageHandler<TMAssetStatusNetMessage>(
                NetMessageType.TM_ASSET_STATUS_RESPONSE, ReceiveTMAssetStatusSync);
        }
        /// <summary>
        /// Assets reported as inactive are moved far out of view rather than deactivated. Their
        /// positions are kept to put them back when they are reported active again.
        /// </summary>
        Vector3 unusedPos = new Vector3(5000, 5000, 5000);
        /// <summary>
        /// Maps each parked object to the position it had before its first inactive report.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<GameObject, Vector3> hiddenPositions =
            new System.Collections.Generic.Dictionary<GameObject, Vector3>();
        private void ReceiveTMAssetStatusSync(BaseNetMessage netMessage)
        {
            // The cast relies on this handler being registered only for TM_ASSET_STATUS_RESPONSE.
            TMAssetStatusNetMessage tmAssetStatusMessage = (TMAssetStatusNetMessage) netMessage;
            
            foreach (var assetData in tmAssetStatusMessage.AssetDataList)
            {
                // The id is looked up among the objects this client knows. An id with no local
                // object is logged and skipped, and the remaining entries are still processed.
                GameObject networkGameobject = ClientScene.FindLocalObject(assetData.assetId);

                if (networkGameobject != null)
                {
                    if (assetData.status)
                    {
                        // status is true on this branch, so this activates the object. The stored
                        // position is restored only if the object had been parked, so an object
                        // that was never reported inactive stays where it is.
                        networkGameobject.SetActive(assetData.status);
                        if (hiddenPositions.Remove(networkGameobject, out Vector3 position))
                            networkGameobject.transform.position = position;
                    }
                    else
                    {
                        // TryAdd keeps the first stored position. Without it, a second inactive
                        // report in a row would store the parking spot as the place to return to.
                        // Example: an object at (2,0,3) reported inactive twice keeps (2,0,3)
                        // stored and goes back there when reported active. The object itself stays
                        // active while parked.
                        hiddenPositions.TryAdd(networkGameobject, networkGameobject.transform.position);
                        networkGameobject.transform.position = unusedPos;
                    }

                    // Scale and the texture refresh apply to parked and visible objects alike.
                    networkGameobject.transform.localScale = assetData.scale;
                    OffsetTextureChildren(networkGameobject.transform);

                    // Only objects tagged TM_Indication that also have a MeshRenderer are tinted.
                    if (networkGameobject.CompareTag("TM_Indication") &&
                        networkGameobject.GetComponent<MeshRenderer>())
                    {
                        // A new Material is built from the current one and assigned before
                        // recolouring. The colour and emission change therefore land on this
                        // renderer's own material.
                        Material newMat = new Material(networkGameobject.GetComponent<MeshRenderer>().material);
                        networkGameobject.GetComponent<MeshRenderer>().material = newMat;
                        networkGameobject.GetComponent<MeshRenderer>().material.color = assetData.color;
                        networkGameobject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", assetData.color);
                    }
                }
                else
                {
                    Debug.LogError("Could not find local object with id: " + assetData.assetId);
                }
            }
        }

        /// <summary>
        /// Walks all descendants depth first, but not the parent itself. Every
        /// OffsetTextureDescriptor found is reinitialised through DescriptorCreators in Instructor
        /// mode. Because this runs for each asset in each status message, the same children are
        /// reinitialised on every update.
        /// </summary>
        private void OffsetTextureChildren(Transform parentTransform)
        {
            foreach (Transform child in parentTransform)
            {
                if (child.GetComponent<OffsetTextureDescriptor>() != null)
                {
                    DescriptorCreators<OffsetTextureDescriptor, OffsetTextureCreator>.Create(child.GetComponent<OffsetTextureDescriptor>().gameObject).InitializeCreator(SimulatorModes.Mode.Instructor);
                }
                OffsetTextureChildren(child);
            }
        }

        public System.Collections.Generic.Dictionary<string, string> GetReportVariables()
        {
            // Returns a new, empty dictionary on each call.
            return new System.Collections.Generic.Dictionary<string, string>();
        }

        public void FinalizeInScene()
        {
        }

        public void OnExerciseEndInScene()
        {
        }

        public void EndExercise()
        {
            throw new System.NotImplementedException();
        }

        public void Reboot()
        {
            throw new System.NotImplementedException();
        }

        public void AddSmartObject(SmartObject smartGo)
        {
            throw new System.NotImplementedException();
        }

        public void DeclareObjective(TMGoal goal)
        {
            throw new System.NotImplementedException();
        }

        public Objective GetObjective(TMGoal goal)
        {
            throw new System.NotImplementedException();
        }

        public string GetExerciseFolder()
        {
            throw new System.NotImplementedException();
        }

        public string VideoPathRoot()
        {
            throw new System.NotImplementedException();
        }

        public string GifPathRoot()
        {
            throw new System.NotImplementedException();
        }

        public string AudioPathRoot()
        {
            throw new System.NotImplementedException();
        }

        public void PlayAudioClip(string id)
        {
            throw new System.NotImplementedException();
        }

        public void LoadAudioClip(string id, string path)
        {
            throw new System.NotImplementedException();
        }

        public void StopAudioClip()
        {
            throw new System.NotImplementedException();
        }

        #region ReportVariables

        public void SetReportVariable(string key, string value)
        {
            throw new System.NotImplementedException();
        }

        public string GetReportVariable(string key)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveReportVariable(string key)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        #region ITrainingManagerStepManager

        public T GetStep<T>() where T : BaseTrainingManagerStep
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
