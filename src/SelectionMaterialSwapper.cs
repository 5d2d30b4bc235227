/*
 * Swaps a renderer's material to follow its parent's outline state: the selected material tinted
 * with the outline colour while outlined, and the default material tinted white otherwise.
 */
using Fennelia.Selection;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    [RequireComponent(typeof(Renderer))]
    public class SelectionMaterialSwapper : MonoBehaviour
    {
        [SerializeField] private Material _defaultMaterial;
        [SerializeField] private Material _selectedMaterial;

        /// <summary>
        /// Shader property id looked up once and shared by all instances.
        /// </summary>
        private static readonly int ColorProperty = Shader.PropertyToID("_Color");
        private Renderer _renderer;
        private IOutlineable _outlineableParent;
        private MaterialPropertyBlock _propBlock;

        private void Start()
        {
            _renderer = GetComponent<Renderer>();
            _propBlock = new MaterialPropertyBlock();

            // Searches this object and its ancestors; Start assumes one exists and subscribes to
            // its outline events.
            _outlineableParent = GetComponentInParent<IOutlineable>();
            _outlineableParent.OnSetOutline += HandleSelected;
            _outlineableParent.OnClearedOutline += HandleDeselected;
        }

        private void OnDestroy()
        {
            if (_outlineableParent == null)
            {
                return;
            }

            _outlineableParent.OnSetOutline -= HandleSelected;
            _outlineableParent.OnClearedOutline -= HandleDeselected;
        }

        private void HandleSelected(Color color)
        {
            _renderer.material = _selectedMaterial;
            SetColor(color);
        }

        private void HandleDeselected()
        {
            _renderer.material = _defaultMaterial;
            SetColor(Color.white);
        }

        /// <summary>
        /// The colour goes through a property block on the renderer rather than into the material's
        /// own properties.
        /// </summary>
        private void SetColor(Color color)
        {
            _propBlock.SetColor(ColorProperty, color);
            _renderer.SetPropertyBlock(_propBlock);
        }
    }
}
