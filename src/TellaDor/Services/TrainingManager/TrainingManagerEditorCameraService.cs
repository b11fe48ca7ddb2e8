/*
 * Lazily creates one disabled camera object on first use and reuses it. Every method goes through
 * GetCamera, so none needs to run first; the camera renders only after Start enables it.
 */
using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The editor's camera: 2D looks straight down orthographically. Start switches it on.
    /// </summary>
    public class TrainingManagerEditorCameraService : IAWSCameraService
    {
        private Camera camera;

        public Camera GetCamera()
        {
            if (camera == null)
            {
                camera = new GameObject("TrainingManagerEditorCamera").AddComponent<Camera>();
                camera.enabled = false;
            }
            return camera;
        }

        public void ChangeCameraMode(TmCameraModes mode)
        {
            GetCamera().orthographic = mode == TmCameraModes.Mode2D;
            // Every mode gets the same straight-down rotation; only projection depends on mode.
            // camera is non-null because GetCamera ran on the line above.
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        }

        public void UpdateCameraPosition(Vector3 position)
        {
            GetCamera().transform.position = position;
        }

        public void Start()
        {
            GetCamera().enabled = true;
        }
    }
}
