/*
 * Root access point of the level editor. It exposes the current context plus the render, command,
 * map-entity and serialization sub-facades. Gizmos reach the entity manifest through MapEntities.
 */
using SongsOfConquest.Common.Entities;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorFacade
    {
        ContextIdentifier CurrentContext { get; }
        IRenderLevelEditorFacade Render { get; }
        ICommandsLevelEditorFacade Commands { get; }
        IMapEntityLevelEditorFacade MapEntities { get; }
        ISerializationLevelEditorFacade Serialization { get; }
    }
}
