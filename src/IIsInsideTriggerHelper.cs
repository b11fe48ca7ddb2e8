using MojoSharp.Context;
/// <summary> Interface that define methods to get information about trigger areas. </summary>
public interface IIsInsideTriggerHelper
{
    /// <summary>
    /// Method to initializate helper.
    /// </summary>
    /// <param name="context">Context to allow this component to gain access to the signal manager.</param>
    void IsInsideTriggerInit(Context context);

    /// <summary>
    /// Method to evaluate if a trigger area is accupied.
    /// </summary>
    /// <param name="triggerName">Concrete name of the trigger.</param>
    /// <param name="palletName">Name of the trigger object where the trigger ara is nested for faster search.</param>
    /// <returns>True if valid vehicle in trigger area.</returns>
    bool IsInsideTrigger(string triggerName, string palletName = "");
}
