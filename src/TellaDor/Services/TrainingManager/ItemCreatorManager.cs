/*
 * Instantiates editor items from a per-type prefab table and rebuilds the items stored in the
 * current exercise. CreateItem is the single placement path: it instantiates the prefab, or makes
 * an empty object named after the type when the prefab is null, poses it and records it in items.
 * Restore reads the exercise through the optionally injected context and feeds each stored item
 * through CreateItem, so restored items land in items too.
 */
using System.Collections.Generic;
using TrainingManager;
using UnityEngine;
using Zenject;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// Places editor items from their prefabs (one default prefab per item type) and recreates
    /// the items stored in the exercise being edited.
    /// </summary>
    public class ItemCreatorManager : MonoBehaviour
    {
        [System.Serializable]
        public class TypePrefab
        {
            public TMItemType type;
            public GameObject prefab;
        }

        [InjectOptional] private IContextService context;

        public List<TypePrefab> prefabs = new List<TypePrefab>();
        public List<GameObject> items = new List<GameObject>();

        public GameObject GetPrefab(TMItemType type)
        {
            // Find returns the first match, so with duplicate types the earlier entry wins; an
            // unlisted type gives null.
            TypePrefab typePrefab = prefabs.Find(x => x.type == type);
            return typePrefab != null ? typePrefab.prefab : null;
        }

        public GameObject CreateItem(GameObject prefab, TMItemType type, Vector3 position, Quaternion rotation)
        {
            GameObject item = prefab != null ? Instantiate(prefab) : new GameObject(type.ToString());
            item.transform.position = position;
            item.transform.rotation = rotation;
            items.Add(item);
            return item;
        }

        public void Restore()
        {
            TmExercise exercise = context?.CurrentExerciseConfiguration?.TrainingManagerExercise;
            if (exercise == null)
            {
                return;
            }

            foreach (TMItem stored in exercise.Items)
            {
                // A stored prefab name beats the type's default; e.g. an Asset whose stored name
                // matches a listed prefab uses that prefab, otherwise GetPrefab(Asset).
                TypePrefab named = prefabs.Find(x => x.prefab != null && x.prefab.name == stored.Prefab);
                GameObject prefab = named != null ? named.prefab : GetPrefab(stored.Type);
                GameObject item = CreateItem(prefab, stored.Type,
                    new Vector3(stored.Position[0], stored.Position[1], stored.Position[2]),
                    Quaternion.Euler(stored.Rotation[0], stored.Rotation[1], stored.Rotation[2]));
                // CreateItem sets only position and rotation, so scale is applied here.
                item.transform.localScale = new Vector3(stored.Scale[0], stored.Scale[1], stored.Scale[2]);
            }
        }
    }
}
