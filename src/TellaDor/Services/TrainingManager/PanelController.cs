using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// An editor panel. EnablePanel shows or hides the panel and its first level of children;
    /// EnablePanelRecursively does the same for every nested object.
    /// </summary>
    public class PanelController : MonoBehaviour
    {
        public virtual void EnablePanel(bool enable)
        {
            gameObject.SetActive(enable);
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(enable);
            }
        }

        public virtual void EnablePanelRecursively(bool enable)
        {
            SetActiveRecursively(transform, enable);
        }

        protected static void SetActiveRecursively(Transform target, bool enable)
        {
            target.gameObject.SetActive(enable);
            foreach (Transform child in target)
            {
                SetActiveRecursively(child, enable);
            }
        }
    }
}
