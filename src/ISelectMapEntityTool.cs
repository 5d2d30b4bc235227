/*
 * A tool and state that holds the selected map entity, selects a given one and exposes a change
 * callback.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using Fennelia.Utilities;

    public interface ISelectMapEntityTool : ITool, IState
    {
        ILevelEditorMapEntity SelectedEntity { get; }

        Action OnSelectedEntityChanged { get; set; }

        void SelectMapEntity(ILevelEditorMapEntity entity);
    }
}
