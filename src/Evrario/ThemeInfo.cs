using UnityEngine;

namespace Evrario
{
    /// <summary>
    /// A world theme: the scenery prefab shown while the inventory item with this client id is
    /// equipped.
    /// </summary>
    [System.Serializable]
    public class ThemeInfo
    {
        public string clientID;
        public GameObject prefab;
    }
}
