/*
 * Tints a map object's sprites, particle systems, renderers and team color nodes with a team color
 * sampled from a color texture. Awake applies _defaultColor. Zenject's Initialize then uses the
 * runtime entity's IColorIndexComponent. If there is none, it builds overridable data from the
 * level editor blueprint and reapplies the color on every OnEntityChanged. SetColor turns the enum
 * into a texture row coordinate and pushes the resulting colors to every target.
 */
using System;
using System.Linq;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using Zenject;

namespace SongsOfConquest.Client.MapEntities
{
    using System;
    using UnityEngine;

    public class ColorIndexBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [Inject(Optional = true)] protected IMapEntity _mapEntity;
        [Inject(Optional = true)] private   IObjectSerializer _objectSerializer;
        [Inject(Optional = true)] private   ILevelEditorMapEntity _entity;

        private static readonly int               ColorIndex = Shader.PropertyToID("_ColorIndex");
        private                 ColorIndexComponentOverridableData _data;
        [SerializeField] private Texture2D _colorTexture;
        [SerializeField] private SpriteRenderer[] _tintables;
        [SerializeField] private ParticleSystem[] _particleSystems;
        [SerializeField] private Renderer[] _shaderProperties;
        [SerializeField] private TeamColorNode[] _teamColorNodes;
        
        private MaterialPropertyBlock _propBlock;
        /// <summary>
        /// Creates one block lazily and reuses it for every renderer; each renderer's existing
        /// block is read into it first, so that renderer's other properties are kept.
        /// </summary>
        private MaterialPropertyBlock GetPropertyBlock()
        {
            if (_propBlock == null) _propBlock = new();
            return _propBlock;
        }
        
        [SerializeField] private TeamColor _defaultColor;
        private void Awake()
        {
            SetColor(_defaultColor);
        }
        
        [Inject]
        public void Initialize()
        {
            // The runtime component takes precedence, and the editor path runs only when none is
            // found.
            if (!TryInitializeRuntime()) TryInitializeEditor();
        }

        private bool TryInitializeRuntime()
        {
            var component = _mapEntity?.GetComponent<IColorIndexComponent>();
            if (component == null) return false;
            SetColor(component.Color);
            return true;
        }

        private void TryInitializeEditor()
        {
            if (_entity == null) return;
            _data = _entity.Blueprint
                .TryCreateOverridableData<ColorIndexComponent, ColorIndexComponentOverridableData>();

            // A blueprint without a color component yields null data, so there is no subscription
            // and the default color stays.
            if (_data == null) return;
            _entity.OnEntityChanged += RefreshEditor;
            RefreshEditor();
        }

        private void RefreshEditor()
        {
            _entity.Format.PopulateOverridableData(_objectSerializer, _data);
            SetColor(_data.Color);
        }
        
        public void OnDestroy()
        {
            if (_entity != null) _entity.OnEntityChanged -= RefreshEditor;
        }

        private void SetColor(TeamColor color)
        {
            // This is the largest integer value of TeamColor, not the count of its members, and it
            // sets how many rows the texture is split into.
            var teamColorAmount =
                (int)Enum.GetValues(typeof(TeamColor)).Cast<TeamColor>().Max(x => (int)x);

            // Value 1 maps to row 0, and 0 or less clamps to row 0. With a maximum of 8, increment
            // is 0.125 and halfStep is 0.0625, so color 3 gives index 2 and texcoord 0.3125, the
            // centre of the third row, away from neighbouring rows under bilinear sampling.
            int colorIndex       = Mathf.Max(0, (int)color - 1);
            var increment        = 1f / teamColorAmount;
            var halfStep         = increment / 2;
            var texcoord         = increment * colorIndex + halfStep;
            // The main color is sampled near the right edge of the row and the shadow color at its
            // middle.
            var teamColor        = _colorTexture.GetPixelBilinear(0.99f, texcoord);
            var teamColorShadows = _colorTexture.GetPixelBilinear(0.51f, texcoord);

            for (int i = 0; i < _tintables.Length; i++)
            {
                // The RGB is replaced and each sprite's own alpha is kept.
                var newColor = new Color(teamColor.r,teamColor.g,teamColor.b,_tintables[i].color.a);
                _tintables[i].color = newColor;
                SpriteFlicker flicker = _tintables[i].GetComponent<SpriteFlicker>();
                if(flicker != null)
                {
                  // The flicker gets the same RGB at full opacity.
                  newColor.a = 1.0f;
                  flicker.SetColorDelayed(newColor, 0.25f);
                }
            }
            
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                var main = _particleSystems[i].main;
                // The two-color constructor makes each particle start with a random color between
                // the shadow and main colors.
                main.startColor = new (teamColorShadows, teamColor);
            }

            if (_shaderProperties.Length > 0)
            {
                for (int i=0; i < _shaderProperties.Length; i++)
                {
                    var renderer = _shaderProperties[i];
                    if (renderer == null) continue;
                    renderer.GetPropertyBlock(GetPropertyBlock());
                    // Shaders receive the row coordinate rather than the enum value, so they can
                    // sample the same texture row.
                    GetPropertyBlock().SetFloat(ColorIndex, texcoord);
                    renderer.SetPropertyBlock(GetPropertyBlock());
                }
            }
            
            if (_teamColorNodes.Length > 0)
            {
                // Nodes receive the raw enum integer, not the clamped row index.
                for (int i=0; i<_teamColorNodes.Length; i++) _teamColorNodes[i].Color = (int) color;
            }
        }
    }
}
