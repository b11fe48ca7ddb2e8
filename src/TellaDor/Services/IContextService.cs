using System.Collections.Generic;

namespace TellaDor.Services
{
    /// <summary>
    /// The running session: who trains, the exercise being set up and named variables.
    /// </summary>
    public interface IContextService
    {
        IStudent CurrentStudent { get; }
        IInstructor CurrentInstructor { get; }
        IExerciseConfiguration CurrentExerciseConfiguration { get; set; }
        Dictionary<string, string> OriginalExerciseParameteres { get; }

        void ValidateParameters(Dictionary<string, string> parameters);
        T GetVariableValue<T>(string name);
        void SetVariableValue(string name, object value);
    }
}
