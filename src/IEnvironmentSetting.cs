/*
 * Declares one lookup that returns an environment modifier for a given modifier type.
 */
using TellaDor.Services.EnvironmentService;

public interface IEnvironmentSetting
{
    IModifierEnvironment GetModifier(EnvironmentParams.TModifiers modifierType);
}
