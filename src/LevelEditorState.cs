/*
 * Keeps the editor's map entity list and an id counter. GenerateUniqueId returns the counter and
 * then increments it, so ids start at 0, and Clear resets both.
 */
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorState
    {
        public int HighestUniqueId = 0;
        
        public List<ILevelEditorMapEntity> MapEntities = new List<ILevelEditorMapEntity>();

        public int GenerateUniqueId()
        {
            int id = HighestUniqueId;
            HighestUniqueId++;
            return id;
        }

        public void Clear()
        {
            HighestUniqueId = 0;
            MapEntities.Clear();
        }
    }
}
