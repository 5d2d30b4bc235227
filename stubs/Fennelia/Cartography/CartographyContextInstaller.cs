// Replacement for the maker's framework cartography installer: binds the converter, manifests and facade over the current map.
using Fennelia.Cartography.Visuals;
using Zenject;

namespace Fennelia.Cartography
{
    public static class CartographyContextInstaller
    {
        /// <summary>
        /// Binds the shipped cartography data and the services built on it. The location, the
        /// context and the chunk size only steer the renderer, which this replacement does not
        /// have. The facade needs the game's IMapManager and IMapProvider in the container.
        /// </summary>
        public static void Install<TContext>(DiContainer container, BindingLocation location, TContext context, int chunkSize)
        {
            container.BindInstance(CartographyData.Load()).AsSingle();
            container.BindInterfacesTo<CartographyManifest>().AsSingle();
            container.BindInterfacesTo<CartographyVisualManifest>().AsSingle();
            container.BindInterfacesTo<CartographyConverter>().AsSingle();
            container.BindInterfacesTo<CartographyFacade>().AsSingle().NonLazy();
        }
    }
}
