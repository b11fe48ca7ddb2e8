/// <summary>
/// Represents a general validation interface to force a pass handler in every parameter under edition to enable publish process.
/// </summary>
public interface IValidation
{
	/// <summary>
	/// Validates if a set of configuration parameters has all required variables. 
	/// </summary>
	/// <returns>Response for the validation to know if the method did it fail or success, and success or was what were the failed variables if any.</returns>
	ValidationInfo Validate();
}
