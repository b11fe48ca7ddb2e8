using System.Collections.Generic;
using UnityEngine;

namespace FENVENIA.PerformanceDebugger.Windows
{
	/// <summary>
	/// Toggles collider drawing on every camera under the environment layer object and lets the
	/// user pick which collider types are drawn.
	/// </summary>
	public class PhysicsWindow : BaseWindow
	{
		private bool debug = false;

		protected override Vector2 WindowSize()
		{
			return new Vector2(250, 400);
		}

		protected override void PrintWindow()
		{
			GUILayout.BeginHorizontal();
			if (GUILayout.Button((debug ? "Stop" : "Start") + " Debugging Colliders"))
			{
				DebugColliders();
			}

			GUILayout.EndHorizontal();

			// The flag toggles are hidden while debugging is off or no camera was found, and they
			// rely on the camera list filled when debugging starts.
			if (!debug || cameras.Count == 0)
			{
				return;
			}
			DisplayFlag(CV_Camera.Flags.Boxes);
			DisplayFlag(CV_Camera.Flags.Capsules);
			DisplayFlag(CV_Camera.Flags.Meshes);
			DisplayFlag(CV_Camera.Flags.Spheres);
			DisplayFlag(CV_Camera.Flags.NoTriggers);
			DisplayFlag(CV_Camera.Flags.NoDepth);
			DisplayFlag(CV_Camera.Flags.NoFaces);
			DisplayFlag(CV_Camera.Flags.NoLines);
			DisplayFlag(CV_Camera.Flags.NoGUI);
		}


		private List<CV_Camera> cameras = new List<CV_Camera>();

		private void DebugColliders()
		{
			// Each press flips the state and reapplies the full default flag set to every camera,
			// so flag choices reset on every start or stop. Without the environment object the press
			// does nothing.
			GameObject environment = GameObject.Find("Layer_LayerEnvironment");
			if (environment == null) return;
			debug = !debug;
			cameras.Clear();
			foreach (var cam in environment.GetComponentsInChildren<Camera>())
			{
				CV_Camera cvCam = GameObjectUtils.GetOrAddComponent<CV_Camera>(cam.gameObject);
				cvCam.enabled = debug;
				cameras.Add(cvCam);
				cvCam.renderFlags = CV_Camera.Flags.Boxes | CV_Camera.Flags.Spheres |
				                    CV_Camera.Flags.Capsules | CV_Camera.Flags.Meshes | CV_Camera.Flags.NoDepth |
				                    CV_Camera.Flags.NoLines | CV_Camera.Flags.NoFaces | CV_Camera.Flags.NoTriggers |
				                    CV_Camera.Flags.NoGUI;
			}
		}

		private void DisplayFlag(CV_Camera.Flags flag)
		{
			GUILayout.BeginHorizontal();
			// The first camera's flags drive the checkbox for all cameras. The result is applied
			// every frame, so all cameras are kept in step.
			if (GUILayout.Toggle(cameras[0].IsSet(flag), flag.ToString()))
			{
				SetToAll(flag);
			}
			else
			{
				ClearToAll(flag);
			}

			GUILayout.EndHorizontal();
		}

		private void SetToAll(CV_Camera.Flags flag)
		{
			foreach (var cam in cameras)
			{
				cam.Set(flag);
			}
		}

		private void ClearToAll(CV_Camera.Flags flag)
		{
			foreach (var cam in cameras)
			{
				cam.Clear(flag);
			}
		}
	}
}
