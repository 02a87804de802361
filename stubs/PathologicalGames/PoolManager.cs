// Stand-in for PathologicalGames' PoolManager: a plain stand-in with only the members the project
// calls. A pool hands out the inactive instances already placed in the scene.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public List<Transform> items = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        /// <summary>
        /// Places and activates the first inactive item; null when every item is in use.
        /// </summary>
        public Transform Spawn(Vector3 pos, Quaternion rot)
        {
            foreach (Transform t in items)
            {
                if (!t.gameObject.activeSelf)
                {
                    t.position = pos;
                    t.rotation = rot;
                    t.gameObject.SetActive(true);
                    return t;
                }
            }
            return null;
        }

        public void Despawn(Transform t)
        {
            t.gameObject.SetActive(false);
        }
    }
}
