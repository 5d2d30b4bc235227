/*
 * Registers the long-lived services shared by every scene with the Zenject container. Each call
 * binds every interface a class implements to one instance of that class, so all consumers of any
 * of those interfaces get the same object. Only interfaces are bound, so code asks for the
 * interface and never for the concrete class.
 */
using Bitwave.Platform;
using SongsOfConquest.Adventure.Map;
using Fennelia.Cartography;
using Fennelia.GameConfig;
using Fennelia.Utilities;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Menu.Loading;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Client.View.Menu.Cursor;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Research;
using SongsOfConquest.Common.Skills;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.CompositionRoot;
using SongsOfConquest.Server.Adventure.Map.Provider;
using SongsOfConquest.Utilities;
using Zenject;

namespace SongsOfConquest.Client
{
    /// <summary>
    /// Binds the game's global services into the project context, which every scene context uses
    /// as its parent.
    /// </summary>
    public class ProjectInstaller : Installer<ProjectInstaller>
    {
        /// <summary>
        /// Zenject calls this once when the project context is built. AsSingle creates nothing
        /// here: each object is built the first time something resolves it, and its constructor
        /// dependencies come from these same bindings, so the order of the calls below does not
        /// matter.
        /// </summary>
        public override void InstallBindings()
        {
            // Platform and utilities
            Container.BindInterfacesTo<JsonNetSerializer>().AsSingle();
            Container.BindInterfacesTo<UnityPlayerPrefs>().AsSingle();
            Container.BindInterfacesTo<UnityTime>().AsSingle();
            Container.BindInterfacesTo<UnityLog>().AsSingle();
            Container.BindInterfacesTo<JsonGameConfig>().AsSingle();
            Container.BindInterfacesTo<FileSystemManager>().AsSingle();
            Container.BindInterfacesTo<ActivityManager>().AsSingle();

            // Client services
            Container.BindInterfacesTo<ClientSettings>().AsSingle();
            Container.BindInterfacesTo<LocalizationHandler>().AsSingle();
            Container.BindInterfacesTo<InputManager>().AsSingle();
            // SceneLoader and MenuSystem live in the project context, so one instance of each
            // outlives every scene load.
            Container.BindInterfacesTo<SceneLoader>().AsSingle();
            Container.BindInterfacesTo<MenuSystem>().AsSingle();
            Container.BindInterfacesTo<ClipboardUtility>().AsSingle();
            Container.BindInterfacesTo<CursorManager>().AsSingle();
            Container.BindInterfacesTo<CameraLookup>().AsSingle();
            Container.BindInterfacesTo<ObjectRaycaster>().AsSingle();
            Container.BindInterfacesTo<FrameRateManager>().AsSingle();
            Container.BindInterfacesTo<CameraSignals>().AsSingle();
            Container.BindInterfacesTo<PrefabPreviewer>().AsSingle();

            // Map and level files
            Container.BindInterfacesTo<MapCompatibilityManager>().AsSingle();
            Container.BindInterfacesTo<ObjectSerializer>().AsSingle();
            Container.BindInterfacesTo<LocalLevelSerializer>().AsSingle();
            Container.BindInterfacesTo<InternalLevelSerializer>().AsSingle();

            // Content lookups
            Container.BindInterfacesTo<FactionLookup>().AsSingle();
            Container.BindInterfacesTo<WielderLookup>().AsSingle();
            Container.BindInterfacesTo<TroopLookup>().AsSingle();
            Container.BindInterfacesTo<ArtifactLookup>().AsSingle();
            Container.BindInterfacesTo<SkillLookup>().AsSingle();
            Container.BindInterfacesTo<ResearchLookup>().AsSingle();
            Container.BindInterfacesTo<BacteriaLookup>().AsSingle();
            // ArmyFactory is grouped with the lookups but is bound the same way, so one factory
            // instance serves every scene.
            Container.BindInterfacesTo<ArmyFactory>().AsSingle();
            Container.BindInterfacesTo<BattleSurroundingLookup>().AsSingle();
            Container.BindInterfacesTo<TeamColorManifest>().AsSingle();
            Container.BindInterfacesTo<ConvertTownTable>().AsSingle();
            Container.BindInterfacesTo<MapEntityManifestRetriever>().AsSingle();
            Container.BindInterfacesTo<RandomMapGeneratorLayoutManifest>().AsSingle();

            // Analytics (stand-in: sends nothing)
            Container.BindInterfacesTo<MapEditorEventManager>().AsSingle();
        }
    }
}
