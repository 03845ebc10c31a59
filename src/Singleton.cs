/*
 * Lazy singleton for MonoBehaviours. The Instance getter returns the cached component, or else one
 * found in the loaded scenes, or else a new component on a new GameObject that survives scene
 * loads. Once any instance of T is destroyed, the getter returns null from then on.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static readonly object _lock = new object();
    private static T _instance;
    private static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            // The lock guards the lookup and creation against callers on other threads.
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    // If more than one exists, the first one found is cached and returned, and no
                    // new object is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();

                        DontDestroyOnLoad(singleton);
                    }
                }

                return _instance;
            }
        }
    }

    public void OnDestroy()
    {
        // The flag is static for each T and is never reset. Destroying one instance, for example
        // when its scene unloads, makes Instance return null for the rest of the run.
        applicationIsQuitting = true;
    }
}
