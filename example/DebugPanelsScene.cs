// The host's part for the motorbike debug panels: adds to the motorbike test scene the debug button and
// the panels prefab (a Resources prefab with its UI children wired as a designer would in the editor).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using RuntimeCurveEditor;
using SMB_Adv.Debug;
using SMB_Adv.DynamicsFileSettings;
using SMB_Adv.DynamicsFileSettings.Views;
using SMB_Adv.Motorbike;
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;

public static class DebugPanelsScene
{
    public static readonly Color32 ButtonOn = new Color32(0, 200, 0, 255), ButtonOff = new Color32(128, 128, 128, 255);
    public static readonly Color InDZ = Color.green, OutOfDZ = Color.red;

    public class Handles
    {
        public Button button;
        public Text buttonText;
        public GameObject container;
        public GameObject prefab;
        public VPTelemetry telemetry;

        public SMBDebugPanelsController Panels => container.GetComponentInChildren<SMBDebugPanelsController>(true);
        public T Find<T>(string name) where T : Component
        {
            foreach (T c in container.GetComponentsInChildren<T>(true))
                if (c.name == name)
                    return c;
            return null;
        }
    }

    /// <summary>
    /// Adds the debug UI to a scene built by MotorbikeScene.Build, before its first Host.Step.
    /// Settings files are offered under settingsRoot.
    /// </summary>
    public static Handles Add(MotorbikeScene.Handles bike, string settingsRoot)
    {
        var h = new Handles { telemetry = bike.root.AddComponent<VPTelemetry>() };
        h.prefab = PanelsPrefab(settingsRoot);
        Host.AddResource("Debug/SMBDebugPanels", h.prefab);

        var canvas = new GameObject("DebugCanvas");
        h.container = Child(canvas, "DebugContainer");
        h.button = Child(canvas, "DebugButton").AddComponent<Button>();
        h.buttonText = Child(h.button.gameObject, "Text").AddComponent<Text>();
        h.buttonText.text = "Debug";
        var trigger = h.button.gameObject.AddComponent<SMBDebugPanelTrigger>();
        MotorbikeScene.Set(trigger, "debugContainer", h.container);
        MotorbikeScene.Set(trigger, "debugWindowsPrefab", h.prefab);
        MotorbikeScene.Set(trigger, "buttonText", h.buttonText);
        h.button.onClick.AddListener(trigger.Onclick);
        return h;
    }

    static GameObject PanelsPrefab(string settingsRoot)
    {
        var root = new GameObject("SMBDebugPanels");
        var panels = root.AddComponent<SMBDebugPanelsController>();
        var canvas = Child(root, "CanvasDebug");
        canvas.SetActive(false);
        MotorbikeScene.Set(panels, "canvasDebug", canvas);

        var topBar = Child(canvas, "TopBar").AddComponent<SMBTopbarController>();
        topBar.colorBarButtonOn = ButtonOn;
        topBar.colorBarButtonOff = ButtonOff;
        var dataPanel = Wire(Child(canvas, "DataPanel").AddComponent<SMBDynamicsDataPanelController>());
        var drivingPanel = Wire(Child(canvas, "DrivingPanel").AddComponent<SMBPermanentDrivingPanelController>());
        MotorbikeScene.Set(panels, "dynamicsDataPanelController", dataPanel);
        MotorbikeScene.Set(panels, "permanentDrivingPanelController", drivingPanel);

        var dataButton = TopbarButton<SMBTopbarButton>(topBar, "DataButton", true);
        MotorbikeScene.Set(dataButton, "objectLinked", dataPanel.gameObject);
        MotorbikeScene.Set(TopbarButton<SMBTopbarButton>(topBar, "DrivingButton", true), "findObject", "DrivingPanel");
        MotorbikeScene.Set(panels, "TelemetryButton", TopbarButton<SMBTopbarTelemetryButton>(topBar, "TelemetryButton", false));
        var blockerButton = TopbarButton<SMBTopbarButtonWithNotification>(topBar, "BlockerButton", true);
        MotorbikeScene.Set(blockerButton, "notificationImage", Child(blockerButton.gameObject, "Notification").AddComponent<Image>());
        MotorbikeScene.Set(blockerButton, "colorBarButtonOn", new Color32(255, 0, 0, 255));
        MotorbikeScene.Set(blockerButton, "colorBarButtonOff", new Color32(255, 255, 255, 0));

        var blockerPanel = Wire(Child(canvas, "IgnitionBlockerPanel").AddComponent<SMBIgnitionBlockerPanelController>());
        MotorbikeScene.Set(blockerPanel, "topbarBlockerButton", blockerButton);
        MotorbikeScene.Set(panels, "ignitionBlockerPanelController", blockerPanel);

        MotorbikeScene.Set(panels, "fileSettingsController", SettingsController(canvas, settingsRoot));
        return root;
    }

    static SMBDynamicsFileSettingsController SettingsController(GameObject canvas, string settingsRoot)
    {
        var go = Child(canvas, "DynamicsFileSettings");
        var settings = go.AddComponent<SMBDynamicsFileSettingsController>();
        var window = Child(go, "DynamicSettingsWindow");
        window.SetActive(false);
        var windowView = Wire(window.AddComponent<WindowViewController>());
        MotorbikeScene.Set(windowView, "dynamicSettingsController", settings);
        MotorbikeScene.Set(settings, "dynamicSettingsWindow", window);
        MotorbikeScene.Set(settings, "fileNamesRoot", settingsRoot);
        MotorbikeScene.Set(settings, "fileNamesExtension", "json");
        MotorbikeScene.Set(settings, "_currentLoadedFileName", Child(go, "CurrentFile").AddComponent<Text>());
        MotorbikeScene.Set(settings, "_rtAnimationCurve", Child(canvas, "CurveEditor").AddComponent<RTAnimationCurve>());
        settings.groupsContainer = Child(window, "Groups").transform;
        settings.settingItems = new List<BaseItem>();

        var group = Wire(new GameObject("Group").AddComponent<GroupViewControlller>());
        Host.AddResource("DynamicSettings/Group", group.gameObject);
        settings.prefabGroup = group.gameObject;

        var items = Child(go, "Items");
        MotorbikeScene.Set(settings, "itemsContainer", items);
        Item<DSDZBodyRoll, NormalizedClampedItemView>(items, "DZ body roll", BaseItem.Category.BODYROLL, i => i.initilValue = 0.05f);
        Item<ClampedFloatItem, ClampedItemView>(items, "Max roll", BaseItem.Category.VIRUTAL_MOTORBIKE, i => { i.minValue = 0f; i.maxValue = 90f; i.value = 45f; });
        Item<NormalizedRangedFloatItem, NormalizedRangedItemView>(items, "Autosteer range", BaseItem.Category.AUTO_HB_STEERING, i => { i.bottomValue = 0.1f; i.topValue = 0.9f; });
        Item<RangedFloatItem, DynamicSettings.RangedItemView>(items, "Screen range", BaseItem.Category.SISTEMS, i => { i.bottomValue = 0.2f; i.topValue = 0.4f; });
        Item<ToggleItem, ToggleItemView>(items, "Allow body roll", BaseItem.Category.BODYROLL, i => i.value = true);
        Item<DropdownItem, DropdownItemView>(items, "Shift mode", BaseItem.Category.VIRUTAL_MOTORBIKE, i => i.currentOptionSelected = 1);
        Item<CurveFloatItem, CurveItemView>(items, "Roll per speed", BaseItem.Category.BODYROLL, i => i.curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.6f)));
        return settings;
    }

    static void Item<TItem, TView>(GameObject items, string caption, BaseItem.Category category, Action<TItem> values) where TItem : BaseItem where TView : ItemView
    {
        var item = Child(items, caption).AddComponent<TItem>();
        item.caption = caption;
        item.help = "Help: " + caption;
        item.category = category;
        values(item);
        TView view = Wire(new GameObject(typeof(TView).Name).AddComponent<TView>());
        if (view is DropdownItemView dropdownView)
            dropdownView.dropdown.AddOptions(new List<string> { "Manual", "Autoshift" });
        Host.AddResource("DynamicSettings/" + typeof(TView).Name, view.gameObject);
        item.itemViewPrefab = view.gameObject;
    }

    static T TopbarButton<T>(SMBTopbarController topBar, string name, bool isOn) where T : SMBTopbarButton
    {
        var go = Child(topBar.gameObject, name);
        go.AddComponent<Image>();
        Child(go, "Text").AddComponent<Text>().text = name;
        var button = go.AddComponent<T>();
        MotorbikeScene.Set(button, "isOn", isOn);
        return button;
    }

    /// <summary>
    /// Gives every unset UI field of the component (texts, images, toggles, sliders, input fields,
    /// dropdowns, containers, slider items) a child object of the field's name, as a designer links them.
    /// </summary>
    static T Wire<T>(T component) where T : Component
    {
        for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool ui = typeof(Graphic).IsAssignableFrom(f.FieldType) || typeof(Selectable).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(SMBSliderItem);
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                if (f.GetValue(component) != null || !(ui || f.FieldType == typeof(GameObject)) || !serialized || f.IsDefined(typeof(HideInInspector), false))
                    continue;
                GameObject child = Child(component.gameObject, f.Name);
                f.SetValue(component, ui ? child.AddComponent(f.FieldType) : child);
                if (f.GetValue(component) is SMBSliderItem slider)
                {
                    Wire(slider);
                    MotorbikeScene.Set(slider, "inDZColor", InDZ);
                    MotorbikeScene.Set(slider, "outOfDZColor", OutOfDZ);
                    MotorbikeScene.GetField<Slider>(slider, "slider").minValue = -1f;
                }
            }
        return component;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// What the shown panels display: the button, the driving panel, the data panel's toggles and
    /// sliders, the top bar and the settings items.
    /// </summary>
    public static string Describe(Handles h)
    {
        var s = new StringBuilder();
        s.AppendLine("debug button: \"" + h.buttonText.text + "\"");
        SMBDebugPanelsController panels = h.Panels;
        if (panels == null || !panels.showingPanels)
            return s.Append("panels hidden").ToString();
        s.AppendLine("driving panel:");
        foreach (Text t in panels.GetComponentInChildren<SMBPermanentDrivingPanelController>().GetComponentsInChildren<Text>())
            s.AppendLine("  " + t.text);
        var data = panels.GetComponentInChildren<SMBDynamicsDataPanelController>(true);
        s.AppendLine("dynamics data panel:" + (data.gameObject.activeInHierarchy ? "" : " (hidden)"));
        s.AppendLine("  body found " + MotorbikeScene.GetField<Toggle>(data, "toogleBodyFound").isOn + "  ready " + MotorbikeScene.GetField<Toggle>(data, "toogleReady").isOn);
        foreach (SMBSliderItem item in data.GetComponentsInChildren<SMBSliderItem>(true))
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0,-20} {1,10} {2}", item.name, MotorbikeScene.GetField<Text>(item, "textValue").text,
                MotorbikeScene.GetField<Image>(item, "sliderImage").color == InDZ ? "in dead zone" : "out of dead zone"));
        s.Append("top bar:");
        foreach (SMBTopbarButton b in panels.GetComponentsInChildren<SMBTopbarButton>())
            s.Append("  " + b.name + (b.GetComponent<Image>().color == (Color)ButtonOn ? " on" : " off"));
        s.AppendLine();
        var blocker = MotorbikeScene.GetField<Image>(panels.GetComponentInChildren<SMBTopbarButtonWithNotification>(), "notificationImage");
        s.AppendLine("ignition blocked notification: " + (blocker.color.a > 0f ? "shown" : "off"));
        s.AppendLine("dynamics settings (" + MotorbikeScene.GetField<Text>(panels.GetComponentInChildren<SMBDynamicsFileSettingsController>(), "_currentLoadedFileName").text + "):");
        foreach (BaseItem item in panels.GetComponentInChildren<SMBDynamicsFileSettingsController>().settingItems)
            s.AppendLine("  " + JsonUtility.ToJson(item));
        return s.ToString().TrimEnd();
    }
}
