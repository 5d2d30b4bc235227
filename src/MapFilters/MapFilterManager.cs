using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace SongsOfConquest.LevelEditor.MapFilters
{
	/// <summary>
	/// Turns the map filters on and off. Active filters are drawn again whenever the map changes
	/// or another map is loaded, and updated every frame.
	/// </summary>
	public class MapFilterManager : IInitializable, ITickable, IDisposable
	{
		private readonly ILevelEditorFacade _facade;
		private readonly List<IMapFilter> _filters;
		private readonly HashSet<LevelEditorMapFilter> _activeFilters = new HashSet<LevelEditorMapFilter>();

		public MapFilterManager(ILevelEditorFacade facade, List<IMapFilter> filters)
		{
			_facade = facade;
			_filters = filters;
		}

		public void Initialize()
		{
			_facade.Render.OnLevelChanged += RedrawActive;
			_facade.Serialization.OnMapLoaded += HandleMapLoaded;
		}

		public void Dispose()
		{
			_facade.Render.OnLevelChanged -= RedrawActive;
			_facade.Serialization.OnMapLoaded -= HandleMapLoaded;

			foreach (IMapFilter filter in _filters)
			{
				filter.Clear();
			}
		}

		/// <summary>
		/// Draws the filter when turned on and removes what it drew when turned off.
		/// </summary>
		public void SetActive(LevelEditorMapFilter filter, bool active)
		{
			IMapFilter mapFilter = _filters.FirstOrDefault(x => x.SupportedFilter == filter);
			if (mapFilter == null)
			{
				return;
			}

			if (active)
			{
				_activeFilters.Add(filter);
				mapFilter.Draw();
			}
			else
			{
				_activeFilters.Remove(filter);
				mapFilter.Clear();
			}
		}

		public void Tick()
		{
			foreach (IMapFilter filter in _filters)
			{
				if (_activeFilters.Contains(filter.SupportedFilter))
				{
					filter.Update();
				}
			}
		}

		private void HandleMapLoaded(MapSerializationPayload payload)
		{
			RedrawActive();
		}

		private void RedrawActive()
		{
			foreach (IMapFilter filter in _filters)
			{
				if (_activeFilters.Contains(filter.SupportedFilter))
				{
					filter.Draw();
				}
			}
		}
	}
}
