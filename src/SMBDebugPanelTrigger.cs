/*
 * Toggles a set of debug panels from a button. The first click instantiates the panels prefab
 * under the container. Each click then starts the panels or closes them, depending on whether they
 * are showing, and refreshes the button label.
 */
using SMB_Adv.Debug;
using UnityEngine;
using UnityEngine.UI;

public class SMBDebugPanelTrigger : MonoBehaviour
{
    [SerializeField] GameObject debugContainer;
    [SerializeField] GameObject debugWindowsPrefab;
    [SerializeField] Text buttonText;

    SMBDebugPanelsController debugPanelsController;
    void Start()
    {
        UpdateText();
    }

    public void Onclick()
    {
        // Unity's bool test on an object is also false for a destroyed object, so a destroyed
        // controller is created again.
        if (!debugPanelsController)
        {
            debugPanelsController = Instantiate(debugWindowsPrefab, debugContainer.transform).GetComponent<SMBDebugPanelsController>();
        }

        if (!debugPanelsController.showingPanels)
        {
            debugPanelsController.DoStart();
        }
        else
        {
            debugPanelsController.Close();
        }

        UpdateText();
    }

    void UpdateText()
    {
        // Before the first click no controller exists, so the label keeps its designed text.
        if (debugPanelsController)
        {
            buttonText.text = debugPanelsController.showingPanels ? "Ocultar panel de debug" : "Mostrar panel de debug";
        }
    }

}
