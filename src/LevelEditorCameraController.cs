/*
 * Level-editor camera that recenters on the map whenever a map is loaded. Movement comes from
 * AbstractCameraController, with a shared static panning offset plugged in. Initialize subscribes
 * to the load event and runs the same handler at once so an already-loaded map is framed; Dispose
 * removes the subscription before base cleanup.
 */
namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.LevelEditor.CompositionRoot;
    using SongsOfConquest.Utilities;
    using UnityEngine;
    using Unity.Mathematics;
    using Fennelia.Cartography;
    using Fennelia.Utilities;
    using Zenject;
    using Client;
    using Client.InputManagement;
    using Common;

    public class LevelEditorCameraController : AbstractCameraController, ILevelEditorCameraController
    {
        /// <summary>
        /// Static, so a value set from anywhere applies to every instance through the fixedPanning
        /// override.
        /// </summary>
        public static float2 FixedPanning = float2.zero;
        private readonly ILevelEditorFacade _facade;

        public LevelEditorCameraController(
            ICameraLookup cameraLookup,
            ITime time,
            IAsyncTaskProcessor taskProcessor,
            IInputManager inputManager,
            Settings settings,
            ILevelEditorFacade facade,
            ICartographyConverter converter,
            ICartographyFacade cartography,
            IFrameRateManager frameRateManager,
            ICameraSignalsInternal cameraSignals)
            : base(time, inputManager, taskProcessor, cameraLookup, settings, converter, cartography, cameraSignals, frameRateManager)
        {
            _facade = facade;
        }

        protected override float2 fixedPanning => FixedPanning;

        public void Initialize()
        {
            _facade.Serialization.OnMapLoaded += HandleMapLoaded;
            // Direct call covers a map that finished loading before the subscription existed.
            HandleMapLoaded();
        }

        public override void Dispose()
        {
            _facade.Serialization.OnMapLoaded -= HandleMapLoaded;
            base.Dispose();
        }

        /// <summary>
        /// Overload that matches the event's signature; the payload is ignored.
        /// </summary>
        private void HandleMapLoaded(MapSerializationPayload payload)
        {
            HandleMapLoaded();
        }

        private void HandleMapLoaded()
        {
            // Must run first so the rect's center reflects the newly loaded map.
            RecalculateAreaRect();
            // The 2D rect's y maps to world z at height 0: a center of (50, 30) becomes (50, 0,
            // 30).
            var target = new Vector3(_mapAreaRect.center.x, 0, _mapAreaRect.center.y);
            SnapToPosition(target);
        }
    }
}
