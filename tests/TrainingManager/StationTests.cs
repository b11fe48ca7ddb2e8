/*
 * Builds a station scene with networked assets, hooks an in-process message service that answers
 * the asset-status request with a prepared status message, and then runs the core, simulation and
 * Training Manager installers. A single host step has to send exactly one request and apply the
 * reply to every asset: activation, scale, texture offsets on nested descriptors, hiding by moving
 * away, and per-object color. The test then sends the same reply again and a changed one, to check
 * that a hidden asset goes back to where it was before it was first hidden.
 */
using System.Linq;
using TellaDor.Graphics;
using TellaDor.Services;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;
using TellaDor.Services.TrainingManager;
using TellaDor.SimulationManager;
using TellaDor.SimulatorModes;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Zenject;

namespace Tests.TrainingManager
{
    // The instructor station: its scene service asks the server stand-in (an in-process peer that
    // answers the status request) and applies the status of each networked asset.
    public class StationTests
    {
        /// <summary>
        /// The NetworkIdentity provides the netId that status entries refer to; a renderer is added
        /// only when a material is given.
        /// </summary>
        private static GameObject Networked(string name, Material material = null)
        {
            var go = new GameObject(name);
            go.AddComponent<NetworkIdentity>();
            if (material != null)
                go.AddComponent<MeshRenderer>().material = material;
            return go;
        }

        private static OffsetTextureDescriptor Stripes(Transform parent)
        {
            var stripes = Networked("stripes", new Material());
            stripes.transform.SetParent(parent);
            var descriptor = stripes.AddComponent<OffsetTextureDescriptor>();
            // This offset is expected later as the material's main texture offset once the station
            // applies instructor mode.
            descriptor.instructorOffset = new Vector2(0.5f, 0);
            return descriptor;
        }

        private static TMAssetStatusNetMessage.AssetData Status(GameObject go, bool status, Vector3 scale, Color color = default)
        {
            return new TMAssetStatusNetMessage.AssetData
            {
                assetId = go.GetComponent<NetworkIdentity>().netId, status = status, scale = scale, color = color
            };
        }

        [Fact]
        public void InitializeInScene_AsksStatusAndAppliesIt()
        {
            Host.NewScene("station");
            var shared = new Material();
            var cone = Networked("cone");
            cone.SetActive(false);
            // A descriptor nested under another descriptor beneath an inactive cone, so both
            // levels must receive an OffsetTextureCreator even though the cone starts inactive.
            var nested = Stripes(Stripes(cone.transform).transform);
            var barrier = Networked("barrier");
            barrier.transform.position = new Vector3(1, 2, 3);
            var sign = Networked("sign", shared);
            // Only the tagged object should take the status color; "other" shares the same
            // material and must stay white.
            sign.tag = "TM_Indication";
            var other = Networked("other", shared);

            var status = new TMAssetStatusNetMessage();
            status.AssetDataList.Add(Status(cone, true, new Vector3(2, 2, 2)));
            status.AssetDataList.Add(Status(barrier, false, new Vector3(1, 1, 1)));
            status.AssetDataList.Add(Status(sign, true, Vector3.one, Color.red));
            // No object has this netId, so applying it logs one "Could not find local object"
            // error while the other entries still apply.
            status.AssetDataList.Add(new TMAssetStatusNetMessage.AssetData { assetId = new NetworkInstanceId(999999) });
            var server = new NetworkMessageService();
            int requests = 0;
            // The handler counts requests and replies with the prepared status, so the count shows
            // how many times initialization asked.
            server.RegisterClientMessageHandler<EmptyNetMessage>(NetMessageType.TM_ASSET_STATUS_REQUEST, m =>
            {
                requests++;
                server.ClientSendMessageToServer(NetMessageType.TM_ASSET_STATUS_RESPONSE, status);
            });

            var ctx = new GameObject("SceneContext");
            var core = ctx.AddComponent<CoreServicesInstaller>();
            var simulation = ctx.AddComponent<SimulationInstaller>();
            var tm = ctx.AddComponent<TrainingManagerInstaller>();
            var context = ctx.AddComponent<SceneContext>();
            context.Installers = new MonoInstaller[] { core, simulation, tm };
            try
            {
                // This one step runs the installers and the scene service's initialization, which
                // sends the request and applies the reply.
                Host.Step();

                Assert.Equal(1, requests);
                Assert.True(context.Container.Resolve<ITrainingManagerSceneService>().IsServiceReady);
                Assert.True(cone.activeSelf);
                Assert.Equal(new Vector3(2, 2, 2), cone.transform.localScale);
                OffsetTextureCreator creator = nested.GetComponent<OffsetTextureCreator>();
                Assert.Equal(Mode.Instructor, creator.Mode);
                Assert.Equal(new Vector2(0.5f, 0), nested.GetComponent<MeshRenderer>().material.mainTextureOffset);
                Assert.NotNull(nested.transform.parent.GetComponent<OffsetTextureCreator>());
                Assert.True(barrier.activeSelf);
                // A false status leaves the barrier active but moves it to (5000, 5000, 5000).
                Assert.Equal(new Vector3(5000, 5000, 5000), barrier.transform.position);
                // The colored sign gets its own material instance, so the shared material, and
                // with it "other", keeps its white color.
                Assert.NotSame(shared, sign.GetComponent<MeshRenderer>().material);
                Assert.Equal(Color.red, sign.GetComponent<MeshRenderer>().material.color);
                Assert.Equal(Color.white, other.GetComponent<MeshRenderer>().material.color);
                Assert.Single(Host.errors.Where(e => e.Contains("Could not find local object")));

                // The same reply hides the barrier a second time; the later true status still
                // restores (1, 2, 3), so hiding again does not replace the remembered position.
                server.ClientSendMessageToServer(NetMessageType.TM_ASSET_STATUS_RESPONSE, status);
                status.AssetDataList = new() { Status(barrier, true, Vector3.one) };
                server.ClientSendMessageToServer(NetMessageType.TM_ASSET_STATUS_RESPONSE, status);
                Assert.Equal(new Vector3(1, 2, 3), barrier.transform.position);
            }
            finally
            {
                // Disposed in finally so the message handler does not outlive the test.
                server.Dispose();
            }
        }
    }
}
