using Zenject;

namespace SongsOfConquest.LevelEditor.MapFilters
{
	/// <summary>
	/// Binds the map filters and the manager that turns them on and off.
	/// </summary>
	public static class MapFilterInstaller
	{
		public static void Install(DiContainer container)
		{
			container.Bind<IMapFilter>().To<GridMapFilter>().AsSingle();
			container.Bind<IMapFilter>().To<HeightMapFilter>().AsSingle();
			container.Bind<IMapFilter>().To<OutOfBoundsFilter>().AsSingle();
			container.BindInterfacesAndSelfTo<MapFilterManager>().AsSingle();
		}
	}
}
