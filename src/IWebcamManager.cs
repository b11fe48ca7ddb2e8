/// <summary> 
/// Represents a general interface to force implement some methods required to use a webcam that other widgets in the software requires to access. 
/// In this way, any other class can access to webcam management and update a webcamTexture that is the target mapped in the ui element. 
/// </summary>
public interface IWebcamManager 
{
	/// <summary>
	/// Method to initialize the component manager of the webcam module.
	/// </summary>
	bool TryToInitialize();

    /// <summary>
    /// Method trigger by a button in the ui.
    /// </summary>
    void OnClick();

	/// <summary>
	/// Method trigger when all have has been destroyed, generally OnDestroy of other scripts.
	/// </summary>
	void Finalize();

	/// <summary>
	/// Method to initialize the webcam texture with automatic play property activated.
	/// </summary>
    void AutomaticPlay();

}
