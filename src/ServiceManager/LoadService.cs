using UnityEngine;

namespace ServiceManager
{
    /// <summary>
    /// Marks the services object; AdsManager counts these to find a duplicate.
    /// </summary>
    public class LoadService : MonoBehaviour
    {
    }
}
