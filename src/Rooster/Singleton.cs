using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Persistent singleton: a created instance survives scene loads through DontDestroyOnLoad.
    /// </summary>
    public class Singleton<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        private static T _instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;

                    // With duplicates in the scene, the first found is returned without creating
                    // anything.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    // None in the scene: a new object is built and kept across scene loads.
                    if (_instance == null)
                    {
                        var singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);

                        DontDestroyOnLoad(singleton);
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Awakes this instance.
        /// </summary>
        public virtual void Awake()
        {
            // Every copy but the instance in use, the persistent one if there is one, is destroyed.
            var spawns = GameObject.FindObjectsOfType<T>();
            if (spawns.Length > 1 && Instance != this)
                Destroy(gameObject);
        }
    }
}
