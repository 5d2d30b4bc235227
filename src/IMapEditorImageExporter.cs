/*
 * Exports the minimap under a name, at scale 1 and without icons unless told otherwise.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface IMapEditorImageExporter
    {
        void ExportMinimap(string name, float scale = 1f, bool withIcons = false);
    }
}
