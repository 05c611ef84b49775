using System.Collections.Generic;

namespace Core.Enitites {
    /// <summary>
    /// Set of entity ids an object may be released onto or hover over.
    /// </summary>
    public class IFilter {
        private readonly HashSet<int> interactors = new HashSet<int>();

        public void AddInteractors(params int[] ids) {
            interactors.UnionWith(ids);
        }

        public bool Contains(int id) {
            return interactors.Contains(id);
        }
    }
}
