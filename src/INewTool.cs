/*
 * Describes a new-map tool that holds a name, size and generator type. Apply generates the map
 * from the given settings and returns a FileErrorCode such as NameTaken.
 */
using Fennelia.Utilities;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.LevelEditor
{
    public interface INewTool : ITool, IState
    {
        string Name { get; set; }
        MapSize Size { get; set; }
        LevelEditorMapGeneratorType GeneratorType { get; set; }
        void Cancel();
        Async<FileErrorCodes> Apply(ILevelEditorMapGeneratorSettings settings);
    }
}
