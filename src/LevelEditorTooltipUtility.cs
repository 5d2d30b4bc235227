/*
 * Builds the level editor's tooltip text for a map entity by sending each of its component
 * blueprints to a drawer, then adding one description line per bacteria. The constructor scans
 * every loaded assembly by reflection for concrete drawer classes and maps each component type
 * named in their EditorTooltipDrawer attributes to that class. A drawer with no attribute, or two
 * drawers claiming one type, throws at construction. AddMapEntityInformation skips a fixed set of
 * component types and asks GetDrawerForType for a drawer, which is created through the Zenject
 * container the first time a type is seen and cached after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bitwave.Localization;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Spells;
using SongsOfConquest.Common.Units;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorTooltipUtility
	{
		private ILocalizationHandler _localizationHandler;
		private IBacteriaLookup _bacteriaLookup;

		private DiContainer _container;
		/// <summary>
		/// Maps component type to drawer class and is filled once by the constructor. The generic
		/// drawer is never stored here, so a lookup that misses falls back to it.
		/// </summary>
		private Dictionary<Type, Type> _drawerMappings = new Dictionary<Type, Type>();
		/// <summary>
		/// Keyed by component type, not by drawer class, so a drawer class mapped to two component
		/// types gets a separate instance for each type.
		/// </summary>
		private Dictionary<Type, IMapEntityEditorTooltipDrawer> _instantiatedDrawers =
			new Dictionary<Type, IMapEntityEditorTooltipDrawer>();

		private Type _genericDrawer = typeof(GenericComponentEditorTooltipDrawer);

		/// <summary>
		/// These are matched by exact runtime type in AddMapEntityInformation, so a subclass of one
		/// of these components is still drawn.
		/// </summary>
		private Type[] _ignoreComponentsList =
		{
			typeof(ViewComponent),
			typeof(LocationComponent),
			typeof(RandomMapStampComponent),
			typeof(ActionProviderComponent),
			typeof(IsBrokenComponent),
			typeof(StampComponent)
		};

		public LevelEditorTooltipUtility(ILocalizationHandler localizationHandler, IBacteriaLookup bacteriaLookup,
			DiContainer container)
		{
			_localizationHandler = localizationHandler;
			_bacteriaLookup = bacteriaLookup;
			_container = container;
			// The mappings must exist before any tooltip is drawn, so a bad drawer setup fails
			// here, when the utility is built, rather than on the first hover.
			BuildDrawerMappings();
		}

		private void BuildDrawerMappings()
		{
			var dataDrawerType = typeof(IMapEntityEditorTooltipDrawer);

			var drawerClasses = AppDomain
				.CurrentDomain
				.GetAssemblies()
				.SelectMany(s => s.GetTypes())
				.Where(p => dataDrawerType.IsAssignableFrom(p) && p.IsClass && !p.IsAbstract);

			foreach (var drawerClass in drawerClasses)
			{
				// The generic drawer stays out of the mapping and is reached only as the fallback
				// in GetDrawerForType.
				if (drawerClass == _genericDrawer)
				{
					continue;
				}

				EditorTooltipDrawerAttribute[] tooltipDrawerInformation =
					(EditorTooltipDrawerAttribute[])Attribute.GetCustomAttributes(drawerClass,
						typeof(EditorTooltipDrawerAttribute));
				if (tooltipDrawerInformation.Length == 0)
				{
					throw new InvalidOperationException("Drawer with type:" + drawerClass.Name +
					                                    " does not have any attributes to tell which type(s) to draw! Need to add a EditorTooltipDrawerAttribute " +
					                                    "to the class");
				}

				foreach (var drawerInformation in tooltipDrawerInformation)
				{
					// Each component type may have only one drawer across all assemblies. The
					// class reported as already assigned is whichever was met first in assembly
					// and type enumeration order.
					if (_drawerMappings.ContainsKey(drawerInformation.TypeToDraw))
					{
						throw new InvalidOperationException("Found duplicate drawers for type:" +
						                                    drawerInformation.TypeToDraw.Name + " when adding " +
						                                    drawerClass.Name +
						                                    ". A class with name:" +
						                                    _drawerMappings[drawerInformation.TypeToDraw].Name +
						                                    " is already assigned to it.");
					}

					_drawerMappings.Add(drawerInformation.TypeToDraw, drawerClass);
				}
			}
		}

		public void AddMapEntityInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity)
		{
			// Add Components Info
			foreach (IMapEntityComponentBlueprint component in entity.Blueprint.AllComponents)
			{
				Type componentType = component.GetType();
				// This uses exact type equality through array Contains, not IsAssignableFrom.
				if (_ignoreComponentsList.Contains(componentType))
				{
					continue;
				}

				// The drawer is found by the component's runtime type, and an unmapped type gets
				// the generic drawer.
				var drawer = GetDrawerForType(componentType);
				drawer?.AddInformation(details, entity, component);
			}

			// Add bacteria info
			if (entity.Blueprint.BacteriaDefinitions != null && (entity.Blueprint.BacteriaDefinitions.Count > 0))
			{
				foreach (SerializableBacteriaDef bacteria in entity.Blueprint.BacteriaDefinitions)
				{
					// Each definition is looked up with a newly constructed
					// BacteriaCasterInformation and then added as a short description that still
					// shows its duration.
					IDetails bacteriaDetails = _bacteriaLookup.GetDetails(bacteria.BacteriaType, bacteria.DurationType,
						bacteria.DurationLength, new BacteriaCasterInformation());
					details.Texts.Add(DetailUtilities.GetBacteriaDescription(bacteriaDetails, _localizationHandler,
						detailed: false, hideDuration: false));
				}
			}
		}

		private IMapEntityEditorTooltipDrawer GetDrawerForType(Type type)
		{
			// The first request for a component type creates the drawer, and every later request
			// for that type reuses the same instance.
			if (!_instantiatedDrawers.TryGetValue(type, out var drawer))
			{
				if (!_drawerMappings.TryGetValue(type, out Type drawerType))
				{
					drawerType = _genericDrawer;
				}

				// Creating the drawer through the container, instead of with Activator, lets
				// Zenject fill its [Inject] members, such as the game config on the beacon drawer.
				drawer = (IMapEntityEditorTooltipDrawer)_container.Instantiate(drawerType);
				_instantiatedDrawers.Add(type, drawer);
			}

			return drawer;
		}
	}
}
