/*
 * Draws a dropdown for an enum-typed field. It lists only the members that pass a set of attribute
 * filters, sorted by translated name, with a few PersonaTypes members pinned to the top. Create
 * rebuilds the member list, finds the option that matches the stored value, spawns the dropdown
 * from a pool and writes the selected member back to the container. The dropdown options and
 * _enumNames share one order, so the callback can look up a member by option index. Destroy
 * unsubscribes and returns the dropdown to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using Zenject.Internal;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    public class EnumDrawer : IFieldDrawer
    {
        private readonly IClientSettings _clientSettings;
        private IEnumLocalizer _enumLocalizer;
        private IFieldDrawerPool _fieldDrawerPool;
        private IFieldContainer _container;

        private IUITextMeshDropdown _dropdown;

        /// <summary>
        /// The list is reused across Create calls. It holds the listed members in dropdown order,
        /// and the selection callback reads it again later.
        /// </summary>
        private List<TranslatedEnumName> _enumNames = new List<TranslatedEnumName>();

        public EnumDrawer(IClientSettings clientSettings, IEnumLocalizer enumLocalizer, IFieldDrawerPool fieldDrawerPool)
        {
            _clientSettings = clientSettings;
            _enumLocalizer = enumLocalizer;
            _fieldDrawerPool = fieldDrawerPool;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            // Clearing first stops a repeated Create from listing the members twice.
            _enumNames.Clear();

            // These attributes on the container decide which member-level Adventure or Battle tags
            // are filtered out below.
            bool isAdventure = _container.GetAttribute<AdventureAttribute>() != null;
            bool isBattle = _container.GetAttribute<BattleAttribute>() != null;
            foreach (System.Reflection.FieldInfo fieldInfo in _container.ValueType.GetFields())
            {
                // GetFields on an enum also returns its special backing value field, which is
                // marked as a special name and skipped here.
                if (fieldInfo.IsSpecialName)
                {
                    continue;
                }

                var contentProfileAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(Fennelia.Utilities.ContentProfileAttribute)) as Fennelia.Utilities.ContentProfileAttribute;
                // A member tagged with a content profile is listed only when the debug settings
                // include that profile; untagged members pass.
                if (contentProfileAttribute != null && !(_clientSettings.Debug.ContentProfile.IsIncludedInProfile(contentProfileAttribute.type)))
                {
                    continue;
                }    
                
                if (Attribute.GetCustomAttribute(fieldInfo, typeof(LevelEditorHideAttribute)) is LevelEditorHideAttribute levelEditorHideAttribute)
                {
                    continue;
                }
                
                if (Attribute.GetCustomAttribute(fieldInfo, typeof(ObsoleteAttribute)) is ObsoleteAttribute obsoleteAttribute)
                {
                    continue;
                }
                
                // A member tagged Adventure is hidden when the field is marked Battle, and a
                // Battle member is hidden when the field is marked Adventure; members with neither
                // tag pass.
                if (Attribute.GetCustomAttribute(fieldInfo, typeof(AdventureAttribute)) is AdventureAttribute adventureAttribute && isBattle)
                {
                    continue;
                }

                if (Attribute.GetCustomAttribute(fieldInfo, typeof(BattleAttribute)) is BattleAttribute battleAttribute && isAdventure)
                {
                    continue;
                }

                CachedEnumTranslation trans = _enumLocalizer.GetTranslation(_container.ValueType, fieldInfo.Name);

                _enumNames.Add(new TranslatedEnumName()
                {
                    TranslatedName = trans.name ,
                    TranslatedTooltip = trans.tooltip,
                    TooltipDetails = trans.tooltipDetails,
                    EnumName = fieldInfo.Name
                });
                
            }
            _enumNames.Sort((a, b) => CompareEnumForSorting(a, b, _container.ValueType));

            // The match is by member name. If the stored value's name is not among the listed
            // members, for example because it was filtered out, the first option is used.
            int initialIndex = _enumNames.FindIndex(x => x.EnumName == _container.GetValue().ToString());

            if (initialIndex == -1)
            {
                initialIndex = 0;
            }

            List<UITextMeshDropdown.Option> enumOptions = _enumNames.Select(x => new UITextMeshDropdown.Option(x.TranslatedName, x.TranslatedTooltip, null, x.TooltipDetails)).ToList();
            _dropdown = _fieldDrawerPool.SpawnTextMeshDropdown(menuFactory, _container.Parent, _container.LocalizedName, _container.LocalizedTooltip, enumOptions,
                initialIndex, x =>
                {
                    // x indexes _enumNames, which is in the same order as enumOptions, and the
                    // member is parsed back from its name.
                    TranslatedEnumName option = _enumNames[x];
                    _container.SetValue(Enum.Parse(_container.ValueType, option.EnumName));
                });

            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;

            // Writing the selection back replaces a filtered-out stored value with the first
            // listed member. It also requires at least one member to pass the filters, because
            // index 0 is read.
            _container.SetValue(Enum.Parse(_container.ValueType, _enumNames[initialIndex].EnumName));
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_dropdown != null)
            {
                _dropdown.Interactable = isActive;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_dropdown != null)
            {
                _dropdown.Active = shouldShow;
            }
        }

        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // The dropdown goes back to the pool only if it and its transform still exist;
            // clearing the callback first stops a pooled dropdown from keeping this drawer's
            // handler.
            if (_dropdown != null && _dropdown.MonoTransform != null)
            {
                _dropdown.OnDropdownValueChanged = null;

                _fieldDrawerPool.DespawnTextMeshDropdown(_dropdown);
                _dropdown = null;
            }
        }

        private int CompareEnumForSorting(TranslatedEnumName a, TranslatedEnumName b, Type enumType)
        {
            bool isAHighPriority = IsHigherPriorityEnumValue(enumType, a);
            bool isBHighPriority = IsHigherPriorityEnumValue(enumType, b);
            // b is compared with a so that high-priority members sort first: if only a is high
            // priority, false.CompareTo(true) gives -1 and a comes first. Ties, including two
            // high-priority members, fall back to an ordinal comparison of translated names.
            int priorityCompare = isBHighPriority.CompareTo(isAHighPriority);

            if (priorityCompare == default)
            {
                return string.Compare(a.TranslatedName, b.TranslatedName, StringComparison.Ordinal);
            }
            else
            {
                return priorityCompare;
            }
        }

        private bool IsHigherPriorityEnumValue(Type enumType, TranslatedEnumName enumName)
        {
            // Only PersonaTypes has pinned members; every other enum gets false, so its order
            // depends only on translated name.
            if (enumType == typeof(PersonaTypes))
            {
                PersonaTypes personaType = Enum.Parse<PersonaTypes>(enumName.EnumName);
                if (personaType == PersonaTypes.PlayerEndTurnInitiated
                || personaType == PersonaTypes.TurnEndingAutomaticallyRiotRisk
                || personaType == PersonaTypes.ReturnToMenu
                || personaType == PersonaTypes.ResourcesStabilized)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pairs a member's display text and tooltip data with its raw name, which is the key for
        /// matching the stored value and for Enum.Parse.
        /// </summary>
        private struct TranslatedEnumName
        {
            public string TranslatedName;
            public string TranslatedTooltip;
            public IDetails TooltipDetails;
            public string EnumName;
        }
    }
}
