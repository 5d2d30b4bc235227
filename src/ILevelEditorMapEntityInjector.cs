/*
 * Runs injection for an editor map entity together with its game object.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorMapEntityInjector
    {
        void Inject(ILevelEditorMapEntity entity, GameObject gameObject);
    }
}
