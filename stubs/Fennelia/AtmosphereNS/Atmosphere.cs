// Stand-in for the maker's framework atmosphere system: keeps the registered zones and renders nothing.
using System.Collections.Generic;

namespace Fennelia.AtmosphereNS
{
    public static class Atmosphere
    {
        private static readonly List<IAtmosphereNode> _nodes = new List<IAtmosphereNode>();

        public static void AddNode(IAtmosphereNode node)
        {
            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
            }
        }

        public static void RemoveNode(IAtmosphereNode node)
        {
            _nodes.Remove(node);
        }
    }
}
