using Zenject;

namespace SongsOfConquest.LevelEditor.MapFilters
{
	/// <summary>
	/// Binds the map filters; nothing in this version turns one on.
	/// </summary>
	public static class MapFilterInstaller
	{
		public static void Install(DiContainer container)
		{
			container.Bind<IMapFilter>().To<GridMapFilter>().AsSingle();
			container.Bind<IMapFilter>().To<HeightMapFilter>().AsSingle();
			container.Bind<IMapFilter>().To<OutOfBoundsFilter>().AsSingle();
		}
	}
}
