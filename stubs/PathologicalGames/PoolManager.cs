// Stands in for PathologicalGames PoolManager (the PoolManager.Pools registry of the pool plug-in).
// A SpawnPool registers itself here under its GameObject's name when it wakes.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>The live spawn pools by name ("MapPool", "GamePool").</summary>
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }
}
