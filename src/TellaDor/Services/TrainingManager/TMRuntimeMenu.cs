/*
 * Drives menu widgets from lists set in the inspector. The edit buttons keep their last state
 * until CheckButtonInteraction runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The editor's menu: its edit buttons are blocked while a gizmo is showing, and its develop
    /// panels hold the exercise scripts.
    /// </summary>
    public class TMRuntimeMenu : MonoBehaviour
    {
        [InjectOptional] private ITrainingManagerEditorSceneService editorSceneService;

        public List<Selectable> editButtons = new List<Selectable>();
        public List<GameObject> developPanels = new List<GameObject>();
        public GameObject objectsPanel;

        public void CheckButtonInteraction()
        {
            // The service arrives optionally and as an interface; if absent or not the concrete
            // editor service, buttons stay enabled. E.g. GizmoShowing true gives interactable
            // false.
            TrainingManagerEditorSceneService editor = editorSceneService as TrainingManagerEditorSceneService;
            bool interactable = editor == null || !editor.GizmoShowing;
            foreach (Selectable button in editButtons)
            {
                button.interactable = interactable;
            }
        }

        public void ShowObjectsPanel(bool show)
        {
            if (objectsPanel != null)
            {
                objectsPanel.SetActive(show);
            }
        }

        public void RestoreGlobalScripts()
        {
            // Restoring here means closing every develop panel.
            foreach (GameObject panel in developPanels)
            {
                panel.SetActive(false);
            }
        }

        public bool IsAnyDevelopPanelOpen()
        {
            // Null entries count as closed; activeSelf ignores whether a parent is inactive.
            return developPanels.Exists(x => x != null && x.activeSelf);
        }

        public void Dispose()
        {
            // Only the lists are emptied; the buttons and panels themselves are not destroyed.
            editButtons.Clear();
            developPanels.Clear();
        }
    }
}
