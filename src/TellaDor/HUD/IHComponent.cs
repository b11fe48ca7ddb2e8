namespace TellaDor.HUD
{
    public interface IHComponent
    {
        string ComponentID { get; }
        void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor);
        void ShowComponent();
        void ShowComponent(object screenData);
        void HideComponent();
    }
}
