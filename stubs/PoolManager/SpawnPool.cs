// Stand-in for PathologicalGames' SpawnPool: re-uses despawned copies of a prefab, else instantiates one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        // Set as the Inspector would; when empty, the gameObject's name without "(Clone)".
        public string poolName = "";

        enum State { Spawned, Despawning, Free }

        class Item
        {
            public Transform instance;
            public State state;
            public int life;   // counts the spawns of this instance, so a late timed despawn can tell
        }

        class PrefabItems
        {
            public readonly List<Item> items = new List<Item>();
            public int made;
        }

        readonly Dictionary<Transform, Item> byInstance = new Dictionary<Transform, Item>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Transform, PrefabItems> byPrefab = new Dictionary<Transform, PrefabItems>(ReferenceEqualityComparer.Instance);
        string registeredName;

        void Awake()
        {
            Register();
        }

        // The start may set poolName after Awake; register again under the new name.
        void Start()
        {
            if (NameOfPool() != registeredName)
                Register();
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(registeredName, this);
        }

        string NameOfPool()
        {
            if (!string.IsNullOrEmpty(poolName))
                return poolName;
            string name = gameObject.name;
            if (name.EndsWith("(Clone)"))
                name = name.Substring(0, name.Length - "(Clone)".Length);
            return name;
        }

        void Register()
        {
            string name = NameOfPool();
            if (registeredName != null && registeredName != name)
                PoolManager.Pools.Remove(registeredName, this);
            poolName = name;
            registeredName = name;
            PoolManager.Pools[name] = this;
        }

        /// <summary>
        /// Unlike PoolManager's SpawnPool, this one has no preloading, instance limit or culling.
        /// When no despawned copy of the prefab is free, it always instantiates a new one. Copies
        /// are dropped only once they are destroyed.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            PrefabItems list;
            if (!byPrefab.TryGetValue(prefab, out list))
            {
                list = new PrefabItems();
                byPrefab[prefab] = list;
            }

            Item item = null;
            for (int i = 0; i < list.items.Count; i++)
            {
                Item candidate = list.items[i];
                if (candidate.instance == null)
                {
                    Drop(candidate);
                    i--;
                }
                else if (candidate.state == State.Free)
                {
                    item = candidate;
                    break;
                }
            }

            if (item == null)
            {
                Transform instance = Instantiate(prefab, pos, rot);
                list.made++;
                instance.name = prefab.name + list.made.ToString("000");
                instance.parent = transform;
                item = new Item { instance = instance, state = State.Free };
                list.items.Add(item);
                byInstance[instance] = item;
            }

            Transform inst = item.instance;
            inst.position = pos;
            inst.rotation = rot;
            item.life++;
            item.state = State.Spawned;
            inst.gameObject.SetActive(true);
            if (inst != null)
                inst.gameObject.BroadcastMessage("OnSpawned");
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Item item;
            if (ReferenceEquals(instance, null))
                return;
            if (!byInstance.TryGetValue(instance, out item))
            {
                if (instance != null)
                    Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool.");
                return;
            }
            if (instance == null)
            {
                Drop(item);
                return;
            }
            if (item.state != State.Spawned)
                return;

            item.state = State.Despawning;
            instance.gameObject.BroadcastMessage("OnDespawned");
            if (instance == null)
            {
                Drop(item);
                return;
            }
            instance.gameObject.SetActive(false);
            item.state = State.Free;
        }

        // Despawns after that many seconds of scaled time, unless it was despawned (and maybe re-spawned) meanwhile.
        public void Despawn(Transform instance, float seconds)
        {
            Item item;
            if (ReferenceEquals(instance, null))
                return;
            // An instance not known yet is being instantiated right now (its OnEnable runs first): its first life.
            int life = byInstance.TryGetValue(instance, out item) ? item.life : 1;
            StartCoroutine(DespawnLater(instance, life, seconds));
        }

        IEnumerator DespawnLater(Transform instance, int life, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Item item;
            if (byInstance.TryGetValue(instance, out item) && (item.state != State.Spawned || item.life != life))
                yield break;
            Despawn(instance);
        }

        public void DespawnAll()
        {
            foreach (Item item in new List<Item>(byInstance.Values))
            {
                if (item.instance == null)
                    Drop(item);
                else if (item.state == State.Spawned)
                    Despawn(item.instance);
            }
        }

        void Drop(Item item)
        {
            byInstance.Remove(item.instance);
            foreach (PrefabItems list in byPrefab.Values)
                list.items.Remove(item);
        }
    }
}
