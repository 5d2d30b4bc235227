/*
 * Declares how the editor creates, loads and saves levels, with settable callbacks that receive a
 * MapSerializationPayload on load and save. A level can start empty, come from a chosen generator
 * and its settings, or be loaded from an in-memory MapFormat or by name. Loading by name and
 * saving are asynchronous and report success or a file error code.
 */
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Adventure.Map.Provider;
using Fennelia.Utilities;
using System.Collections.Generic;
using System;

namespace SongsOfConquest.LevelEditor
{
	public interface ISerializationLevelEditorFacade
	{
		Action<MapSerializationPayload> OnMapLoaded { get; set; }
		Action<MapSerializationPayload> OnMapSaved { get; set; }
		Action OnMapSettingsChanged { get; set; }

		void NewEmptyLevel(string name, MapSize size);
		Async NewGeneratedLevel(string name, MapSize size, LevelEditorMapGeneratorType generatorType, ILevelEditorMapGeneratorSettings settings);
		void LoadLevel(MapFormat map, LevelType levelType, bool isInternal = false);
		Async<bool> LoadLevel(string mapName, LevelType levelType, bool isInternal = false);
		Async<FileErrorCodes> SaveLevel(string levelName, bool autosave = false);
		bool IsCurrentLevelInternal { get; }
		LevelType CurrentLevelType { get; }
		string GetUnnamedLevelName();
		MapFormat GetMap();
		LevelType GetLevelType();
		LevelEditorMapGeneratorType[] AllMapGeneratorTypes { get; }
		List<int> GetAllTeamColors();
	}
}
