/*
 * A top-bar toggle that colours its image and label from the shared SMBTopbarController, and shows
 * or hides a linked GameObject to match its isOn flag. On Start it finds the top-bar controller if
 * none is assigned, resolves the linked object, caches its own Image and child Text, then applies
 * the initial state. Each click flips isOn and applies it again.
 */
using UnityEngine;
using UnityEngine.UI;
using SMB_Adv.Dynamics;
using VehiclePhysics;

namespace SMB_Adv.Debug
{
    public class SMBTopbarButton : MonoBehaviour
    {
        [HideInInspector]
        public SMBTopbarController topbarController;
        [SerializeField] protected GameObject objectLinked;
        [SerializeField] protected string findObject;
        [SerializeField] protected bool isOn;

        protected Image buttonImage;
        protected Text buttonText;

        private void Start()
        {
            Initialize();
        }

        protected void Initialize()
        {
            // A controller assigned beforehand is kept; otherwise the first one found in the scene
            // is used.
            if (!topbarController)
            {
                topbarController = FindObjectOfType<SMBTopbarController>();
            }

            LookForObjectLinked();

            // Both caches must be filled before UpdateState, which colours them.
            buttonImage = GetComponent<Image>();
            buttonText = GetComponentInChildren<Text>();
            UpdateState();
        }

        protected virtual void LookForObjectLinked()
        {
            // An object set in the Inspector takes precedence. Otherwise the object is looked up
            // by name, which finds only active objects. A miss is logged and the button keeps
            // working without a link.
            if (!objectLinked && !string.IsNullOrEmpty(findObject))
            {
                objectLinked = GameObject.Find(findObject);

                if (objectLinked == null)
                {
                    UnityEngine.Debug.LogError("Object linked not found!: " + findObject);
                }
            }
        }

        protected void UpdateState()
        {
            if (isOn)
            {
                buttonImage.color = topbarController.colorBarButtonOn;
                buttonText.color = topbarController.colorBarButtonOn;
            }
            else
            {
                buttonImage.color = topbarController.colorBarButtonOff;
                buttonText.color = topbarController.colorBarButtonOff;
            }

            // With no linked object, the button only changes colour.
            if (objectLinked)
            {
                objectLinked.SetActive(isOn);
            }
        }


        public void OnClick()
        {
            isOn = !isOn;
            UpdateState();
        }
    }

   
}
