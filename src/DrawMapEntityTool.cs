/*
 * Places and removes map entities with the brush. Draw builds an entity for the chosen blueprint
 * id and checks its blocking footprint with the static CanDraw against the entity cache and the
 * current context. On success it adds the entity and, unless the blueprint allows otherwise,
 * clears decorations under that footprint. CanDraw and IsWithinFogSafeZone are static, so
 * DrawMapEntityCommand runs the same check when it applies changes. The fog margin they use is a
 * static field shared by every instance. Tick keeps DidDrawThisFrame raised until primary input
 * has been released for two ticks.
 */
namespace SongsOfConquest.LevelEditor
{

using UnityEngine;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Common.Entities;
using Zenject;
using System.Collections.Generic;
using SongsOfConquest.Common.Map.Cache;
using SongsOfConquest.Common.Map;

public class DrawMapEntityTool : DrawValueTool, IDrawMapEntityTool, ITickable
{
    /// <summary>
    /// Outcome of CanDraw: the anchor point, whether every checked cell passed, and the result for
    /// each cell.
    /// </summary>
    public struct DrawResult
    {
        public Vector2Int Point;
        public bool Success;
        public DrawResultPoint[] Points;
    }

    /// <summary>
    /// Result for one cell. IsInteractionPoint comes from the cache, or is true for an entity that
    /// has no blocking points.
    /// </summary>
    public struct DrawResultPoint
    {
        public Vector2Int Point;
        public bool Success;
        public bool IsInteractionPoint;
    }

    private readonly ILevelEditorFacade _facade;
    private readonly IInputManager _input;
    private readonly ILevelEditorMapEntityCache _mapEntityCache;
    private readonly IMapEntityManifest _manifest;
    private readonly IMapManager _mapManager;
    
    public bool DidDrawThisFrame { get; private set; }
    /// <summary>
    /// Ticks left before DidDrawThisFrame is cleared; each successful draw resets it to 1.
    /// </summary>
    private int _didDrawFrameCount = 1;

    /// <summary>
    /// Static, so the setter below changes the margin for every instance and for the static checks.
    /// </summary>
    internal static int _fogSafeZone = 3;
    public int FogSafeZone 
    { 
        get {   return _fogSafeZone;     } 
        set {   _fogSafeZone = value;    } 
    }

    public DrawMapEntityTool(
        ILevelEditorFacade facade,
        IInputManager input,
        IMirrorMode mirrorMode,
        ILevelEditorMapEntityCache mapEntityCache,
        IMapEntityManifest manifest,
        IMapManager mapManager)
        :base(facade, input, mirrorMode)
    {
        _facade = facade;
        _input = input;
        _mapEntityCache = mapEntityCache;
        _manifest = manifest;
        _mapManager = mapManager;
        // Resets the shared margin to 3 each time a tool is built.
        FogSafeZone = 3;
    }

    protected override bool UseObjectRaycaster => true;
    public override bool CanFurtherVariations { get { return false; } }

    protected override int GetValue(Vector2Int point)
    {
        var entity = _facade.MapEntities.GetAt(point);
        // An empty cell reports 0, so 0 means no entity.
        if(entity == null) return 0;
        return entity.Blueprint.Id;
    }

    protected override void Draw(Vector2Int point, int value)
    {
        var entity = _facade.MapEntities.Create(point, (ushort)value);
        var result = CanDraw(point, entity.GetLocalBlockingPoints(), _mapEntityCache, _facade.CurrentContext);

        if(result.Success == true)
        {
            _facade.MapEntities.Add(entity);
            DidDrawThisFrame = true;
            _didDrawFrameCount = 1;

            // Decorations and standalone decorations on each blocked cell are cleared at size 1,
            // so none is left under the entity.
            if(!entity.Blueprint.AllowToBeDrawnOnTopOfDecorations)
            {
                var blockingPoints = entity.GetLocalBlockingPoints();
                foreach(var p in blockingPoints)
                {
                    // Blocking points are offsets, so they are shifted by the entity's position:
                    // position (10,4) with offset (1,-1) clears cell (11,3).
                    var mappedPoint = entity.Position + p;

                    _facade.Render.DrawDecoration(mappedPoint, 0, 1, FurtherVariations);
                    _facade.Render.DrawStandaloneDecoration(mappedPoint, 0, 1, FurtherVariations);
                }
            }
        }
    }

    protected override void Erase(Vector2Int point)
    {
        var entity = _facade.MapEntities.GetAt(point);
        if(entity == null) return;
        // The eraser leaves build sites in place.
        if(_facade.MapEntities.IsBuildSite(entity.Id)) return;

        _facade.MapEntities.Remove(entity.Id);
    }
    
    protected override Utils.IEditorCommand CreateCommand(Dictionary<Vector2Int, ValuePair> list)
    {
        return new DrawMapEntityCommand(list, _mapEntityCache, _facade, _mapManager);
    }

    public static DrawResult CanDraw(
        Vector2Int point, 
        Vector2Int[] localBlockingPoints, 
        ILevelEditorMapEntityCache mapEntityCache, 
        ContextIdentifier context)
    {
        var result = new DrawResult() { Point = point, Success = true };
        var points = new List<DrawResultPoint>();
    
        // An entity without blocking points is checked at its anchor cell only, and that cell
        // counts as an interaction point.
        if(localBlockingPoints == null || localBlockingPoints.Length == 0)
        {
            result.Success = !IsWithinFogSafeZone(point, mapEntityCache.Width, mapEntityCache.Height, context)
                && mapEntityCache.GetIdAt(point) == -1;
            points.Add(new DrawResultPoint() { Point = point, Success = result.Success, IsInteractionPoint = true });
        }
        else
        {
            for(var i = 0; i < localBlockingPoints.Length; i++)
            {
                // Example: anchor (5,5) with offset (0,1) checks cell (5,6).
                var p = point + localBlockingPoints[i];
            
                // A cell passes when it lies outside the fog margin and the cache reports -1 for
                // it.
                var success = !IsWithinFogSafeZone(p, mapEntityCache.Width, mapEntityCache.Height, context)
                    && mapEntityCache.GetIdAt(p) == -1;

                // One failing cell fails the whole result, but the loop keeps going so every cell
                // gets its own entry.
                if(!success)
                {
                    result.Success = false;
                }
                
                points.Add(new DrawResultPoint()
                {
                    Point = p, 
                    Success = success,
                    IsInteractionPoint = mapEntityCache.IsInteractionPoint(p)
                });
            }
        }

        result.Points = points.ToArray();
        return result;
    }

    public static bool IsWithinFogSafeZone(Vector2Int point, int width, int height, ContextIdentifier context)
    {
        // The margin applies only in the Conquest context; in any other context no point is inside
        // it.
        if(context != ContextIdentifier.Conquest)
            return false;
            
        // With a margin of 3 on a map 20 wide, x from 0 to 2 and from 17 to 19 is inside the
        // margin, and x from 3 to 16 is not.
        if(point.x < _fogSafeZone) return true;
        if(point.y < _fogSafeZone) return true;
        if(point.y >= height - _fogSafeZone) return true;
        if(point.x >= width - _fogSafeZone) return true;
        return false;
    }

    public void Tick()
    {
        // Counts down only while primary input is inactive. From 1 it reaches 0 on the first such
        // tick and -1 on the second, which clears the flag.
        if(this.DidDrawThisFrame && !_input.Screen.Primary.IsActive)
        {
            _didDrawFrameCount--;
            if(_didDrawFrameCount < 0)
            {
                this.DidDrawThisFrame = false;
            }
        }
    }

}

}
