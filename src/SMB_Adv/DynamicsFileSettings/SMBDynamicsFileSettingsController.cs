/*
 * Builds a settings window of grouped items and saves or loads all their values as a file. Init,
 * reached through the panels controller, creates one group view per BaseItem.Category value. It
 * then collects every BaseItem under itemsContainer, gives each item a view in its category's
 * group and initialises it, and finally may load a file named in PlayerPrefs and then one passed
 * on the command line. Files hold one JSON line per item in settingItems order, so saving and
 * loading depend on that list keeping the same items in the same order. Update toggles the window
 * with Left Shift + S and feeds every item each frame.
 */
using SFB;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SMB_Adv.Debug;
using SMB_Adv.DynamicsFileSettings.Views;
using SMB_Adv.Dynamics;
using RuntimeCurveEditor;
using System.Linq;
using System.IO;
using System;

namespace SMB_Adv.DynamicsFileSettings
{
    public class SMBDynamicsFileSettingsController : SMBDebugPanel
    {
        [SerializeField] GameObject dynamicSettingsWindow;

        [HideInInspector]
        public ILeanControllerExposedData leanController;

        [Header("File Name Options")]
        [SerializeField] string fileNamesRoot;
        [SerializeField] string fileNamesExtension;
        [SerializeField] Text _currentLoadedFileName;

        public bool SET_CONFIGFILE_AT_START = false;
        public GameObject prefabGroup;
        public Transform groupsContainer;
        public List<BaseItem> settingItems;

        [SerializeField] GameObject itemsContainer;

        GroupViewControlller[] groupViewControlllers;

        [SerializeField] private RTAnimationCurve _rtAnimationCurve;
        public RTAnimationCurve RtAnimationCurve
        {
            get
            {
                return _rtAnimationCurve;
            }
        }

        [Header("Curve Editor Window Options")]
        public Vector2 windowStartingPosition;
        /// <summary>
        /// The window is centred horizontally and placed 10% below the top of the screen, e.g.
        /// (960, 972) on a 1920×1080 screen.
        /// </summary>
        private Vector3 defaultWindowPos = new Vector3(Screen.width * 0.5f, Screen.height - Screen.height * 0.1f, 0);

        private string inputArgs = "";

        /// <summary>
        /// Tracks only the shortcut's toggles; ShowDynamicSettingsPanel and
        /// HideDynamicSettingsPanel do not change it.
        /// </summary>
        private bool showWindow = false;

        /// <summary>
        /// Holds the last path saved to, and stays null until the first save that gets a path.
        /// </summary>
        private string _defaultSettingsFilePath;

        protected override void Init()
        {
            leanController = debugPanelController.leanController;
           
            // Without a lean controller the window is never built, no items are collected and no
            // file is loaded.
            if (leanController == null)
            {
                UnityEngine.Debug.Log("SMBDynamicsFileSettingsController initialized error: SMBDynamicsController not found!");
                return;
            }

            // The UI must be built first, because loading copies values into settingItems, which
            // CreateUI fills.
            CreateUI();

            // Runs after CreateUI, so a file named on the command line is applied after, and over,
            // the one stored in PlayerPrefs.
            LoadFromFileCommandLine();

            UnityEngine.Debug.Log("SMBDynamicsFileSettingsController initialized");
        }

        void LoadFromFileCommandLine()
        {
             // Only the first argument after the executable is checked. A value containing
             // "projectpath" is ignored, and any other value is treated as a settings file path.
             string[] args = System.Environment.GetCommandLineArgs();//get path from SMBGamelauncher settings

            if (args.Length > 1)
            {
                inputArgs = args[1];
                if(!inputArgs.Contains("projectpath")) LoadDefaultSetting(inputArgs);
            }
           
        }

        private void CreateUI()
        {
            CreateGroups();
            InitItems();
        }

        private void InitItems()
        {
            // Items come back in hierarchy order without inactive children. They are appended, so
            // any entries already in settingItems come first, and the final order sets the line
            // index each item gets in saved files.
            BaseItem[] items = itemsContainer.GetComponentsInChildren<BaseItem>();

            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    BaseItem item = items[i];
                    item.SetController(this);
                    settingItems.Add(item);
                    // An item whose category has no group gets no view but is still initialised.
                    Transform container = GetGroupContainer(item);
                    if (container)
                    {
                        item.InstantiateView(container);
                        // Forces the window's layout to recalculate immediately after each view is
                        // added.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(dynamicSettingsWindow.GetComponent<RectTransform>());
                    }
                    item.Init();
                }

                // The stored file is loaded only when the flag saved by
                // SetIfLoadSettingsFileAtStart is 1 and UpdateDefaultSettingsFile has stored a
                // path.
                if (GetIfLoadSettingsFileAtStart())
                    if (PlayerPrefs.HasKey("InitialSettingsFile"))
                    {
                        LoadDefaultSetting(PlayerPrefs.GetString("InitialSettingsFile"));
                    }
            }
        }

        public void SetIfLoadSettingsFileAtStart(bool value)
        {
            PlayerPrefs.SetInt("LoadSettingsFileAtStart", value ? 1 : 0);
        }

        public bool GetIfLoadSettingsFileAtStart()
        {
            // A missing key reads as 0, so by default no file is loaded at start.
            return PlayerPrefs.GetInt("LoadSettingsFileAtStart").Equals(1);
        }

        private Transform GetGroupContainer(BaseItem baseItem)
        {
            // The first group with a matching category wins; the method returns null when none
            // matches.
            foreach (GroupViewControlller gvc in groupViewControlllers)
            {
                if (baseItem.category == gvc.category)
                {
                    return gvc.container.transform;
                }
            }

            return null;
        }

        void Update()
        {
            // Left Shift must be held when S goes down, and GetKeyDown fires only on the press
            // frame, so holding both keys toggles once.
            if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.S))
            {
                showWindow = !showWindow;
                if (showWindow)
                {
                    ShowDynamicSettingsPanel();
                }
                else
                {
                    HideDynamicSettingsPanel();
                }
            }

            // Every item is fed each frame, even while the window is hidden.
            for (int i = 0; i < settingItems.Count; i++)
            {
                settingItems[i].Feed();
            }
        }

        public void ShowDynamicSettingsPanel() {
            dynamicSettingsWindow.SetActive(true);
            dynamicSettingsWindow.transform.position = defaultWindowPos;
        }

        public void HideDynamicSettingsPanel() {
            dynamicSettingsWindow.SetActive(false);
        }

        public void SwitchDynamicSettingVisibility()
        {
            // Uses the window's actual active state rather than showWindow.
            if (dynamicSettingsWindow.activeInHierarchy)
            {
                HideDynamicSettingsPanel();
            }
            else
            {
                ShowDynamicSettingsPanel();
            }
        }

        void CreateGroups()
        {
            // One group is created per enum value, in the order Enum.GetValues returns them, which
            // follows their underlying numbers.
            Array categories = Enum.GetValues(typeof(BaseItem.Category));
            Rearrange(ref categories);
            groupViewControlllers = new GroupViewControlller[categories.Length];

            int count = 0;

            foreach (var c in categories)
            {
                GroupViewControlller gvc = Instantiate(prefabGroup, groupsContainer).GetComponent<GroupViewControlller>();
                // Each group receives the window, the enum member's name and the category that
                // GetGroupContainer later matches items against.
                gvc.Init(dynamicSettingsWindow, Enum.GetName(typeof(BaseItem.Category), c), (BaseItem.Category)c);
                groupViewControlllers[count] = gvc;
                count++;
            }
        }

        void Rearrange(ref Array categories)
        {
        }

        private void LoadDefaultSetting(string fullpath)
        {
            // Only the directory is checked; a file name inside an existing directory is passed on
            // to LoadFromJSON. A bare file name has an empty directory part, which fails this
            // check and shows "File Not Found".
            if (Directory.Exists(Path.GetDirectoryName(fullpath)))
            {
                // Normalize file separators
                fullpath = fullpath.Replace("\\", "/");
                LoadFromJSON(fullpath);

                _currentLoadedFileName.text = Path.GetFileName(fullpath);
            }
            else
            {
                _currentLoadedFileName.text = "File Not Found";
            }
        }

        

        public void Load()
        {
            var extensions = new[] {
                new ExtensionFilter("Settings Files", "json" )
            };

            string[] paths = StandaloneFileBrowser.OpenFilePanel("Settings Files", fileNamesRoot, extensions, false);

            // A null or empty result leaves the current settings and file name untouched;
            // multi-select is off, so only the first path is used.
            if (ObjectUtil.IsNull(paths) || paths.Length == 0)
            {
                return;
            }

            string fullpath = paths[0];

            // Normalize file separators
            fullpath = fullpath.Replace("\\", "/");

            LoadFromJSON(fullpath);

            _currentLoadedFileName.text = Path.GetFileName(fullpath);
         
        }

        public void Save(bool loadAsDefault)
        {
            // Offers MotoSettings with the configured extension as the default name; an empty
            // result returns without writing.
            string fullpath = StandaloneFileBrowser.SaveFilePanel("Settings Files", fileNamesRoot, "MotoSettings", fileNamesExtension);
            if (string.IsNullOrEmpty(fullpath)) return;

            // Normalize file separators
            fullpath = fullpath.Replace("\\", "/");

            WriteToJSON(fullpath);

            // Recorded even when loadAsDefault is false, so UpdateDefaultSettingsFile sees the
            // last path saved to.
            _defaultSettingsFilePath = fullpath;

            // Reloading the file just written re-applies the saved values to the views and shows
            // its name as the current file.
            if (loadAsDefault)
            {
                print("grabo por defecto");
                LoadFromJSON(fullpath);

                _currentLoadedFileName.text = Path.GetFileName(fullpath);
            }
        }

        private void OpenConfirmWindow()
        {
           
        }

        public void UpdateDefaultSettingsFile()
        {
            Save(true);

            // Save leaves _defaultSettingsFilePath unchanged when no path is chosen, so the value
            // stored here may come from an earlier save.
            if (ObjectUtil.IsNotNull(_defaultSettingsFilePath))
            {
                PlayerPrefs.SetString("InitialSettingsFile", _defaultSettingsFilePath);
            }
        }

        private void WriteToJSON(string fullpath)
        {
            WriteTempFileUtils.CreateDirectory(WriteTempFileUtils.ExtractDirectory(fullpath));

            // File.CreateText replaces any existing file; item i is then written as line i with
            // JsonUtility.
            StreamWriter writer = File.CreateText(fullpath);

            for(int i = 0; i < settingItems.Count; i++)
            {
                var json = JsonUtility.ToJson(settingItems[i]);
                writer.WriteLine(json);
            }

            writer.Close();
        }

        /// <summary>
        /// Reads a file written by WriteToJSON: line i holds the values of settingItems[i], which
        /// are put back into the item and shown in its view.
        /// </summary>
        private void LoadFromJSON(string fullpath)
        {
            string[] lines = File.ReadAllLines(fullpath);

            // Only the shorter of the two counts is applied. For example, 5 lines and 7 items
            // update items 0–4 and leave items 5 and 6 as they were.
            for (int i = 0; i < settingItems.Count && i < lines.Length; i++)
            {
                JsonUtility.FromJsonOverwrite(lines[i], settingItems[i]);
                settingItems[i].RefreshView();
            }
        }
}
}
