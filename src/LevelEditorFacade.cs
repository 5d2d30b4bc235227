/*
 * Groups the level editor's rendering, command, map entity and serialization facades behind one
 * object, and registers the editor's services with a Zenject container. The installer binds one
 * shared state instance, the map manager, the command executor, the map provider and every facade
 * as singletons. Each consumer that resolves one of their interfaces therefore receives the same
 * object. The payload classes carry either an added or refreshed entity, or only the id of a
 * removed one.
 */
using SongsOfConquest.Utils;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorFacade : ILevelEditorFacade
    {
        private ILevelEditorContext _levelEditorContext;
        
        /// <summary>
        /// Read from the context on every access, so it reflects context switches made after
        /// construction.
        /// </summary>
        public ContextIdentifier CurrentContext => _levelEditorContext.CurrentContext;
        public IRenderLevelEditorFacade Render { get; private set; }
        public ICommandsLevelEditorFacade Commands { get; private set; }
        public IMapEntityLevelEditorFacade MapEntities { get; private set; }
        public ISerializationLevelEditorFacade Serialization { get; private set; }

        public LevelEditorFacade(
            ILevelEditorContext levelEditorContext,
            IRenderLevelEditorFacade renderFacade,
            ICommandsLevelEditorFacade commandsFacade,
            IMapEntityLevelEditorFacade mapEntityFacade,
            ISerializationLevelEditorFacade serializationFacade)
        {
            _levelEditorContext = levelEditorContext;
            Render = renderFacade;
            Commands = commandsFacade;
            MapEntities = mapEntityFacade;
            Serialization = serializationFacade;
        }
    }

    public static class LevelEditorFacadeInstaller
    {
        public static void Install(DiContainer container)
        {
            // Created here and bound as an instance, so the container hands out this exact object
            // instead of constructing one.
            LevelEditorState state = new();
            container.BindInstance(state).AsSingle();
            container.BindInterfacesTo<SongsOfConquest.Common.Map.MapManager>().AsSingle();
            // Bound to its interfaces and its own type, so the commands facade and any direct
            // consumer share one executor and one undo history.
            container.BindInterfacesAndSelfTo<EditorCommandExecutor>().AsSingle();

            container.BindInterfacesAndSelfTo<LevelEditorMapProvider>().AsSingle();

            container.BindInterfacesAndSelfTo<LevelEditorFacade>().AsSingle();
            container.BindInterfacesAndSelfTo<CommandsLevelEditorFacade>().AsSingle();
            container.BindInterfacesAndSelfTo<MapEntityLevelEditorFacade>().AsSingle();
            container.BindInterfacesAndSelfTo<RenderLevelEditorFacade>().AsSingle();
            container.BindInterfacesAndSelfTo<SerializationLevelEditorFacade>().AsSingle();
        }
    }
    
    public class EntityAddedPayload
    {
        public ILevelEditorMapEntity Entity;
    }

    public class EntityRemovedPayload
    {
        public int EntityId;
    }

    public class EntityRefreshedPayload
    {
        public ILevelEditorMapEntity Entity;
    }
}
