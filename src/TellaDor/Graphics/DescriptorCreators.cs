using UnityEngine;

namespace TellaDor.Graphics
{
    /// <summary>
    /// Gives the object holding a descriptor its creator component, adding it the first time.
    /// </summary>
    public static class DescriptorCreators<TDescriptor, TCreator> where TDescriptor : UnityEngine.Component where TCreator : UnityEngine.Component
    {
        public static TCreator Create(GameObject descriptorObject)
        {
            TCreator creator = descriptorObject.GetComponent<TCreator>();
            if (creator == null)
            {
                creator = descriptorObject.AddComponent<TCreator>();
            }
            return creator;
        }
    }
}
