/*
 * Holds the level editor's selected map entity and raises OnSelectedEntityChanged when a different
 * entity, or null, is selected.
 */
#region

using System;

#endregion

namespace SongsOfConquest.LevelEditor
{
    public class SelectMapEntityTool : AbstractTool, ISelectMapEntityTool
    {
        private ILevelEditorMapEntity _selectedMapEntity;
        public ILevelEditorMapEntity SelectedEntity => _selectedMapEntity;

        public Action OnSelectedEntityChanged { get; set; }
        /// <summary>
        /// Hotkeys are allowed only while nothing is selected.
        /// </summary>
        public override bool AllowHotkeys => _selectedMapEntity == null;

        #region Public Methods
        public void SelectMapEntity(ILevelEditorMapEntity entity)
        {
            // Reference comparison, so selecting the same entity again, or null while none is
            // selected, raises no event.
            if (_selectedMapEntity == entity)
                return;

            _selectedMapEntity = entity;
            OnSelectedEntityChanged.SafeInvoke();
        }
        #endregion
    }
}
