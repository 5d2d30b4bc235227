/*
 * Shows a level editor tooltip for the map tile under the mouse. On initialization it listens for
 * the camera brain being set and builds a tooltip object as a child of the brain, rebuilding it
 * each time a brain is set. That object's tooltip behaviour asks GetTooltipForMousePosition for
 * details. The mouse is raycast onto a tile, and an entity there gets a fresh details object
 * filled by the tooltip utility. Empty tiles and misses share one plain text object with its
 * fields cleared. Dispose unsubscribes and destroys the object.
 */
using System;
using SongsOfConquest.Client.Map;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.View;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Tiles;
using SongsOfConquest.Utilities;
using Cinemachine;
using Fennelia.Cartography;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorTooltipManager : IInitializable, IDisposable
	{
		private ILevelEditorFacade _levelEditorFacade;
		private ILocalizationHandler _localization;
		private ICameraLookup _cameraLookup;
		private ICartographyConverter _converter;
		private IObjectRaycaster _objectRaycaster;
		private DiContainer _container;
		private readonly IObjectSerializer _objectSerializer;
		private readonly LevelEditorTooltipUtility _tooltipUtility;
		private int _defaultLayer = LayerMask.NameToLayer("Default");
		private bool _showTooltip = true;
		/// <summary>
		/// Shared by every empty-tile and missed-raycast result and cleared before each reuse, so a
		/// caller holding it sees it change.
		/// </summary>
		private PlainTextDetails _tooltip = new PlainTextDetails();
		private RuntimeSceneTooltipBehavior _tooltipBehavior;
		private readonly IMenuSystem _menuSystem;
		/// <summary>
		/// Together with _previousDetails, caches the last result so details are rebuilt only when
		/// the pointer moves to another tile.
		/// </summary>
		private Vector2Int _previousPosition;
		private IDetails _previousDetails;

		public LevelEditorTooltipManager(ILevelEditorFacade levelEditorFacade,
			ILocalizationHandler localization,
			ICameraLookup cameraLookup,
			ICartographyConverter converter,
			IObjectRaycaster objectRaycaster,
			DiContainer container,
			IObjectSerializer objectSerializer,
			LevelEditorTooltipUtility tooltipUtility)
		{
			_levelEditorFacade = levelEditorFacade;
			_localization = localization;
			_cameraLookup = cameraLookup;
			_converter = converter;
			_objectRaycaster = objectRaycaster;
			_container = container;
			_objectSerializer = objectSerializer;
			_tooltipUtility = tooltipUtility;
		}

		public void Initialize()
		{
			_cameraLookup.OnBrainSet += HandleCameraBrainSet;
			// The brain may already exist before Initialize runs, in which case no OnBrainSet
			// event would create the object, so it is created here.
			if (_cameraLookup.GetBrain() != null)
			{
				CreateTooltipGameObject();
			}
		}

		public void Dispose()
		{
			_cameraLookup.OnBrainSet -= HandleCameraBrainSet;
			DestroyTooltipObject();
		}

		private IDetails GetTooltipForMousePosition(Vector2 mousePosition)
		{
			if (!_showTooltip)
			{
				return null;
			}

			Ray ray = _cameraLookup.GetBrainCamera().ScreenPointToRay(mousePosition);
			Vector2Int clickedPoint;
			if (!_objectRaycaster.RaycastPoint(ray, _converter, out clickedPoint))
			{
				_tooltip.Title = null;
				_tooltip.TitleKey = null;
				_tooltip.Text = null;
				_tooltip.TextKey = null;
				_previousDetails = _tooltip;
				// (-1, -1) marks that the last query missed, so the next hit on any real tile
				// builds new details instead of reusing the cache.
				_previousPosition = new Vector2Int(-1, -1);
				return _tooltip;
			}

			// A repeated query on the same tile returns the earlier result without rebuilding it.
			if (_previousPosition == clickedPoint)
			{
				return _previousDetails;
			}

			_previousPosition = clickedPoint;
			_previousDetails = GetTooltipForTilePosition(clickedPoint);

			return _previousDetails;
		}

		/// <summary>
		/// Returns a new LevelEditorMapEntityDetails titled with the entity's localized name when a
		/// map entity occupies the tile, otherwise the cleared shared text object.
		/// </summary>
		private IDetails GetTooltipForTilePosition(Vector2Int tilePosition)
		{
			_tooltip.Title = null;
			_tooltip.TitleKey = null;
			_tooltip.Text = null;
			_tooltip.TextKey = null;
			
			ILevelEditorMapEntity entity = _levelEditorFacade.MapEntities.GetAt(tilePosition);
			if (entity != null)
			{
				LevelEditorMapEntityDetails details = new LevelEditorMapEntityDetails();
				details.Title = _localization.GetText(entity.Blueprint.NameKey);
				
				_tooltipUtility.AddMapEntityInformation(details, entity);
				return details;
			}
			
			return _tooltip;
		}
		
		private void CreateTooltipGameObject()
		{
			// Destroying first means a second brain-set event replaces the old object instead of
			// leaving two subscribed tooltip objects.
			DestroyTooltipObject();

			GameObject tooltipManager = new GameObject("TooltipManager");
			tooltipManager.layer = _defaultLayer;
			_tooltipBehavior = tooltipManager.AddComponent<RuntimeSceneTooltipBehavior>();

			// Init position and size
			CinemachineBrain cinemachineBrain = _cameraLookup.GetBrain();
			// As a child of the brain the object moves with the camera, sitting 6 units along its
			// local z axis with an unscaled, unrotated transform and a 5 by 5 by 1 box collider.
			tooltipManager.transform.SetParent(cinemachineBrain.transform);
			tooltipManager.transform.localPosition = new Vector3(0f, 0f, 6f);
			tooltipManager.transform.localScale = Vector3.one;
			tooltipManager.transform.localRotation = Quaternion.identity;
			BoxCollider collider = tooltipManager.AddComponent<BoxCollider>();
			collider.size = new Vector3(5f, 5f, 1f);
			_tooltipBehavior.OnGetTooltip += GetTooltipForMousePosition;
		}
		
		private void HandleCameraBrainSet()
		{
			CreateTooltipGameObject();
		}
		
		private void DestroyTooltipObject()
		{
			// Unity's overloaded null check also treats an already destroyed game object as null,
			// so a destroyed object is skipped while the field is still cleared below.
			if (_tooltipBehavior != null && _tooltipBehavior.gameObject != null)
			{
				_tooltipBehavior.OnGetTooltip -= GetTooltipForMousePosition;
				UnityEngine.Object.Destroy(_tooltipBehavior.gameObject);
			}

			_tooltipBehavior = null;
		}
	}
}
