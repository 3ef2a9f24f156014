using UnityEngine;

namespace ServiceManager
{
    /// <summary>
    /// Instance is the T in the scene, found with FindObjectOfType and cached; null when there is
    /// none, and looked up again once the cached one is destroyed.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType(typeof(T)) as T;
                }
                return instance;
            }
        }
    }
}
