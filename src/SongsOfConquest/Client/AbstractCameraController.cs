// Stand-in for the game's camera controller: it places the top-down camera over a point; there is no easing, zoom or edge panning.
namespace SongsOfConquest.Client
{
    using System;
    using Fennelia.Cartography;
    using Fennelia.Utilities;
    using SongsOfConquest.Client.InputManagement;
    using SongsOfConquest.LevelEditor.CompositionRoot;
    using SongsOfConquest.Utilities;
    using Unity.Mathematics;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// Base of the camera controllers: keeps the map's area and puts the camera over a position.
    /// </summary>
    public abstract class AbstractCameraController : ICameraController, IDisposable
    {
        protected readonly ICameraLookup _cameraLookup;
        protected readonly ICartographyConverter _converter;
        protected readonly ICartographyFacade _cartography;
        protected readonly Settings _settings;

        /// <summary>The map's area on the ground: x and y are world x and z.</summary>
        protected Rect _mapAreaRect;

        protected AbstractCameraController(ITime time, IInputManager inputManager, IAsyncTaskProcessor taskProcessor,
            ICameraLookup cameraLookup, Settings settings, ICartographyConverter converter, ICartographyFacade cartography,
            ICameraSignalsInternal cameraSignals, IFrameRateManager frameRateManager)
        {
            _cameraLookup = cameraLookup;
            _settings = settings;
            _converter = converter;
            _cartography = cartography;
        }

        /// <summary>Whether dragging pans the camera (stand-in: dragging does not pan).</summary>
        public bool EnableDragging { get; set; } = true;

        /// <summary>A fixed offset added to every position the camera is put over.</summary>
        protected virtual float2 fixedPanning => float2.zero;

        /// <summary>
        /// Binds <typeparamref name="T"/> with its interfaces and the settings.
        /// </summary>
        public static void Install<T>(DiContainer container, bool nonLazy, Settings settings) where T : AbstractCameraController
        {
            container.BindInstance(settings ?? new Settings()).WhenInjectedInto<T>();
            var binding = container.BindInterfacesAndSelfTo<T>().AsSingle();
            if (nonLazy)
            {
                binding.NonLazy();
            }
        }

        public void MoveToPosition(Vector3 position)
        {
            SnapToPosition(position);
        }

        public virtual void Dispose()
        {
        }

        /// <summary>Puts the camera over <paramref name="position"/> at once.</summary>
        protected void SnapToPosition(Vector3 position)
        {
            var camera = _cameraLookup.GetBrainCamera();
            if (camera == null)
            {
                return;
            }

            var offset = fixedPanning;
            var current = camera.transform.position;
            camera.transform.position = new Vector3(position.x + offset.x, current.y, position.z + offset.y);
        }

        /// <summary>Recomputes the map's area from the current map's size.</summary>
        protected void RecalculateAreaRect()
        {
            var map = _cartography?.Map;
            if (map == null || _converter == null)
            {
                _mapAreaRect = Rect.zero;
                return;
            }

            float3 min = _converter.PointToWorld(new int2(0, 0));
            float3 max = _converter.PointToWorld(new int2(Math.Max(0, map.Width - 1), Math.Max(0, map.Height - 1)));
            _mapAreaRect = Rect.MinMaxRect(min.x, min.z, max.x, max.z);
        }

        /// <summary>
        /// The camera's settings.
        /// </summary>
        [Serializable]
        public class Settings
        {
        }
    }
}
