// Replacement for the maker's framework weather and time-of-day values (each 0 to 1).
using System;

namespace Fennelia.AtmosphereNS
{
    [Serializable]
    public struct AtmosphereCondition
    {
        public float time;
        public float rain;
        public float wind;
        public float thunder;
    }
}
