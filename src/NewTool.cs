/*
 * Creates a new level from the Name, Size and GeneratorType that callers set before calling Apply.
 * A name that already exists or holds invalid path characters is rejected with an error code.
 * Otherwise the facade's serialization generates the level. The toolbox then returns to the
 * previous tool, and an analytics event matching the generator type is sent.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Analytics.Events;
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using LevelEditor.Actions;
using Fennelia.Utilities;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor.Layout;
using SongsOfConquest.Server.Adventure.Map.Provider;
using QFSW.QC;
using Zenject;
using SongsOfConquest.Client.Toolbox;

namespace SongsOfConquest.LevelEditor
{
    public class NewTool : AbstractTool, INewTool
    {
        private ILevelEditorFacade _facade;
        private ILocalLevelSerializer _serializer;
        private IToolbox _toolbox;
        private readonly IMapEditorEventManager _mapEditorEventManager;
        /// <summary>
        /// Filled from Path.GetInvalidPathChars, so the set depends on the platform the editor runs
        /// on.
        /// </summary>
        private char[] _invalidChars;

        public NewTool(
            ILevelEditorFacade facade,
            ILocalLevelSerializer serializer,
            IToolbox toolbox,
            IMapEditorEventManager mapEditorEventManager)
        {
            _facade = facade;
            _serializer = serializer;
            _toolbox = toolbox;
            _mapEditorEventManager = mapEditorEventManager;
            _invalidChars = Path.GetInvalidPathChars();
            // New levels default to an empty map unless a caller picks another generator.
            GeneratorType = LevelEditorMapGeneratorType.Empty;
        }

        public override bool AllowHotkeys => false;

        public string Name { get; set; }

        public MapSize Size { get; set; }

        public LevelEditorMapGeneratorType GeneratorType { get; set; }

        public void Cancel()
        {
            _toolbox.ChangeToPreviousTool();
        }

        public Async<FileErrorCodes> Apply(ILevelEditorMapGeneratorSettings settings)
        {
            return Async.FromUniTask(ApplyTask(settings));
        }

        private async UniTask<FileErrorCodes> ApplyTask(ILevelEditorMapGeneratorSettings settings, CancellationToken cancellationToken = default)
        {
            // The existence check runs before validation, so a name that is both taken and invalid
            // is reported as NameTaken.
            var exists = await _serializer.Exists(_facade.Serialization.GetLevelType(), Name, cancellationToken);
            if (exists)
            {
                return FileErrorCodes.NameTaken;
            }

            if (!ValidateName(Name))
            {
                return FileErrorCodes.NameInvalid;
            }

            // Apply passes no token, so this wait is never cancelled when started from Apply.
            await _facade.Serialization.NewGeneratedLevel(Name, Size, GeneratorType, settings)
                .ToUniTask(PlayerLoopTiming.Update, cancellationToken);

            // Only a successful creation leaves this tool; both error returns above keep it active
            // so the caller can correct the name.
            Cancel();
            // Generator types other than these two create the level but send no analytics event.
            switch (GeneratorType)
            {
                case LevelEditorMapGeneratorType.Empty:
                    _mapEditorEventManager.NewEmptyMapCreated(Size);
                    break;

                case LevelEditorMapGeneratorType.RandomMap:
                    _mapEditorEventManager.NewRandomMapCreated(settings.AnalyticsData);
                    break;
            }

            return FileErrorCodes.Success;
        }

        private bool ValidateName(string name)
        {
            // An empty name passes, since All is true for an empty sequence; on Windows "my|map"
            // fails because '|' is an invalid path character.
            return name.All(t => !_invalidChars.Contains(t));
        }
    }
}
