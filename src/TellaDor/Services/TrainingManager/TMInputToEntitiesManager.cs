using System;
using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// Passes a pointer click (the ground point, the object hit and the mouse key) to the editor.
    /// </summary>
    public class TMInputToEntitiesManager
    {
        public event Action<Vector3, GameObject, int> OnClick;

        public void Click(Vector3 ground, GameObject hitObject, int key)
        {
            if (OnClick != null)
            {
                OnClick(ground, hitObject, key);
            }
        }
    }
}
