using System.Collections.Generic;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Pool of copies of the prefabs under Resources; a despawned copy is reused by the next Spawn of
    /// its prefab before a new one is made.
    /// </summary>
    public class PoolUtils
    {
        static readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        static readonly Dictionary<Transform, string> prefabNames = new Dictionary<Transform, string>();

        public static Transform Spawn(string prefabName, Vector3 position, Quaternion rotation)
        {
            List<Transform> pool;
            if (!despawned.TryGetValue(prefabName, out pool))
            {
                pool = despawned[prefabName] = new List<Transform>();
            }

            // Copies destroyed by a scene load are dropped.
            pool.RemoveAll(d => d == null);

            Transform trans;
            if (pool.Count > 0)
            {
                trans = pool[0];
                pool.RemoveAt(0);
            }
            else
            {
                trans = ((GameObject) Object.Instantiate(Resources.Load(prefabName))).transform;
                prefabNames[trans] = prefabName;
            }

            trans.position = position;
            trans.localRotation = rotation;
            trans.gameObject.SetActive(true);
            return trans;
        }

        public static void Despawn(Transform trans)
        {
            trans.gameObject.SetActive(false);
            despawned[prefabNames[trans]].Add(trans);
        }
    }
}
