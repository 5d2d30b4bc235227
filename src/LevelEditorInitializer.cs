/*
 * Starts an editor session by reopening the last map used in the current context, or by creating a
 * new large unnamed level. The last map's name, level type and internal flag are JSON-serialized
 * into Unity's PlayerPrefs under a key suffixed with the context, and rewritten on every load and
 * save. Initialize subscribes before loading the starting level, so a starting load that raises
 * OnMapLoaded also updates the record.
 */
namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.Client.Settings;
    using SongsOfConquest.Common.Map;
    using SongsOfConquest.Server.Adventure.Map.Provider;
    using Analytics.Events;
    using Fennelia.Utilities;
    using System;
    using UnityEngine;
    using Zenject;

    public class LevelEditorInitializer : IInitializable, IDisposable
    {
        private ILevelEditorFacade _facade;
        private IJsonSerializer _jsonSerializer;
        private IClientSettings _clientSettings;
        private readonly IMapEditorEventManager _mapEditorEventManager;

        public LevelEditorInitializer(ILevelEditorFacade facade, IJsonSerializer jsonSerializer, IClientSettings clientSettings, IMapEditorEventManager mapEditorEventManager)
        {
            _facade = facade;
            _jsonSerializer = jsonSerializer;
            _clientSettings = clientSettings;
            _mapEditorEventManager = mapEditorEventManager;
        }

        /// <summary>
        /// Record stored as JSON in prefs; PrefsKey is the key prefix, to which the context is
        /// appended.
        /// </summary>
        [Serializable]
        public struct LoadedEditorMapInfo
        {
            public static string PrefsKey = "LevelEditor_PreviouslyLoadedMap";
            public string MapName;
            public LevelType LevelType;
            public bool IsInternal;
        }

        public void Initialize()
        {
            _facade.Serialization.OnMapLoaded += StoreLoadedLevelInfo;
            _facade.Serialization.OnMapSaved += StoreLoadedLevelInfo;
            _mapEditorEventManager.MapEditorStarted();
            LoadStartingLevel();
        }

        public void Dispose()
        {
            _facade.Serialization.OnMapLoaded -= StoreLoadedLevelInfo;
            _facade.Serialization.OnMapSaved -= StoreLoadedLevelInfo;
        }

        private void LoadStartingLevel()
        {
            // Appending the context's string form after an underscore gives each context its own
            // record.
            var previousInfo = PlayerPrefs.GetString(LoadedEditorMapInfo.PrefsKey + $"_{_facade.CurrentContext}",
                string.Empty);
            // Reopening needs both the auto-load setting and a stored record; otherwise a new
            // level is created.
            if (_clientSettings.LevelEditorAutoLoadPrevious && !string.IsNullOrEmpty(previousInfo))
            {
                var loadedMapInfo = _jsonSerializer.FromJson<LoadedEditorMapInfo>(previousInfo);
                _facade.Serialization.LoadLevel(loadedMapInfo.MapName, loadedMapInfo.LevelType, loadedMapInfo.IsInternal).Wait(success =>
                {
                    // A failed load falls back to the same new empty Large level as the else
                    // branch.
                    if (!success)
                    {
                        _facade.Serialization.NewEmptyLevel(_facade.Serialization.GetUnnamedLevelName(), MapSize.Large);
                    }
                });
            }
            else
            {
                _facade.Serialization.NewEmptyLevel(_facade.Serialization.GetUnnamedLevelName(), MapSize.Large);
            }
        }

        private void StoreLoadedLevelInfo(MapSerializationPayload payload)
        {
            // Overwrites the current context's record with the name, type and internal flag from
            // the event payload.
            PlayerPrefs.SetString(LoadedEditorMapInfo.PrefsKey + $"_{_facade.CurrentContext}", _jsonSerializer.ToJson(new LoadedEditorMapInfo()
            {
                MapName = payload.Name,
                LevelType = payload.LevelType,
                IsInternal = payload.IsInternal,
            }));
            // Flushes prefs at once so the record survives a crash or forced quit.
            PlayerPrefs.Save();
        }
    }
}
