/// <summary>
/// Result of a validation (IValidation.Validate).
/// </summary>
public class ValidationInfo
{
}
