using System.Collections.Generic;

/// <summary>
/// Result of a validation: whether it passed and which variables failed.
/// </summary>
public class ValidationInfo
{
    public List<string> FailedVariables { get; } = new List<string>();

    public bool Success => FailedVariables.Count == 0;

    public void AddFailed(string variable)
    {
        FailedVariables.Add(variable);
    }
}
