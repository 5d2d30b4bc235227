/*
 * Builds field containers and their drawers for the property UI. A container can be made from a
 * raw value and type with a name, localization key and extra attributes. It can also be made from
 * a field drawer alone, or from a field drawer bound to a component of an entity. CreateDrawer
 * pairs a container with the object that owns the field. The two CanDraw overloads report whether
 * a drawer or type is supported.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using System;
using System.Collections.Generic;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorFieldFactory
    {
        DiContainer SubContainer { get; }
        IUITransform MainContentParent { get; }
        IMenuFactoryCollection MenuFactory { get; }

        bool CanDraw(LevelEditorFieldDrawer fieldDrawer);

        bool CanDraw(Type type);

        IFieldContainer CreateContainer(IUITransform parent, object startValue, Type valueType,
            string fieldName, string localizationKey, IEnumerable<object> extraAttributes);

        IFieldContainer CreateContainer(LevelEditorFieldDrawer fieldDrawer);

        IFieldContainer CreateContainer(string componentIdentifier, ILevelEditorMapEntity entity,
            LevelEditorFieldDrawer fieldDrawer);

        FieldDrawerMapping CreateDrawer(object fieldParentObject, IFieldContainer fieldContainer);
    }
}
