// Stand-in for the game's minimap renderer: the texture is the provider's map image; the icons are not drawn on it.
namespace SongsOfConquest.Client.Adventure.Minimap
{
    using Fennelia.Utilities;
    using global::Minimap;
    using UnityEngine;

    public class MinimapRetriever : IMinimapRetriever
    {
        private readonly IMinimapProvider _provider;

        public MinimapRetriever(IMinimapProvider provider)
        {
            _provider = provider;
        }

        public Async<Texture2D> GenerateMinimapTexture()
        {
            var texture = _provider.RealtimeBaseTexture ?? _provider.BaseTexture;
            return Async<Texture2D>.MakePrecompleted(texture);
        }
    }
}
