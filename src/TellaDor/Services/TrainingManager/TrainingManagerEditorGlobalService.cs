namespace TellaDor.Services.TrainingManager
{
    public class TrainingManagerEditorGlobalService : ITrainingManagerEditorGlobalService
    {
        public string ServiceName
        {
            get { return GetType().ToString(); }
        }

        public bool IsServiceReady { get; private set; } = true;
        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        public ExerciseTemplate Template { get; set; } = new ExerciseTemplate();
    }
}
