/*
 * Builds the training-manager editor scene by hand and checks, through services resolved from the
 * container and key presses fed to RewiredHost, how the editor places its camera and gizmo app and
 * how it creates items, routes, lines and traffic. Scene registers the gizmo app and crate
 * resources, creates the objects, fills private fields by reflection, then steps once so the
 * installers run. Click sends a pointer click to the ground with a chosen hit point, and Press
 * pushes then releases an action over two steps. Edits made through commands, gizmos and deletions
 * are checked for undo and redo. The fields are filled only by Scene, so each test calls it first.
 */
using System.Reflection;
using RouteCreator;
using Rewired;
using RTG;
using TellaDor;
using TellaDor.Services;
using TellaDor.Services.Json;
using TellaDor.Services.TrainingManager;
using TellaDor.SimulationManager;
using TMCommand;
using TrainingManager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests.TrainingManager
{
    // The editor scene as a designer sets it up: spawn point 1, the runtime menu (loading cursor,
    // a develop panel, an edit button), the add-item panel, the editor with its item and route
    // creators, and the scene context with the core, simulation and training-manager installers.
    public class EditorSceneTests
    {
        /// <summary>
        /// Rewired action ids that Press sends for player 0.
        /// </summary>
        private const int Escape = 383, ControlZ = 381, ControlY = 382;
        private SceneContext context;
        private TrainingManagerEditorSceneService editor;
        private ItemCreatorManager items;
        private RouteCreatorManager routes;
        private AddItemController add;
        private RectTransform panel;
        private GameObject develop, cursor, netAsset;
        private Button editButton, panelButton;
        private GameObject ground;

        /// <summary>
        /// Writes a private instance field by name; a misspelt name makes GetField return null, and
        /// the SetValue call then throws.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private void Scene()
        {
            // Gives each test a fresh scene and input state. Trigger raycasts are switched on so
            // the tests can see the editor turn them off and Finalize turn them back on.
            Host.NewScene("tm editor");
            RewiredHost.Reset();
            Physics.queriesHitTriggers = true;
            // The exercise file in the reload test is written here.
            Host.dataPath = System.IO.Path.GetTempPath();
            // The gizmo app prefab has an RTFocusCamera child, which the editor is expected to
            // point at its own camera.
            var gizmoApp = new GameObject("tm_RTGApp");
            new GameObject("focus").AddComponent<RTFocusCamera>().transform.SetParent(gizmoApp.transform);
            Host.AddResource("Prefabs/tm_RTGApp", gizmoApp);
            var crate = new GameObject("crate");
            Host.AddResource("crate", crate);

            ground = new GameObject("ground");
            ground.AddComponent<InputReceiver>();
            var spawn = new GameObject("spawn").AddComponent<SpawnPointDescriptor>();
            spawn.index = 1;
            spawn.transform.position = new Vector3(10, 0, 20);
            // Inactive with a NetworkIdentity; initialising the editor is expected to activate it.
            netAsset = new GameObject("cone");
            netAsset.AddComponent<NetworkIdentity>();
            netAsset.SetActive(false);

            // The cursor starts hidden and is shown while traffic routes load; the develop panel
            // and the edit button are registered with the menu so that opening a panel or a gizmo
            // affects them.
            var menu = new GameObject("menu").AddComponent<TMRuntimeMenu>();
            cursor = new GameObject("cursor");
            cursor.AddComponent<CursorController>();
            cursor.transform.SetParent(menu.transform);
            cursor.SetActive(false);
            develop = new GameObject("develop");
            develop.transform.SetParent(menu.transform);
            develop.SetActive(false);
            menu.developPanels.Add(develop);
            editButton = new GameObject("delete").AddComponent<Button>();
            menu.editButtons.Add(editButton);

            add = new GameObject("add").AddComponent<AddItemController>();
            // A 300 by 200 panel: with the mouse at (1800, 100) the expected position moves it by
            // exactly its width and height, to (1500, 300).
            panel = new GameObject("panel").AddComponent<RectTransform>();
            panel.sizeDelta = new Vector2(300, 200);
            panelButton = new GameObject("crate").AddComponent<Button>();
            panelButton.transform.SetParent(panel);
            // The add-item controller gets the panel through its private field and is hidden
            // before the context starts.
            Set(add, "panelTransform", panel);
            add.EnablePanelRecursively(false);

            var go = new GameObject("editor");
            editor = go.AddComponent<TrainingManagerEditorSceneService>();
            items = go.AddComponent<ItemCreatorManager>();
            // The crate prefab is the one asset the item creator can place.
            items.prefabs.Add(new ItemCreatorManager.TypePrefab { type = TMItemType.Asset, prefab = crate });
            routes = go.AddComponent<RouteCreatorManager>();
            Set(editor, "itemCreator", items);
            Set(editor, "routeCreator", routes);

            var ctx = new GameObject("SceneContext");
            var core = ctx.AddComponent<CoreServicesInstaller>();
            var simulation = ctx.AddComponent<SimulationInstaller>();
            var tm = ctx.AddComponent<TrainingManagerInstaller>();
            // The editor service is handed to its installer before the single step that installs
            // the context.
            tm.editorScene = editor;
            context = ctx.AddComponent<SceneContext>();
            context.Installers = new MonoInstaller[] { core, simulation, tm };
            Host.Step();
        }

        // A left click on the ground, hit at this point (the engine's raycast).
        private void Click(Vector3 point)
        {
            // The event carries no event system; the raycast result names the ground and the world
            // point, which the ground's click handler reads.
            var click = new PointerEventData(null) { pointerCurrentRaycast = new RaycastResult { gameObject = ground, worldPosition = point } };
            ExecuteEvents.Execute(ground, click, ExecuteEvents.pointerClickHandler);
        }

        private static void Press(int action)
        {
            // Down and up on separate steps, so the action registers as one press.
            RewiredHost.SetButton(0, action, true);
            Host.Step();
            RewiredHost.SetButton(0, action, false);
            Host.Step();
        }

        private GameObject GizmoApp()
        {
            // Inactive objects are included because the gizmo app is hidden whenever no gizmo is
            // showing.
            return Object.FindObjectsOfType<RTFocusCamera>(true)[0].transform.parent.gameObject;
        }

        [Fact]
        public void InitializeInScene_PlacesCameraGizmosAndEditsItemsAsCommands()
        {
            Scene();
            var camera = ((TrainingManagerEditorCameraService)context.Container.Resolve<IAWSCameraService>()).GetCamera();
            var keyboard = (InputMapService)context.Container.Resolve<IInputMapService>();
            Assert.Empty(Host.errors);
            Assert.True(editor.IsServiceReady);
            // The camera sits 40 above spawn point 1 at (10, 0, 20), looking down
            // orthographically.
            Assert.Equal(new Vector3(10, 40, 20), camera.transform.position);
            Assert.True(camera.orthographic && camera.enabled);
            Assert.Same(camera, GizmoApp().GetComponentInChildren<RTFocusCamera>(true).TargetCamera);
            Assert.False(GizmoApp().activeSelf);
            Assert.False(Physics.queriesHitTriggers);
            Assert.True(netAsset.activeSelf);

            // A ground click opens the add-item panel there; choosing an asset places it and arms placing.
            Click(new Vector3(3, 0, 4));
            Assert.True(add.gameObject.activeSelf);
            Assert.Equal(new Vector3(3, 0, 4), add.transform.position);
            Assert.False(keyboard.KeyboardMapEnabled);
            editor.Execute(new CreateItemCommand(null, TMItemType.Asset, add.transform.position, editor));
            Assert.False(add.gameObject.activeSelf);
            // After the asset is chosen, each click places another crate at its hit point.
            Click(new Vector3(6, 0, 8));
            Assert.Equal(2, items.items.Count);
            Assert.Equal(new Vector3(6, 0, 8), items.items[1].transform.position);
            Assert.Equal("crate(Clone)", items.items[1].name);

            // Escape ends placing: the next click opens the panel again.
            Press(Escape);
            Click(new Vector3(9, 0, 9));
            Assert.Equal(2, items.items.Count);
            Assert.True(add.gameObject.activeSelf);

            Press(ControlZ);
            // Undo destroys the placed crate, and a destroyed Unity object only compares equal to
            // null through ==, hence no Assert.Null.
            Assert.True(items.items[1] == null);
            // Deleting deactivates the item instead of destroying it, so undo can reactivate it
            // and redo can hide it again.
            editor.DeleteItem(items.items[0], TMItemType.Asset);
            Assert.False(items.items[0].activeSelf);
            Press(ControlZ);
            Assert.True(items.items[0].activeSelf);
            Press(ControlY);
            Assert.False(items.items[0].activeSelf);
        }

        [Fact]
        public void RoutesLinesAndTraffic_ThenFinalizeRestoresTriggerRaycasts()
        {
            Scene();
            editor.CreateFreeRoute(new Vector3(0, 0, 0));
            // The click becomes the route's second node.
            Click(new Vector3(5, 0, 0));
            var route = context.Container.Resolve<TrainingManagerEditorFreeRouteManager>().GetUnderEditModeRoute();
            Assert.Equal(new Vector3(5, 0, 0), route.nodes[1].transform.position);
            // Escape closes the route, so the next clicks extend only the new line: the route
            // keeps 2 nodes and the line reaches 3. No click opens the add-item panel.
            Press(Escape);
            editor.CreateLine(new Vector3(1, 0, 1));
            Click(new Vector3(2, 0, 2));
            Click(new Vector3(3, 0, 3));
            Assert.Equal(2, route.nodes.Count);
            Assert.Equal(3, context.Container.Resolve<TrainingManagerEditorCircuitLinesManager>().GetUnderEditModeLine().nodes.Count);
            Assert.False(add.gameObject.activeSelf);

            // The cursor shows while the routes load; they appear on the third step, one per
            // vehicle id.
            editor.CreateTrafficRoute(new[] { VehicleFactory.TrafficVehicleInfo.Id.Car, VehicleFactory.TrafficVehicleInfo.Id.Bus });
            Assert.True(cursor.activeSelf);
            Host.Step(2);
            Assert.Empty(routes.TrafficRoutes);
            Host.Step();
            Assert.Equal(2, routes.TrafficRoutes.Count);
            Assert.False(cursor.activeSelf);

            context.Container.Resolve<Orchestrator>().FinalizeScene();
            Assert.True(Physics.queriesHitTriggers);
        }

        [Fact]
        public void AddItemPanel_IsKeptOnScreen()
        {
            Scene();
            Host.mousePosition = new Vector3(1800, 100, 0);
            Click(new Vector3(3, 0, 4));
            // The panel opened at (1800, 100) is expected at (1500, 300), back on screen; at (500,
            // 500) it is left at the mouse.
            Assert.Equal(new Vector3(1500, 300, 0), panel.position);
            Assert.True(panel.gameObject.activeSelf && panelButton.gameObject.activeSelf);
            Host.mousePosition = new Vector3(500, 500, 0);
            Click(new Vector3(6, 0, 8));
            Assert.Equal(new Vector3(500, 500, 0), panel.position);
            Assert.Equal(new Vector3(6, 0, 8), add.transform.position);

            // Creating an item hides the panel and its buttons.
            editor.CreateItem(null, TMItemType.Trigger, add.transform.position, Quaternion.identity);
            Assert.False(panel.gameObject.activeSelf || panelButton.gameObject.activeSelf);
        }

        [Fact]
        public void ReinitializedEditor_RestoresTheItemsOfTheLoadedExercise()
        {
            Scene();
            var template = new ExerciseTemplate();
            template.TrainingManagerExercise.Items.Add(new TMItem { Type = TMItemType.Asset, Prefab = "crate", Position = new[] { 1f, 0f, 2f }, Rotation = new[] { 0f, 90f, 0f }, Scale = new[] { 2f, 2f, 2f } });
            template.TrainingManagerExercise.Items.Add(new TMItem { Type = TMItemType.Trigger, Position = new[] { 5f, 1f, 5f } });
            // A unique file name keeps runs apart inside the shared temporary folder.
            string path = System.IO.Path.Combine(Host.dataPath, "items_" + System.Guid.NewGuid().ToString("N") + ".tm");
            new ExerciseTemplateDB { Templates = { template } }.SaveExerciseTemplateFile(path);
            context.Container.Resolve<ITrainingManagerGlobalService>().LoadExercise(path);

            var orchestrator = context.Container.Resolve<Orchestrator>();
            // Finalize then Initialize rebuilds the items from the loaded exercise: the asset
            // keeps its prefab, position, rotation and scale, and the trigger, given no scale,
            // gets one.
            orchestrator.FinalizeScene();
            orchestrator.Initialize();

            Assert.Equal(2, items.items.Count);
            Assert.Equal("crate(Clone)", items.items[0].name);
            Assert.Equal(new Vector3(1, 0, 2), items.items[0].transform.position);
            Assert.True(Quaternion.Euler(0, 90, 0) == items.items[0].transform.rotation);
            Assert.Equal(new Vector3(2, 2, 2), items.items[0].transform.localScale);
            Assert.Equal(new Vector3(5, 1, 5), items.items[1].transform.position);
            Assert.Equal(Vector3.one, items.items[1].transform.localScale);
        }

        [Fact]
        public void Gizmos_BecomeOneCommandOnEscape_UndoRedoIgnoredWhileGizmoOrDevelopPanelOpen()
        {
            Scene();
            editor.Execute(new CreateItemCommand(null, TMItemType.Trigger, new Vector3(1, 0, 1), editor));
            GameObject item = items.items[0];

            // A showing gizmo disables the edit buttons, ignores undo and redo, and keeps ground
            // clicks from opening the panel.
            editor.ShowMoveGizmo(item);
            Assert.True(GizmoApp().activeSelf);
            Assert.False(editButton.interactable);
            item.transform.position = new Vector3(2, 0, 1);
            item.transform.position = new Vector3(4, 0, 1);
            Press(ControlZ);
            Press(ControlY);
            Click(Vector3.zero);
            Assert.True(item != null);
            Assert.Equal(new Vector3(4, 0, 1), item.transform.position);
            Assert.False(add.gameObject.activeSelf);
            // Escape closes the gizmo and records both moves as one command, so one undo returns
            // straight from (4, 0, 1) to (1, 0, 1).
            Press(Escape);
            Assert.False(editor.GizmoShowing);
            Assert.False(GizmoApp().activeSelf);
            Assert.True(editButton.interactable);

            editor.ShowScaleGizmo(item);
            item.transform.localScale = new Vector3(3, 3, 3);
            Press(Escape);
            Press(ControlZ);
            Assert.Equal(Vector3.one, item.transform.localScale);
            Press(ControlZ);
            Assert.Equal(new Vector3(1, 0, 1), item.transform.position);
            Press(ControlY);
            Assert.Equal(new Vector3(4, 0, 1), item.transform.position);

            // An open develop panel blocks redo; once it closes, redo reapplies the scale of 3.
            develop.SetActive(true);
            Press(ControlY);
            Assert.Equal(Vector3.one, item.transform.localScale);
            develop.SetActive(false);
            Press(ControlY);
            Assert.Equal(new Vector3(3, 3, 3), item.transform.localScale);
        }
    }
}
