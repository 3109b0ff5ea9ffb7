/*
 * Lazy per-type singleton base: Instance finds the component in the scene on first use and caches
 * it, or creates a GameObject holding one when none exists. Unlike Singleton, the created object
 * is not kept across scene loads.
 */
using UnityEngine;

namespace Rooster
{
    public class SingletonGame<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                // Unity's null check also treats a destroyed object as null, so after a scene
                // change the instance is looked up again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;

                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        var singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);
                    }
                }

                return _instance;
            }
        }
    }
}
