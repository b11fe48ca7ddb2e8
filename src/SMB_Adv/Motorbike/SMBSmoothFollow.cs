using UnityEngine;

namespace SMB_Adv.Motorbike
{
    /// <summary>
    /// Moves this object smoothly to the target's position plus an offset in the target's frame,
    /// facing the target's heading.
    /// </summary>
    public class SMBSmoothFollow : MonoBehaviour
    {
        public Transform target;
        [SerializeField] private Vector3 offset = new Vector3(0f, 2f, -5f);
        [SerializeField] private float smoothing = 5f;

        private void LateUpdate()
        {
            if (!target)
                return;

            Vector3 wanted = target.position + target.rotation * offset;
            float t = Mathf.Clamp01(smoothing * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, wanted, t);
            transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, t);
        }
    }
}
