/*
 * Editor global service that reports ready as soon as it is constructed.
 */
namespace TellaDor.Services.TrainingManager
{
    public class TrainingManagerEditorGlobalService : ITrainingManagerEditorGlobalService
    {
        public bool IsServiceReady { get; private set; } = true;
        public event ServiceReady OnServiceReady;
    }
}
