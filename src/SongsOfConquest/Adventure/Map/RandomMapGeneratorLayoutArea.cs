using System;
using UnityEngine;

namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// One area of a random map layout: its kind and its centre as a fraction of the map size.
    /// </summary>
    [Serializable]
    public class RandomMapGeneratorLayoutArea
    {
        public RandomMapGeneratorAreaType Type;
        public Vector2 Center;
    }
}
