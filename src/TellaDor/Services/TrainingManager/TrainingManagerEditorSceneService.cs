/*
 * Drives the training-manager editor scene. It places a 2D editor camera above the chosen spawn
 * point, builds the transform gizmos and a CommandManager, then turns clicks and key presses into
 * editing actions. A click from TMInputToEntitiesManager does one of three things: places the
 * armed item, adds a node to the free route or circuit line under edit, or opens the add-item
 * panel at the cursor. Item creation, deletion and gizmo edits run as commands through
 * CommandManager, so the undo and redo inputs can reverse them. The shared state that decides what
 * a click or Escape does is four flags: _createPrefabOnClick, the two node-on-click properties and
 * gizmoShowing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RouteCreator;
using RTG;
using TellaDor.Configuration;
using TellaDor.Services;
using TellaDor.Services.Network.Messages;
using TellaDor.Utils;
using TMCommand;
using TMPro;
using TrainingManager;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;
using AWSCamera = RouteCreator.AWSCamera;
using ITrainingManagerEditorSceneService = TellaDor.Services.ITrainingManagerEditorSceneService;
using InputReceiver = RouteCreator.InputReceiver;

namespace TellaDor.Services.TrainingManager
{
    public class TrainingManagerEditorSceneService : MonoService, ITrainingManagerEditorSceneService
    {
        /// <summary>
        /// Input ids passed to IInputService.GetButtonDown in Update, for undo, redo and cancel.
        /// </summary>
        private const int InputGeneralControlZ = 381;
        private const int InputGeneralControlY = 382;
        private const int InputGeneralEscape = 383;

        #region Services Init

        [Inject]
        private ITrainingManagerEditorGlobalService _trainingManagerGlobalService;

        [Inject]
        private IContextService _context;

        [Inject]
        private ISpawnPointService _spawnPointService;

        [Inject]
        private IAWSCameraService _trainingManagerCameraService;

        [Inject]
        private IRegistryService _registryService;

        [Inject]
        private IGUIService _guiService;

        [Inject]
        private IOrchestrator _orchestrator;

        [Inject]
        private IInputService _inputService;

        [Inject]
        private IInputMapService _inputMapService;

        [Inject] private TMRuntimeMenu _tmRuntimeMenu;

        [Inject] private TMInputToEntitiesManager _tmInputToEntitiesManager;

        [Inject] private DiContainer container;

        [Inject] private AddItemController _addItemController;

        [Inject] private IGameObjectCreationService gameObjectCreationService;

        /// <summary>
        /// Both managers are optional injections. However, InitializeInScene, OnClick and Update
        /// use them without a null check, so the scene must bind them.
        /// </summary>
        [InjectOptional] private TrainingManagerEditorFreeRouteManager _frManager;

        [InjectOptional] private TrainingManagerEditorCircuitLinesManager _lineManager;

        #endregion

        #region Assets Prefabs

        [SerializeField] private RouteCreatorManager routeCreator;

        [SerializeField] private ItemCreatorManager itemCreator;

        /// <summary>
        /// Each prefab property asks itemCreator on every read, so it reflects whatever the creator
        /// currently holds for that item type.
        /// </summary>
        public GameObject SpawnPointPrefab
        {
            get { return itemCreator.GetPrefab(TMItemType.SpawnPoint); }
        }

        public GameObject TriggerPrefab
        {
            get { return itemCreator.GetPrefab(TMItemType.Trigger); }
        }

        public GameObject PalletPrefab
        {
            get { return itemCreator.GetPrefab(TMItemType.Pallet); }
        }

        #endregion

        //FreeRoutes Methods
        private bool createFreeRouteNodeOnClick
        {
            // The flag lives in the free route manager and this property only forwards to it, so
            // both sides always see the same value.
            get { return _frManager.CreateFreeRouteNodeOnClick; }
            set { _frManager.CreateFreeRouteNodeOnClick = value; }
        }

        private bool createCircuitLineNodeOnclick
        {
            get { return _lineManager.createCircuitLineNodeOnclick; }
            set { _lineManager.createCircuitLineNodeOnclick = value; }
        }

        private TrainingManagerEditorGlobalService _tmGlobalService;
        private TrainingManagerEditorCameraService _tmCameraService;


        /// <summary>
        /// While this is true, every click creates another copy of _prefabToCreate as
        /// _itemTypeToCreate. Escape, undo and redo set it back to false.
        /// </summary>
        private bool _createPrefabOnClick;
        private GameObject _prefabToCreate = default;
        private TMItemType _itemTypeToCreate;
        private CommandManager tmCommandManager;
        public override event ServiceReady OnServiceReady;

        public override event ServiceInitializationFailed OnServiceFailed;

        GameObject rtgApp;
        ObjectTransformGizmo objectMoveGizmo, objectRotationGizmo, objectScaleGizmo;
        GameObject gizmoTargetObject;
        /// <summary>
        /// The original transform values captured when a gizmo opens. They become the starting
        /// value of the command recorded when the gizmo is resolved.
        /// </summary>
        Vector3 moveGizmoOriginalValues;
        Quaternion rotationGizmoOriginalValues;
        Vector3 scaleGizmoOriginalValues;
        ScriptHashChecker HashChecker = new ScriptHashChecker();

        /// <summary>
        /// Setting this also makes the runtime menu recheck its buttons. Writes that must refresh
        /// the menu have to use the property rather than the field.
        /// </summary>
        public bool GizmoShowing
        {
            get { return gizmoShowing; }
            set
            {
                this.gizmoShowing = value;
                _tmRuntimeMenu.CheckButtonInteraction();
            }
        }
        private bool gizmoShowing = false;

        private PanelController itemOptionsPanel;
        /// <summary>
        /// Assigning a panel closes the previous one first, so at most one item options panel is
        /// open through this property.
        /// </summary>
        public PanelController ItemOptionsPanel
        {
            get { return itemOptionsPanel; }
            set
            {
                HideItemOptionsPanel();
                this.itemOptionsPanel = value;
            }
        }


        public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
        {
            // When CheckInstance reports a duplicate, the failure is raised with ABORT_EXERCISE.
            // The method then returns before subscribing to anything.
            if (CheckInstance())
            {
                if (OnServiceFailed != null)
                {
                    OnServiceFailed(this, ExceptionType.ELEMENT_INSTANCED_TWICE,
                        ExceptionLevel.ABORT_EXERCISE,
                        string.Format("Service {0} has been instanced twice", ServiceName));
                }

                return;
            }

            _orchestrator.OnLoadComplete += OnloadCompleteMethods;

            // These `as` casts yield null if the injected services are other implementations.
            // _tmCameraService is used straight away, so the camera service must be a
            // TrainingManagerEditorCameraService.
            _tmGlobalService = _trainingManagerGlobalService as TrainingManagerEditorGlobalService;
            _tmCameraService = _trainingManagerCameraService as TrainingManagerEditorCameraService;

            _tmCameraService.ChangeCameraMode(TmCameraModes.Mode2D);
            
            
            // A missing SPAWN_POINT parameter defaults to index 1. A non-numeric value makes
            // Convert.ToInt32 throw.
            if (!_context.OriginalExerciseParameteres.TryGetValue("SPAWN_POINT", out string spStr))
            {
                spStr = "1";
            }
            
            SpawnPointDescriptor spawnPoint = _spawnPointService.GetSpawnPointByIndex(System.Convert.ToInt32(spStr));

            // The camera starts 40 units above the spawn point. For example, a spawn point at
            // (100,0,50) puts the camera at (100,40,50).
            _tmCameraService.UpdateCameraPosition(spawnPoint.CalculatedSpawnPoint + new Vector3(0, 40, 0));
            _tmCameraService.Start();

            _tmInputToEntitiesManager.OnClick += OnClick;

            _addItemController.SetCanvasCamera(_tmCameraService.GetCamera());

            itemCreator.Restore();

            _frManager.InitializeInScene();
            _lineManager.InitializeInScene();

            _tmRuntimeMenu.RestoreGlobalScripts();
            tmCommandManager = gameObject.AddComponent<CommandManager>();

            InitGizmos();

            // Physics queries ignore trigger colliders while editing. FinalizeInScene sets this
            // back to true.
            Physics.queriesHitTriggers = false;

            IsServiceReady = true;

            if (ObjectUtil.IsNotNull(OnServiceReady))
            {
                OnServiceReady(this);
            }

            // InitGizmos leaves rtgApp active. It is switched off once the current frame has
            // rendered, and ShowGizmo reactivates it when needed.
            StartCoroutine(DisableOnNextFrame(rtgApp));
        }

        IEnumerator DisableOnNextFrame(GameObject go)
        {
            yield return new WaitForEndOfFrame();
            go.SetActive(false);
        }

        /// <summary>
        /// Runs once, when the orchestrator finishes loading. It hides the loading screens and
        /// activates network objects that are neither client nor server.
        /// </summary>
        private void OnloadCompleteMethods()
        {
            HideLoadingScreen();
            CheckForNetworkEntitiesEnable();
        }

        private void HideLoadingScreen()
        {
            // Unsubscribes the handler added in InitializeInScene, so it runs only once.
            _orchestrator.OnLoadComplete -= OnloadCompleteMethods;
            _guiService.HideAllScreens();
        }

        public void FinalizeInScene()
        {
            // Restores the physics query setting changed in InitializeInScene.
            Physics.queriesHitTriggers = true;
            _tmRuntimeMenu.Dispose();
        }

        private void OnLoad(Object[] objects)
        {
            IsServiceReady = true;

            if (ObjectUtil.IsNotNull(OnServiceReady))
            {
                OnServiceReady(this);
            }
        }

        public void OnExerciseEndInScene()
        {
            IsServiceReady = false;
        }

        /// <summary>
        /// The placement modes are checked in a fixed order: armed item, then free route node, then
        /// circuit line node. hitObject and key are not consulted. With no mode active, a click
        /// opens the add-item panel, unless a gizmo is open, in which case the click is ignored.
        /// </summary>
        public void OnClick(Vector3 ground, GameObject hitObject, int key)
        {
            if (_createPrefabOnClick || createFreeRouteNodeOnClick || createCircuitLineNodeOnclick)
            {
                if (_createPrefabOnClick)
                {
                    CreateSelectedItem(ground);
                }
                else if (createFreeRouteNodeOnClick)
                {
                    CreateFreeRouteNode(_frManager.GetUnderEditModeRoute(), ground);
                }
                else if (createCircuitLineNodeOnclick)
                {
                    CreateCircuitLineNode(_lineManager.GetUnderEditModeLine(), ground);
                }
            }
            else
            {
                if (gizmoShowing)
                    return;
                
                Vector3 onclickPanelPosition =
                    CalculatePanelPosition(_addItemController.GetPanelTransform());

                // The panel is placed at the cursor, while the controller itself moves to the
                // clicked ground point. The panel's children are disabled before the panel is
                // enabled, and keyboard mapping is turned off while the panel is open.
                _addItemController.GetPanelTransform().position = onclickPanelPosition;
                _addItemController.gameObject.transform.position = ground;
                _addItemController.EnablePanelRecursively(false);
                _addItemController.EnablePanel(true);
                _inputMapService.SetKeyboardMapEnabled(false);
                //Cierra el panel de informacion

                HideItemOptionsPanel();

                _tmRuntimeMenu.ShowObjectsPanel(false);
            }
        }

        /// <summary>
        /// Flips the panel to the other side of the cursor when it would leave the screen. Example:
        /// with Screen.width 1920, a panel 300 wide and the mouse at x 1800, 2100 exceeds 1920 so x
        /// becomes 1500. With a panel 200 high and the mouse at y 100, 100 minus 200 is below 0 so
        /// y becomes 300. Only the right and bottom edges are checked.
        /// </summary>
        private Vector3 CalculatePanelPosition(Transform panelTransform)
        {
            Vector3 pos = Input.mousePosition;

            var panelRect = (panelTransform as RectTransform).rect;

            if (pos.x + panelRect.width > Screen.width)
            {
                pos.x -= panelRect.width;
            }

            if (pos.y - panelRect.height < 0)
            {
                pos.y += panelRect.height;
            }

            return pos;
        }

        public bool IsCreateOnClickType(TMItemType type)
        {
            return type == TMItemType.Asset || type == TMItemType.LogSimAsset;
        }

        /// <summary>
        /// A null prefab is replaced by the creator's default for that type. Only Asset and
        /// LogSimAsset arm repeated placement; any other type disarms it. The add-item panel is
        /// closed in either case.
        /// </summary>
        public GameObject CreateItem(GameObject prefab, TMItemType type, Vector3 ground, Quaternion rotation)
        {
            prefab = prefab == null ? itemCreator.GetPrefab(type) : prefab;
            GameObject item = itemCreator.CreateItem(prefab, type, ground, rotation);
            _createPrefabOnClick = IsCreateOnClickType(type);
            if (_createPrefabOnClick)
            {
                _prefabToCreate = prefab;
                _itemTypeToCreate = type;
            }

            _addItemController.EnablePanel(false);

            return item;
        }

        public void Execute(ITMCommand command)
        {
            tmCommandManager.Execute(command);
        }

        /// <summary>
        /// Does nothing while a gizmo or a develop panel is open, so a pending gizmo edit is not
        /// undone underneath it. After undoing, repeated placement is disarmed.
        /// </summary>
        public void Undo()
        {
            if (gizmoShowing || _tmRuntimeMenu.IsAnyDevelopPanelOpen())
                return;

            tmCommandManager.Undo();
            _createPrefabOnClick = false;
        }

        /// <summary>
        /// Uses the same guards as Undo and also disarms repeated placement afterwards.
        /// </summary>
        public void Redo()
        {
            if (gizmoShowing || _tmRuntimeMenu.IsAnyDevelopPanelOpen())
                return;

            tmCommandManager.Redo();
            _createPrefabOnClick = false;
        }

        public void DeleteItem(GameObject item, TMItemType itemType, string guid = "")
        {
            DeleteItemCommand deleteCmd = new DeleteItemCommand(item);
            // Deletion runs as a command so that it can be undone.
            Execute(deleteCmd);
        }

        public void CreateUserVehicleRoute()
        {
            routeCreator.CreateUserVehicleRoute();
        }

        public void CreateTrafficRoute(IEnumerable<VehicleFactory.TrafficVehicleInfo.Id> trafficVehicles)
        {
            // Looks for CursorController components under the runtime menu, inactive ones
            // included, and shows the loading state on the first one found.
            CursorController[] cursors = _tmRuntimeMenu.GetComponentsInChildren<CursorController>(true);
            cursors[0].loading();
            
            StartCoroutine(CreateTrafficLoading(trafficVehicles, cursors[0]));
            }
            
        /// <summary>
        /// Waits for three end-of-frame points before the route creation, so the loading state on
        /// the cursor has frames to appear. The cursor is marked loaded once creation returns.
        /// </summary>
        public IEnumerator CreateTrafficLoading(IEnumerable<VehicleFactory.TrafficVehicleInfo.Id> trafficVehicles, CursorController cursor)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            routeCreator.CreateTrafficRoute(trafficVehicles);
            cursor.loaded();
        }

        public void CreateLine(Vector3 initPos)
        {
            _lineManager.CreateCircuitLine(initPos);
            // Arms node-on-click. Following clicks in OnClick then add nodes to the line under
            // edit until Escape clears the mode.
            createCircuitLineNodeOnclick = true;
            _addItemController.SetInputMapsEnabled(true);
        }

        //FreeRoutes Methods
        public void CreateFreeRoute(Vector3 initPos)
        {
            _frManager.CreateFreeRoute(initPos);
            createFreeRouteNodeOnClick = true;
            _addItemController.SetInputMapsEnabled(true);
        }

        public void CreateFreeRouteNode(FreeRouteController freeRoute, Vector3 pos)
        {
            _frManager.CreateFreeRouteNode(freeRoute, pos);
        }

        public void CreateCircuitLineNode(CircuitLineController line, Vector3 pos)
        {
            _lineManager.CreateCircuitLineNode(line, pos);
        }

        /// <summary>
        /// Loads the gizmo app from Resources and points its focus camera at the editor camera. The
        /// move, rotation and scale gizmos are created disabled. If loading fails, the method logs
        /// and returns, leaving the gizmo fields unset.
        /// </summary>
        void InitGizmos()
        {
            rtgApp = Instantiate(Resources.Load("Prefabs/tm_RTGApp")) as GameObject;
            if (rtgApp == null)
            {
                Debug.LogError("Couldn't instantiate Runtime Transform Gizmos!");
                return;
            }

            rtgApp.GetComponentInChildren<RTFocusCamera>().SetTargetCamera(_tmCameraService.GetCamera());

            RTGConfigure.ConfigureRTG();

            objectMoveGizmo = MonoSingleton<RTGizmosEngine>.Get.CreateObjectMoveGizmo();
            objectMoveGizmo.Gizmo.SetEnabled(false);

            objectRotationGizmo = MonoSingleton<RTGizmosEngine>.Get.CreateObjectRotationGizmo();
            objectRotationGizmo.Gizmo.SetEnabled(false);

            objectScaleGizmo = MonoSingleton<RTGizmosEngine>.Get.CreateObjectScaleGizmo();
            objectScaleGizmo.Gizmo.SetEnabled(false);
        }

        /// <summary>
        /// Enables only the given gizmo. The Show*Gizmo callers record the target's original value
        /// right after this call. Keyboard mapping is turned back on while the gizmo is active.
        /// </summary>
        public void ShowGizmo(ObjectTransformGizmo objectTransformGizmo, GameObject targetObject)
        {
            rtgApp.SetActive(true);
            objectTransformGizmo.SetTargetObject(targetObject);
            objectTransformGizmo.Gizmo.SetEnabled(true);
            GizmoShowing = true;
            gizmoTargetObject = targetObject;
            _inputMapService.SetKeyboardMapEnabled(true);
        }

        public void ShowMoveGizmo(GameObject targetObject)
        {
            ShowGizmo(objectMoveGizmo, targetObject);
            moveGizmoOriginalValues = targetObject.transform.position;
        }

        public void ShowRotationGizmo(GameObject targetObject)
        {
            ShowGizmo(objectRotationGizmo, targetObject);
            rotationGizmoOriginalValues = targetObject.transform.rotation;
        }

        public void ShowScaleGizmo(GameObject targetObject)
        {
            ShowGizmo(objectScaleGizmo, targetObject);
            scaleGizmoOriginalValues = targetObject.transform.localScale;
        }

        /// <summary>
        /// Checks move, then rotation, then scale, and commits the first gizmo that is enabled. If
        /// none is enabled, nothing happens.
        /// </summary>
        private void ResolveGizmo()
        {
            if (objectMoveGizmo.Gizmo.IsEnabled)
            {
                MoveItem();
            }
            else if (objectRotationGizmo.Gizmo.IsEnabled)
            {
                RotateItem();
            }
            else if (objectScaleGizmo.Gizmo.IsEnabled)
            {
                ScaleItem();
            }
        }

        private void MoveItem()
        {
            if (gizmoTargetObject != null)
            {
                // Records the change from the position captured in ShowMoveGizmo to the current
                // position as an undoable command.
                MoveItemCommand moveItemCommand = new MoveItemCommand(gizmoTargetObject, moveGizmoOriginalValues,
                    gizmoTargetObject.transform.position);
                Execute(moveItemCommand);
            }
            // The gizmo is freed even when the target has been destroyed in the meantime and no
            // command was recorded.
            FreeGizmo(objectMoveGizmo);
        }

        private void RotateItem()
        {
            if (gizmoTargetObject != null)
            {
                RotateItemCommand rotateItemCommand = new RotateItemCommand(gizmoTargetObject,
                    rotationGizmoOriginalValues, gizmoTargetObject.transform.rotation);
                Execute(rotateItemCommand);
            }
            FreeGizmo(objectRotationGizmo);
        }

        private void ScaleItem()
        {
            if (gizmoTargetObject != null)
            {
                ScaleItemCommand scaleItemCommand = new ScaleItemCommand(gizmoTargetObject, scaleGizmoOriginalValues,
                    gizmoTargetObject.transform.localScale);
                Execute(scaleItemCommand);
            }
            FreeGizmo(objectScaleGizmo);
        }

        /// <summary>
        /// Disables the gizmo, clears the target and hides the gizmo app. Going through
        /// GizmoShowing also refreshes the menu buttons.
        /// </summary>
        private void FreeGizmo(ObjectTransformGizmo objectTransformGizmo)
        {
            objectTransformGizmo.Gizmo.SetEnabled(false);
            GizmoShowing = false;
            gizmoTargetObject = null;
            rtgApp.SetActive(false);
        }

        private void Update()
        {
            // Escape cancels every pending mode in a single press: item placement, node placement
            // on a route or line under edit, and the initial creation of a route or line.
            if (_inputService.GetButtonDown(InputGeneralEscape))
            {
                _createPrefabOnClick = false;
                if (ObjectUtil.IsNotNull(_frManager.GetUnderEditModeRoute()))
                {
                    createFreeRouteNodeOnClick = false;
                }

                if (ObjectUtil.IsNotNull(_lineManager.GetUnderEditModeLine()))
                {
                    createCircuitLineNodeOnclick = false;
                }

                _lineManager._underInitCreationLine = false;
                _frManager._underInitCreationRoute = false;

                if (GizmoShowing)
                {
                    // The gizmo edit is committed first. After that, the route and line managers
                    // react if they have a selected node.
                    ResolveGizmo();

                    if (ObjectUtil.IsNotNull(_frManager._selectedNode))
                    {
                        _frManager.OnResolveGizmo(_inputMapService);
                    }

                    if (ObjectUtil.IsNotNull(_lineManager._selectedNode))
                    {
                        _lineManager.OnResolveGizmo(_inputMapService);
                    }
                }
            }

            // Undo and redo are checked every frame, independently of Escape. Their own guards
            // block them while a gizmo or develop panel is open.
            if (_inputService.GetButtonDown(InputGeneralControlZ))
            {
                Undo();
            }

            if (_inputService.GetButtonDown(InputGeneralControlY))
            {
                Redo();
            }
        }

        public void EnableCreateOnClick(bool enable)
        {
            _createPrefabOnClick = enable;
        }

        public void CreateSelectedItem(Vector3 ground)
        {
            // The command is given this service so it can create the item through CreateItem.
            CreateItemCommand createItemCommand =
                new CreateItemCommand(_prefabToCreate, _itemTypeToCreate, ground, this);
            Execute(createItemCommand);
        }

        /// <summary>
        /// True while an item is armed for placement or a gizmo is open.
        /// </summary>
        public bool IsItemSelected()
        {
            return _createPrefabOnClick || gizmoShowing;
        }

        public void HideItemOptionsPanel()
        {
            // Each panel type is closed its own way. Route popups are closed, item panels are
            // disabled, and free route or circuit line canvases are destroyed immediately. The
            // reference is cleared for every type.
            if (itemOptionsPanel == null)
            {
                return;
            }

            if (itemOptionsPanel is EditRoutePanelController)
            {
                itemOptionsPanel.GetComponentInParent<EditRoutePopupUI>().Close();
            }
            else if (itemOptionsPanel is TrainingManager.ItemController)
            {
                itemOptionsPanel.EnablePanelRecursively(false);
            }
            else if (itemOptionsPanel is FreeRoutePanelController)
            {
                DestroyImmediate(itemOptionsPanel.GetComponentInParent<EditFreeRoutesCanvas>().gameObject);
            }
            else if (itemOptionsPanel is CircuitLinePanelController)
            {
                DestroyImmediate(itemOptionsPanel.GetComponentInParent<EditCircuitLinesCanvas>().gameObject);
            }

            itemOptionsPanel = null;
        }

        private void CheckForNetworkEntitiesEnable()
        {
            // FindObjectsOfTypeAll also returns inactive objects, which lets this method find them
            // and activate them. Only identities that are neither client nor server are activated.
            // Objects the free route manager reports as route extra characters are left as they
            // are.
            NetworkIdentity[] networkIdentities = Resources.FindObjectsOfTypeAll<NetworkIdentity>();
            foreach (NetworkIdentity networkIdentity in networkIdentities)
            {
                if (!networkIdentity.isClient && !networkIdentity.isServer && !_frManager.isRouteExtraChar(networkIdentity.gameObject))
                {
                    networkIdentity.gameObject.SetActive(true);
                }
            }
        }

        public void StartCheckingHash(string scriptPath, TMP_InputField textArea)
        {
            // The hash check runs as a coroutine on this component. It stops if this GameObject is
            // deactivated or destroyed.
            StartCoroutine(HashChecker.IRefresh(scriptPath, textArea));
        }
    }
}
