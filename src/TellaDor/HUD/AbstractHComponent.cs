using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TellaDor.Services;
using TellaDor.SimulatorModes;
using Zenject;

/// <summary>
/// Generates a component dynamically.
/// This component has the information necessary to get the ID of the screen that is managing it.
/// </summary>
namespace TellaDor.HUD
{
    /// <summary>
    /// Base class for HUD components that are bound to a descriptor and a parent screen.
    /// </summary>
    public abstract class AbstractHComponent : MonoBehaviour, IHComponent
    {    
        #region INJECTION

        [Inject] protected DiContainer _container;
        [Inject(Id = "descriptorsToComponents")]
        protected Dictionary<string, string> DescriptorToComponent;
        [Inject] protected ISimulatorModes _simulatorModes;
        [Inject] private ILocalizationService _localization;

        #endregion

        private static readonly Color whiteText = new Color(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// This string show the type of component/hud element
        ///  to the HWidget/Widgets can be required the Data Assigner to get the action string.
        /// </summary>
        /// <remarks>
        /// Actualy only one type of component/element but components got TelladorHGameObject that has a component with all this informarion for specific type of component and each of them are composite by the main component PLUS a specific dll DescripterComponent
        /// </remarks>
        public virtual string ComponentID
        {
            // Unless this is overridden, the id is based on the hash code, so it is not stable
            // between runs.
            get { return GetHashCode().ToString(); ; }
        }

        public ILocalizationService Localization { get { return _localization; } }
        public IHComponentDescriptor ComponentDescriptor { get; protected set; }

        protected object _screenData = null;
        protected IHScreen _screen = null;

        [Inject] protected IGUIService _guiService;


        //this list are populate if the Hgame Object has a HWidget component.
        public List<HWidget> hudElements;
        public List<AbstractHComponent> hudComponents;

        private List<AbstractHComponent> componentsToShow = new List<AbstractHComponent>();


        #region PROPERTIES
        public object ScreenData
        {
            get { return _screenData; }
            protected set { _screenData = value; }
        }
        public IHScreen ParentScreen
        {
            get { return _screen; }
            protected set { _screen = value; }
        }
        public IGUIService GUIService
        {
            get { return _guiService; }
        }
        #endregion

        /// <summary>
        /// Initialize all needed material to run this component.
        /// </summary>
        public virtual void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _screen = screen;

            ComponentDescriptor = descriptor;

            if (hudComponents == null)
            {
                hudComponents = new List<AbstractHComponent>(this.transform.childCount);
            }
            if (hudElements == null)
            {
                hudElements = new List<HWidget>();
            }

            // This component split in any children from HGameObject HWidget and HComponent
            // ATM the HWidget element could have Components but not the opposite
            //  I means the HWidget will be in the Hierarchy under the HComponent
            for (int k = 0; k < transform.childCount; k++)
            {
                HWidget widget = transform.GetChild(k).GetComponent<HWidget>();
                if (widget != null)
                {
                    widget.ParentComponent = this;
                    widget.ContainerScreen = screen;
                }
            }

        }

        public virtual void ShowComponent()
        {
            // RootPanel is set in the descriptor's Awake. If it is null, the component's own
            // GameObject is toggled instead.
            if (ComponentDescriptor.RootPanel)
            {
                ComponentDescriptor.RootPanel.gameObject.SetActive(true);
            }
            else
            {
                HUDTools.SetActive(this.gameObject, true);
            }
        }

        public virtual void HideComponent()
        {
            if (ComponentDescriptor.RootPanel)
            {
                ComponentDescriptor.RootPanel.gameObject.SetActive(false);
            }
            else
            {
                HUDTools.SetActive(this.gameObject, false);
            }
        }

        public abstract void ShowComponent(object screenData);

        /// <summary>
        /// Changes only the sprite. A null disabled sprite leaves the current sprite in place, and
        /// non-Toggle selectables are ignored.
        /// </summary>
        protected void ToggleVisualActivation(Selectable toggle, bool active)
        {
            if (toggle is Toggle)
            {
                if (active)
                {
                    (((Toggle)toggle).targetGraphic as Image).sprite = ((Toggle)toggle).spriteState.pressedSprite;
                }
                else
                {
                    if (ObjectUtil.IsNotNull(((Toggle)toggle).spriteState.disabledSprite))
                    {
                        (((Toggle)toggle).targetGraphic as Image).sprite = ((Toggle)toggle).spriteState.disabledSprite;
                    }
                }
            }
        }

        /// <summary>
        /// For each descriptor under the instance, looks up its type name in the injected map and
        /// creates the listed components, separated by commas, on that descriptor's GameObject.
        /// </summary>
        protected void LoadDescriptorsToComponents(GameObject instance)
        {
            AbstractHComponentDescriptor[] descriptors = instance.GetComponentsInChildren<AbstractHComponentDescriptor>();
            string descriptorType;
            string componentsPath;
            string[] componentNames;
            AbstractHComponent component;
            for (int i = 0; i < descriptors.Length; i++)
            {
                descriptorType = descriptors[i].GetType().ToString();
                if (DescriptorToComponent.TryGetValue(descriptorType, out componentsPath))
                {
                    componentNames = componentsPath.Split(',');
                    for (int j = 0; j < componentNames.Length; j++)
                    {
                        // The names must resolve through Type.GetType; an unknown name gives null
                        // and the instantiation fails.
                        component = (AbstractHComponent)_container.InstantiateComponent(System.Type.GetType(componentNames[j].Trim()), descriptors[i].gameObject);
                        component.InitializeComponent(_screen, descriptors[i]);
                        componentsToShow.Add(component);
                    }
                }
            }
            // The list is never cleared, so calling this again shows earlier components once more
            // as well.
            foreach (AbstractHComponent comp in componentsToShow)
            {
                comp.ShowComponent(_screenData);
            }
        }
    }
}
