using UnityEngine;

namespace VehicleDynamics
{
    /// <summary>
    /// Names the motorbike's current settings file: under the data folder, named after the object.
    /// </summary>
    public class MotorcycleFileSettingsManager : MonoBehaviour
    {
        [SerializeField] private string root = "configuration/MotorcycleSettings/";
        [SerializeField] private string extension = "json";

        public FilenameExtension filenameExtension;

        private void Awake()
        {
            string path = System.IO.Path.Combine(Application.dataPath, root);
            filenameExtension = new FilenameExtension(path, name.Replace("(Clone)", "").Replace(" ", ""), extension);
        }
    }
}
