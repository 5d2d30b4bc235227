/*
 * Holds the menu factory collection and field factory for a property panel. It exposes the field
 * factory for building fields, and Clear empties the menu factory collection.
 */
using SongsOfConquest.Client.Menu.ListMenu;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    public class PropertyPanelDrawer : IPropertyPanelDrawer
    {
        private IMenuFactoryCollection _factory;
        private ILevelEditorFieldFactory _fieldFactory;

        public PropertyPanelDrawer(IMenuFactoryCollection factory, ILevelEditorFieldFactory fieldFactory)
        {
            _factory = factory;
            _fieldFactory = fieldFactory;
        }

        public ILevelEditorFieldFactory FieldFactory => _fieldFactory;

        public void Clear()
        {
            _factory.Clear();
        }
    }
}
