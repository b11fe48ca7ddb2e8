using System.Collections.Generic;

namespace TellaDor.Services
{
    /// <summary>
    /// The session kept in memory: the people, the exercise, its parameters and named variables.
    /// </summary>
    public class ContextService : IContextService
    {
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();

        public IStudent CurrentStudent { get; } = new Student();
        public IInstructor CurrentInstructor { get; } = new Instructor();
        public IExerciseConfiguration CurrentExerciseConfiguration { get; set; }
        public Dictionary<string, string> OriginalExerciseParameteres { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The edited values become the exercise's parameters, replacing those with the same id.
        /// </summary>
        public void ValidateParameters(Dictionary<string, string> parameters)
        {
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                OriginalExerciseParameteres[parameter.Key] = parameter.Value;
            }
        }

        /// <summary>
        /// The variable's value, or the type's default when it is not set.
        /// </summary>
        public T GetVariableValue<T>(string name)
        {
            return _variables.TryGetValue(name, out object value) ? (T)value : default(T);
        }

        public void SetVariableValue(string name, object value)
        {
            _variables[name] = value;
        }
    }
}
