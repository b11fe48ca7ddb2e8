/*
 * Declares normal, click and hover callbacks plus descriptor and status getters.
 */
using TellaDor.HUD;

public interface IVRLeapInteractable
    
{   
    void OnNormal();
    void OnClick();
    void OnHover();
    AbstractHComponentDescriptor Descriptor();
    Status CurrentStatus();
}
