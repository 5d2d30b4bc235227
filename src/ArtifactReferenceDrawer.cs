/*
 * Draws a level-editor dropdown for an ArtifactReference field. The outer drawer keeps the
 * injected services and the field container. Create replaces any existing
 * ArtifactReferenceDrawerInstance with a new one, and Refresh and Destroy forward to that
 * instance. The instance lists the artifact types the lookup reports as available, sorted by
 * localized name. It preselects the type that matches the stored value and writes the chosen type
 * back into the container. Its interactability follows the container's active flag, and
 * SetContainer must be called before Create.
 */
using System.Collections.Generic;
using SongsOfConquest.Artifacts;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Skills;
using Zenject;
using UnityEngine;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Preserve keeps Unity's code stripping from removing this type. FieldDrawer binds this drawer
    /// to fields of type ArtifactReference.
    /// </summary>
    [Preserve]
    [FieldDrawer(typeof(ArtifactReference))]
    public class ArtifactReferenceDrawer : IFieldDrawer
    {
        /// <summary>
        /// These services are captured once and handed to every new instance that Create builds.
        /// </summary>
        private ILocalizationHandler _localizationHandler;
        private IArtifactLookup _lookup;
        private IFieldContainer _container;
        /// <summary>
        /// The live UI instance, which is null before Create and after Destroy.
        /// </summary>
        private ArtifactReferenceDrawerInstance _drawer;
        private readonly IEnumLocalizer _enumLocalizer;

        [Preserve]
        public ArtifactReferenceDrawer(
            ILocalizationHandler localizationHandler,
            IArtifactLookup lookup, 
            IArtifactLookup artifactLookup, 
            IEnumLocalizer enumLocalizer)
        {
            _localizationHandler = localizationHandler;
            _lookup = lookup;
            _enumLocalizer = enumLocalizer;
        }
        
        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }
        
        public void Create(IMenuFactoryCollection menuFactory)
        {
            // Tearing down the earlier instance first means a repeated Create leaves neither a
            // duplicate dropdown nor an extra OnActiveChanged subscription.
            _drawer?.Destroy();
            _drawer = new ArtifactReferenceDrawerInstance(
                menuFactory, 
                _container, 
                _localizationHandler, 
                _lookup,
                _enumLocalizer);
        }
        
        public void Refresh(bool shouldShow)
        {
            // Before Create, or after Destroy, this is a no-op.
            _drawer?.Refresh(shouldShow);
        }
        
        public void Destroy()
        {
            _drawer?.Destroy();
            _drawer = null;
        }
    }
    
    public class ArtifactReferenceDrawerInstance
    {
        private IUITransform _layoutParent;
        private IUITextMeshDropdown _dropdown;
        private IFieldContainer _container;
        private IEnumLocalizer _enumLocalizer;
        
        /// <summary>
        /// Pairs each artifact type with its translation, so that after sorting, index i in
        /// _mappings is also dropdown option i.
        /// </summary>
        private class Mapping
        {
            public ArtifactTypes Type;
            public CachedEnumTranslation Translation;
        }

        private List<Mapping> _mappings = new List<Mapping>();
        
        public ArtifactReferenceDrawerInstance(
            IMenuFactoryCollection menuFactory,
            IFieldContainer container,
            ILocalizationHandler localizationHandler, 
            IArtifactLookup lookup,
            IEnumLocalizer enumLocalizer)
        {
            _enumLocalizer = enumLocalizer;
            _container = container;
            _mappings.Clear();
            
            foreach (var artifactType in (ArtifactTypes[])System.Enum.GetValues(typeof(ArtifactTypes)))
            {
                // Only types the lookup marks as available become options, so a stored type that
                // is not available has no matching entry.
                if(lookup.IsAvailable(artifactType))
                {
                    _mappings.Add(new Mapping
                    {
                        Type = artifactType, 
                        Translation = _enumLocalizer.GetTranslation(typeof(ArtifactTypes), artifactType.ToString())
                    });
                }
            }
            
            // The sort is ordinal on the localized name, so code-point order decides: "Zed" (Z =
            // 90) sorts before "apple" (a = 97).
            _mappings.Sort((a, b) => { return string.Compare(a.Translation.name, b.Translation.name, System.StringComparison.Ordinal); });

            // we know all these are defaults at start, we need to validate the ID is correct
            ArtifactReference reference = (ArtifactReference) container.GetValue();
            // If the stored type is missing, for example because it is unavailable, the first
            // sorted option is shown. The stored value itself is not changed until the user picks
            // an option.
            int index = _mappings.FindIndex(x => x.Type == reference.type);
            if (index == -1)
            {
                index = 0;
            }

            // The dropdown sits inside this horizontal layout, and Refresh toggles the layout
            // rather than the dropdown.
            _layoutParent = menuFactory.CreateHorizontalLayout(container.Parent, 20);

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
            foreach (var mapping in _mappings)
            {
                // Options are added in _mappings order, so the index the callback receives can be
                // used directly on _mappings.
                options.Add(new UITextMeshDropdown.Option(
                    mapping.Translation.name,
                    mapping.Translation.tooltip,
                    null, mapping.Translation.tooltipDetails));
            }
            
            _dropdown = menuFactory.CreateTextMeshDropdown(
                _layoutParent, 
                container.LocalizedName, 
                localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction/Tooltip"),
                options,
                index,
                x =>
                {
                    // Replaces the type on the captured reference and writes it back through the
                    // container.
                    reference.type = _mappings[x].Type;
                    container.SetValue(reference);
                });
            
            // Sets the starting state. Later changes arrive through HandleContainerActiveChanged.
            _dropdown.Interactable = _container.IsActive;

            // This subscription is removed in Destroy.
            container.OnActiveChanged += HandleContainerActiveChanged;
        }
        
        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_dropdown != null)
                _dropdown.Interactable = isActive;
        }
        
        public void Refresh(bool shouldShow)
        {
            if (_layoutParent != null)
                _layoutParent.Active = shouldShow;
        }
        
        /// <summary>
        /// Unsubscribes before destroying the dropdown, so no active-change event reaches it
        /// afterwards. The fields are nulled, so the instance expects to be destroyed once.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.Destroy();
            _layoutParent.Destroy();
            _dropdown = null;
            _layoutParent = null;
        }
    }
}
