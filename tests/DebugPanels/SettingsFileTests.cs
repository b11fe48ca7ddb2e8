/*
 * Checks the dynamics settings window inside the debug panels. It covers the category groups and
 * item views, how the views write back to items, saving items to a JSON file with one line per
 * item, loading that file back, and the default file kept in PlayerPrefs across a restart. File
 * choices go through Type, which puts the path on console input before Save, Load or
 * OverwriteDefaultSetting reads it; an empty line acts as a cancelled choice.
 */
using System.IO;
using SMB_Adv.DynamicsFileSettings;
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DebugPanels
{
    public class SettingsFileTests : Kit
    {
        [Fact]
        public void WindowHasACollapsedGroupPerCategoryFedItemsAndShiftSToggle()
        {
            Open();
            GroupViewControlller[] groups = Settings.groupsContainer.GetComponentsInChildren<GroupViewControlller>(true);
            // There are four groups, captioned in this order, and each starts collapsed.
            Assert.Equal(new[] { "SISTEMS", "BODYROLL", "VIRUTAL_MOTORBIKE", "AUTO_HB_STEERING" }, System.Array.ConvertAll(groups, g => Field<Text>(g, "caption").text));
            foreach (GroupViewControlller g in groups)
            {
                Assert.False(g.container.activeSelf);
                // Each view sits in the group whose category matches its item; the item is found
                // by matching its view field.
                foreach (ItemView view in g.container.GetComponentsInChildren<ItemView>(true))
                    Assert.Equal(g.category, Settings.settingItems.Find(i => View<ItemView>(i) == view).category);
            }
            // There are seven views in all, one per settings item.
            Assert.Equal(7, Settings.groupsContainer.GetComponentsInChildren<ItemView>(true).Length);

            // The body-roll dead zone is fed to its view each frame.
            var dz = Item<DSDZBodyRoll>();
            // Setting the item's value shows up in the view's current-value field after one frame,
            // as "0.25".
            dz.value = 0.25f;
            Host.Step();
            Assert.Equal("0.25", Field<InputField>(View<NormalizedClampedItemView>(dz), "ifCurrentValue").text);

            GameObject window = Field<GameObject>(Settings, "dynamicSettingsWindow");
            // Shift+S opens the window. Releasing S for a frame and pressing it again, with Shift
            // still held, closes it.
            Host.SetKey(KeyCode.LeftShift, true);
            Host.SetKey(KeyCode.S, true);
            Host.Step();
            Assert.True(window.activeSelf);
            Host.SetKey(KeyCode.S, false);
            Host.Step();
            Host.SetKey(KeyCode.S, true);
            Host.Step();
            Assert.False(window.activeSelf);
        }

        [Fact]
        public void ViewsEditTheirItemsAndTheCurveItemOpensTheEditor()
        {
            Open();
            // Shows the settings panel, expands every group and runs a frame, so all views are
            // drawn before they are edited.
            Settings.ShowDynamicSettingsPanel();
            foreach (GroupViewControlller g in Settings.groupsContainer.GetComponentsInChildren<GroupViewControlller>(true))
                g.ShowHideContent();
            Host.Step();

            var clamped = Item<ClampedFloatItem>();
            ClampedItemView clampedView = View<ClampedItemView>(clamped);
            clamped.RefreshView();
            Assert.Equal("90", Field<InputField>(clampedView, "ifMaxValue").text);
            // Moving the slider to 60 sets the value. Typing 50 as the maximum sets the maximum
            // and clamps the value from 60 down to 50.
            Field<Slider>(clampedView, "sliderCurrentValue").value = 60f;
            Assert.Equal(60f, clamped.value);
            Field<InputField>(clampedView, "ifMaxValue").text = "50";
            Assert.Equal(50f, clamped.maxValue);
            Assert.Equal(50f, clamped.value);

            var ranged = Item<RangedFloatItem>();
            Field<InputField>(View<DynamicSettings.RangedItemView>(ranged), "ifTopValue").text = "0.7";
            Field<InputField>(View<DynamicSettings.RangedItemView>(ranged), "ifBottomValue").text = "0.4";
            Assert.Equal((0.4f, 0.7f), (ranged.bottomValue, ranged.topValue));

            var normalized = Item<NormalizedRangedFloatItem>();
            Field<Slider>(View<NormalizedRangedItemView>(normalized), "sliderBottomValue").value = 0.3f;
            Assert.Equal(0.3f, normalized.bottomValue);

            // A cleared field or a lone sign while typing leaves every item as it was.
            string[] before = Settings.settingItems.ConvertAll(i => JsonUtility.ToJson(i)).ToArray();
            // Each input field gets an empty text and then a lone minus sign. Comparing every
            // item's JSON before and after shows that neither entry changed any item.
            foreach (InputField input in Settings.groupsContainer.GetComponentsInChildren<InputField>(true))
                foreach (string text in new[] { "", "-" })
                    input.text = text;
            Assert.Equal(before, Settings.settingItems.ConvertAll(i => JsonUtility.ToJson(i)).ToArray());

            var curve = Item<CurveFloatItem>();
            // Opening the curve hides the settings window and shows the curve editor, titled "Roll
            // per speed", with this item's curve as its first curve. Closing the editor shows the
            // settings window again.
            View<CurveItemView>(curve).ShowCurve();
            GameObject window = Field<GameObject>(Settings, "dynamicSettingsWindow");
            Assert.False(window.activeSelf);
            Assert.True(Settings.RtAnimationCurve.curveLines.curveWindow.visible);
            Assert.Same(curve.curve, Settings.RtAnimationCurve.curves[0]);
            Assert.Equal("Roll per speed", Settings.RtAnimationCurve.curveLines.curveWindow.Title.text);
            Settings.RtAnimationCurve.curveLines.curveWindow.Close();
            Assert.True(window.activeSelf);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void SavedFileHasALinePerItemAndLoadRestoresEveryItemAndView()
        {
            Open();
            string file = Path.Combine(dir, "settings", "Moto.json");
            var window = Field<GameObject>(Settings, "dynamicSettingsWindow").GetComponent<WindowViewController>();
            // The JSON of each item, in item order; the saved file must match it line for line.
            string[] saved = Settings.settingItems.ConvertAll(i => JsonUtility.ToJson(i)).ToArray();
            Type(file);
            window.Save(false);
            Assert.Equal(saved, File.ReadAllLines(file));

            // Changes one field of each item type, so the loads below have something to restore.
            Item<DSDZBodyRoll>().Load(0.5f);
            Item<ClampedFloatItem>().maxValue = 10f;
            Item<NormalizedRangedFloatItem>().topValue = 0.2f;
            Item<RangedFloatItem>().bottomValue = 3f;
            Item<ToggleItem>().value = false;
            Item<DropdownItem>().currentOptionSelected = 0;
            Item<CurveFloatItem>().curve = new AnimationCurve();

            // Cancelled panel: nothing changes.
            Type("");
            window.Load();
            Assert.Equal(10f, Item<ClampedFloatItem>().maxValue);

            Type(file);
            // Loading the saved file restores every item's JSON and the views: the file name
            // label, maximum 90, toggle on, dropdown index 1 and top value 0.9.
            window.Load();
            Assert.Equal(saved, Settings.settingItems.ConvertAll(i => JsonUtility.ToJson(i)).ToArray());
            Assert.Equal("Moto.json", Field<Text>(Settings, "_currentLoadedFileName").text);
            Assert.Equal("90", Field<InputField>(View<ClampedItemView>(Item<ClampedFloatItem>()), "ifMaxValue").text);
            Assert.True(Field<Toggle>(View<ToggleItemView>(Item<ToggleItem>()), "toggle").isOn);
            Assert.Equal(1, View<DropdownItemView>(Item<DropdownItem>()).dropdown.value);
            Assert.Equal("0.9", Field<InputField>(View<NormalizedRangedItemView>(Item<NormalizedRangedFloatItem>()), "ifTopValue").text);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void DefaultFileChoiceSurvivesARestart()
        {
            Open();
            string file = Path.Combine(dir, "settings", "Default.json");
            // These values differ from the scene's own (12 against the 45 seen at the end), so the
            // restart can show where they came from.
            Item<ClampedFloatItem>().value = 12f;
            Item<ToggleItem>().value = false;
            Settings.ShowDynamicSettingsPanel();
            Host.Step();
            var window = Field<GameObject>(Settings, "dynamicSettingsWindow").GetComponent<WindowViewController>();
            // With both toggles on, the typed path is saved as the default. It goes into
            // PlayerPrefs under InitialSettingsFile and into PlayerPrefs.json in the data folder,
            // which is what survives Quit.
            Field<Toggle>(window, "toggleSetAsDefault").isOn = true;
            Field<Toggle>(window, "toggleLoadSettingsFileByDefault").isOn = true;
            Type(file);
            window.OverwriteDefaultSetting();
            Assert.Equal(file, PlayerPrefs.GetString("InitialSettingsFile"));
            Assert.Contains(file, File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json")));

            // Restart: a new scene, the saved choice is read back from PlayerPrefs.
            Host.Quit();
            // The new scene loads the default file at start, bringing back 12 and false.
            Open();
            Assert.Equal(12f, Item<ClampedFloatItem>().value);
            Assert.False(Item<ToggleItem>().value);

            // Load at start switched off: the items keep their scene values.
            Host.Quit();
            // Set after Quit and before Open, so the new scene starts with loading turned off; 45
            // is the scene's own value.
            PlayerPrefs.SetInt("LoadSettingsFileAtStart", 0);
            Open();
            Assert.Equal(45f, Item<ClampedFloatItem>().value);
        }
    }
}
