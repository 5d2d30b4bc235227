/*
 * Turns editor brush strokes into map-manager edits and exposes tile queries, brush availability
 * and screen-to-tile picking. Each Draw method writes a value either to one tile, when size is 1,
 * or to every point the converter returns inside a circle of radius size − 1, then calls
 * Apply(true) once and raises OnLevelChanged. OnLevelChanged is also raised after every executed
 * editor command once Initialize has subscribed. Per-tile change callbacks are handed to a
 * MapChangeSubscriber built over the same map manager, which Dispose releases along with the
 * command subscription.
 */
using System;
using Fennelia.Cartography;
using Fennelia.Utilities;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.View;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Adventure.Map.Provider;
using SongsOfConquest.Utilities;
using SongsOfConquest.Utils;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class RenderLevelEditorFacade : IRenderLevelEditorFacade, IMapChangeSubscriber,IInitializable, IDisposable
    {
        private readonly IMapManager               _mapManager;
        private readonly ICartographyConverter _converter;
        private readonly IEditorCommandExecutor    _commandExecutor;
        private readonly ICartographyFacade       _cartographyFacade;
        private readonly ICameraLookup            _cameraLookup;
        private readonly ICartographyManifest     _manifest;
        private readonly IInputManager        _inputManager;
        private readonly IObjectRaycaster     _objectRaycaster;
        private readonly IClientSettings      _clientSettings;
        private readonly MapChangeSubscriber  _changeSubscriber;
        
        /// <summary>
        /// Written to the hit tile when picking finds nothing; callers compare against it to detect
        /// a miss.
        /// </summary>
        public static Vector2Int InvalidTilePosition = new Vector2Int(-100, -100);
        public Action OnLevelChanged { get; set; }
        
        public RenderLevelEditorFacade(IMapManager mapManager, ICartographyConverter converter, IEditorCommandExecutor commandExecutor, ICartographyFacade cartographyFacade, ICameraLookup cameraLookup, ICartographyManifest manifest, IInputManager inputManager, IObjectRaycaster objectRaycaster, IClientSettings clientSettings)
        {
            _mapManager = mapManager;
            _converter = converter;
            _commandExecutor = commandExecutor;
            _cartographyFacade = cartographyFacade;
            _cameraLookup = cameraLookup;
            _manifest = manifest;
            _inputManager = inputManager;
            _objectRaycaster = objectRaycaster;
            _clientSettings = clientSettings;
            // Owned by this facade and released in Dispose.
            _changeSubscriber = new MapChangeSubscriber( mapManager );
        }

        public void Initialize()
        {
            _commandExecutor.OnCommandExecuted += HandleCommandExecuted;
        }

        public void Dispose()
        {
            _commandExecutor.OnCommandExecuted -= HandleCommandExecuted;
            _changeSubscriber.Dispose();
        }

        /// <summary>
        /// Size 1 writes only the given tile; larger sizes use radius size − 1, e.g. size 3 paints
        /// every point within radius 2. The value is cast to byte, so only its low 8 bits are
        /// stored.
        /// </summary>
        public void DrawTheme(Vector2Int point, int value, int size = 1)
        {
            if ( size == 1 )
            {
                _mapManager.SetTheme( point, (byte)value );
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(), size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    _mapManager.SetTheme( positions[i].ToVector2Int(), (byte)value );
                }
            }
            // Apply runs once after every tile of the stroke is set, not once per tile.
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Same single-tile or circle pattern as DrawTheme, writing the tile type.
        /// </summary>
        public void DrawType(Vector2Int point, int value, int size = 1)
        {
            if ( size == 1 )
            {
                _mapManager.SetType( point, (byte)value );
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(), size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    _mapManager.SetType( positions[i].ToVector2Int(), (byte)value );
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Same pattern as DrawTheme, writing the custom type.
        /// </summary>
        public void DrawCustomType(Vector2Int point, int value, int size = 1)
        {
            if ( size == 1 )
            {
                _mapManager.SetCustomType( point, (byte)value );
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(), size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    _mapManager.SetCustomType( positions[i].ToVector2Int(), (byte)value );
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Same pattern as DrawTheme, but size has no default and must be passed.
        /// </summary>
        public void DrawElevation(Vector2Int point, int value, int size)
        {
            if ( size == 1 )
            {
                _mapManager.SetElevation( point, (byte)value );
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(), size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    _mapManager.SetElevation( positions[i].ToVector2Int(), (byte)value );
                }
            }
            _mapManager.Apply(true);
            
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// With furtherVariations each painted tile also has its variation stepped by
        /// FurtherVariations; applyInstantly stays false there, so the final Apply covers those
        /// changes too.
        /// </summary>
        public void DrawDecoration(Vector2Int point, int value, int size, bool furtherVariations)
        {
            if ( size == 1 )
            {
                _mapManager.SetDecoration( point, (byte)value );
                if ( furtherVariations )
                {
                    FurtherVariations( point );
                }
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(),size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    var position = positions[i].ToVector2Int();
                    _mapManager.SetDecoration( position, (byte)value );
                    if ( furtherVariations )
                    {
                        FurtherVariations( position );
                    }
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }
        
        /// <summary>
        /// Variation is stepped only on tiles whose decoration and standalone decoration are both
        /// 0, so an effect stroke leaves the variation of decorated tiles unchanged.
        /// </summary>
        public void DrawEffect(Vector2Int point, int value, int size, bool furtherVariations)
        {
            if ( size == 1 )
            {
                _mapManager.SetEffect( point, (byte)value );
                if ( furtherVariations )
                {
                    if ( _mapManager.GetDecoration(point) == 0 && _mapManager.GetStandaloneDecoration(point) == 0 )
                    {
                        FurtherVariations( point );
                    }
                }
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(),size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    var position = positions[i].ToVector2Int();
                    _mapManager.SetEffect( position, (byte)value );
                    if ( furtherVariations )
                    {
                        if ( _mapManager.GetDecoration(position) == 0 && _mapManager.GetStandaloneDecoration(position) == 0 )
                        {
                            FurtherVariations( position );
                        }
                    }
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Same pattern as DrawDecoration, writing the standalone decoration layer.
        /// </summary>
        public void DrawStandaloneDecoration(Vector2Int point, int value, int size, bool furtherVariations)
        {
            if ( size == 1 )
            {
                _mapManager.SetStandaloneDecoration( point, (byte)value );
                if ( furtherVariations )
                {
                    FurtherVariations( point );
                }
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(),size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    var position = positions[i].ToVector2Int();
                    _mapManager.SetStandaloneDecoration( position, (byte)value );
                    if ( furtherVariations )
                    {
                        FurtherVariations( position );
                    }
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Both branches go through DrawRoadAtPosition, so a non-zero road also clears both
        /// decoration layers on every painted tile.
        /// </summary>
        public void DrawRoad(Vector2Int point, int value, int size = 1)
        {
            if ( size == 1 )
            {
                _mapManager.SetRoad( point, (byte)value );
                DrawRoadAtPosition( point, (byte)value );
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(), size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    var position = positions[i].ToVector2Int();
                    DrawRoadAtPosition( position, (byte)value );
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Unlike the decoration and water brushes, bridges never step the variation.
        /// </summary>
        public void DrawBridge(Vector2Int point, int value, int size = 1)
        {
            if ( size == 1 )
            {
                _mapManager.SetBridge( point, (byte)value );
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(), size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    var position = positions[i].ToVector2Int();
                    _mapManager.SetBridge( position, (byte)value );
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Same pattern as DrawDecoration, writing water and optionally stepping variation per
        /// tile.
        /// </summary>
        public void DrawWater(Vector2Int point, int value, int size, bool furtherVariations)
        {
            if ( size == 1 )
            {
                _mapManager.SetWater( point, (byte)value );
                if ( furtherVariations )
                {
                    FurtherVariations( point );
                }
            }
            else
            {
                var positions = _converter.PointsInCircle( point.ToInt2(),size - 1f );
                for ( var i = 0; i < positions.Length; i++ )
                {
                    var position = positions[i].ToVector2Int();
                    _mapManager.SetWater( position, (byte)value );
                    if ( furtherVariations )
                    {
                        FurtherVariations( position );
                    }
                }
            }
            _mapManager.Apply(true);
            OnLevelChanged?.Invoke();
        }

        public Texture2D GenerateMinimap() => _cartographyFacade.GenerateMinimap();

        public void Refresh() => _cartographyFacade.Reload();
        public Async ForceUpdate() => _cartographyFacade.ForceUpdate();

        /// <summary>
        /// Uses the cartography converter to return the raw tile position underneath the screen point.
        ///
        /// <para>
        /// This is done by converting the screen point to a ray, either through an object raycaster
        /// or through the converter's raycast.
        /// </para>
        /// </summary>
        public bool ScreenToWorldPoint( Vector2 screen, out Vector2Int hit, bool useObjectRaycaster = false )
        {
            // On an object hit true is returned at once; on a miss the method falls through to the
            // converter raycast below, which overwrites hit. An object point equal to
            // InvalidTilePosition is also treated as a miss.
            if ( useObjectRaycaster )
            {
                var ray = _cameraLookup.GetBrainCamera().ScreenPointToRay( screen );
                if ( _objectRaycaster.RaycastPoint(ray, _converter, out Vector2Int objectPoint) )
                {
                    hit = objectPoint;
                }
                else
                {
                    hit = InvalidTilePosition;
                }

                if ( hit != InvalidTilePosition )
                {
                    return true;
                }
            }

            var success = true;
            // When the converter cannot resolve the ray, hit becomes InvalidTilePosition and false
            // is returned.
            var canConvert = _converter.Raycast( _cameraLookup.GetBrainCamera().ScreenPointToRay( new Vector3( screen.x, screen.y, 0 ) ), out int2 point, out _ );
            if ( !canConvert )
            {
                point = new int2( InvalidTilePosition.x, InvalidTilePosition.y );
                success = false;
            }
            
            hit = point.ToVector2Int();
            return success;
        }
        
        /// <summary>
        /// Uses screen to world point on the current mouse position.
        /// </summary>
        public Vector2Int GetTileAtMousePos( bool useObjectRaycaster = true )
        {
            // The boolean result is dropped, so callers detect a miss by comparing the tile with
            // InvalidTilePosition. The object raycaster is used by default here, unlike
            // ScreenToWorldPoint.
            ScreenToWorldPoint( _inputManager.Screen.Primary.Position, out var hit, useObjectRaycaster );
            return hit;
        }

        public Vector3 PointToWorld(Vector2Int point)
        {
            // Converts a tile to a world position through the same converter used for picking.
            return _converter.PointToWorld( new int2( point.x, point.y ) );
        }

        /// <summary>
        /// Lets listeners of OnLevelChanged react to command execution as well as to direct brush
        /// strokes.
        /// </summary>
        private void HandleCommandExecuted()
        {
            OnLevelChanged?.Invoke();
        }

        /// <summary>
        /// Increases the variation at the point, or decreases it while shift is held.
        /// </summary>
        public void FurtherVariations(Vector2Int point, bool applyInstantly = false)
        {
            bool isHoldingShift = _inputManager.IsShiftHeld();
            _mapManager.AddToVariation(point, isHoldingShift ? -1 : 1 );
            // Draw methods pass false and apply once per stroke; a lone call passes true to see
            // the change immediately.
            if ( applyInstantly )
            {
                _mapManager.Apply(true);
            }
        }

        public ICartographyManifest manifest => _manifest;

        public byte GetThemeAt(Vector2Int point) => _mapManager.GetTheme(point);
        public byte GetVariationAt(Vector2Int point) => _mapManager.GetVariation(point);
        public byte GetTypeAt(Vector2Int point) => _mapManager.GetType(point);
        public byte GetDecorationAt(Vector2Int point) => _mapManager.GetDecoration(point);
        
        public byte GetElevationAt(Vector2Int point) => _mapManager.GetElevation(point);

        /// <summary>
        /// When the experimental content profile is included, every effect, standalone decoration
        /// and bridge brush is allowed, and every decoration brush except index 0.
        /// </summary>
        private bool IsExperimental => _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Experimental);
        
        /// <summary>
        /// Index 0 is always refused, even when experimental; visibility is read from theme 0's
        /// decorations whatever theme is painted.
        /// </summary>
        public bool CanUseDecorationBrush( int index ) => index > 0 && (IsExperimental || _manifest.GetTheme( 0 ).GetDecoration( index ).ShowInEditor);
        /// <summary>
        /// Allowed when experimental, or when the manifest does not mark the brush hidden; the same
        /// rule holds for the two checks below.
        /// </summary>
        public bool CanUseEffectBrush(int index) => IsExperimental || !_manifest.GetEffectBrush( index ).hidden;
        public bool CanUseStandaloneDecorationBrush(int index) => IsExperimental || !_manifest.GetStandaloneDecorationBrush( index ).hidden;
        public bool CanUseBridge(int index) => IsExperimental || !_manifest.GetBridgeBrush( index ).hidden;

        /// <summary>
        /// Delegates to the owned MapChangeSubscriber; the callback is keyed by the given tile
        /// position.
        /// </summary>
        public void RegisterForUpdates( Vector2Int position, Action callback )
        {
            _changeSubscriber.RegisterForUpdates( position, callback );
        }
        
        /// <summary>
        /// Unregistering takes only the callback, without a position.
        /// </summary>
        public void UnregisterForUpdates( Action callback )
        {
            _changeSubscriber.UnregisterForUpdates( callback );
        }

        /// <summary>
        /// Road type 0 only writes the road and leaves decorations alone; any other type also
        /// zeroes the decoration and standalone decoration on that tile.
        /// </summary>
        private void DrawRoadAtPosition(Vector2Int position, byte roadType)
        {
            _mapManager.SetRoad( position, roadType );
            if ( roadType != 0 )
            {
                _mapManager.SetDecoration( position, 0 );
                _mapManager.SetStandaloneDecoration( position, 0 );
            }
        }
    }
}
