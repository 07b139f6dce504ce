// Stand-in for PathologicalGames' PoolManager: the table of spawn pools by name.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        // Called by EngineLoop.Reset: no pool outlives a reset.
        internal static void ResetState()
        {
            Pools.Clear();
        }
    }

    // Pools by name. A pool that has been destroyed counts as absent and is dropped when met.
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (TryGetValue(key, out pool))
                    return pool;
                throw new KeyNotFoundException("There is no SpawnPool named '" + key + "'.");
            }
            set
            {
                if (value == null)
                    pools.Remove(key);
                else
                    pools[key] = value;
            }
        }

        public bool ContainsKey(string key)
        {
            SpawnPool pool;
            return TryGetValue(key, out pool);
        }

        public bool TryGetValue(string key, out SpawnPool pool)
        {
            if (key != null && pools.TryGetValue(key, out pool))
            {
                if (pool != null)
                    return true;
                pools.Remove(key);
            }
            pool = null;
            return false;
        }

        // Removes the entry only while it still belongs to this pool.
        internal void Remove(string key, SpawnPool pool)
        {
            SpawnPool current;
            if (key != null && pools.TryGetValue(key, out current) && ReferenceEquals(current, pool))
                pools.Remove(key);
        }

        internal void Clear()
        {
            pools.Clear();
        }
    }
}
