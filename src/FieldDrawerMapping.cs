/*
 * Links one drawn field's drawer to the object that holds the field and to its
 * conditional-visibility and header attributes. RefreshVisibility decides visibility. A hidden
 * parent hides the field outright. Otherwise a ShowIf or HideIf attribute is evaluated by
 * LevelEditorAttributeUtility against the parent object's fields and methods, and with neither the
 * field stays visible. The result is passed to the drawer's Refresh and returned to the caller.
 */
using System.Collections.Generic;
using System.Reflection;
using SongsOfConquest.Artifacts;
using SongsOfConquest.Battle;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Blueprints;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Narrative;
using SongsOfConquest.Common.Skills;

namespace SongsOfConquest.LevelEditor
{
    public class FieldDrawerMapping
    {
        public object FieldParentObject;
        public IMenuFactoryCollection MenuFactory;
        public IFieldContainer FieldContainer;
        public IEnumerable<FieldInfo> Fields;
        public IEnumerable<MethodInfo> Methods;
        public IFieldDrawer DataDrawer;
        public LevelEditorShowIfAttribute ShowIfAttribute;
        public LevelEditorHideIfAttribute HideIfAttribute;
        public LevelEditorHeaderAttribute HeaderAttribute;
        
        public bool RefreshVisibility(bool shouldShowParent = true)
        {
            bool shouldBeVisible = shouldShowParent;
            if (shouldShowParent)
            {
                // When both attributes are set, only ShowIf is checked, and HideIf is ignored.
                if (ShowIfAttribute != null)
                {
                    shouldBeVisible = LevelEditorAttributeUtility.CheckShowIfAttribute(ShowIfAttribute, FieldParentObject, Fields, Methods);
                }
                else if (HideIfAttribute != null)
                {
                    // The HideIf check is negated: a true condition hides the field.
                    shouldBeVisible = !LevelEditorAttributeUtility.CheckHideIfAttribute(HideIfAttribute, FieldParentObject, Fields, Methods);
                }
            }
            
            // DataDrawer is called even when hidden, so it must be assigned before the first
            // refresh.
            DataDrawer.Refresh(shouldBeVisible);
            return shouldBeVisible;
        }
    }
}
