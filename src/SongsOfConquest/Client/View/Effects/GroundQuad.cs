// Stand-in for the game's ground quad, the large decal-noise plane under the map: holds its values and draws nothing.
using UnityEngine;

namespace SongsOfConquest.Client.View.Effects
{
    public class GroundQuad
    {
        private readonly Material _material;
        private readonly Vector2 _size;
        private readonly float _height;
        private readonly int _layer;

        public GroundQuad(Material material, Vector2 size, float height, int layer)
        {
            _material = material;
            _size = size;
            _height = height;
            _layer = layer;
        }
    }
}
