/*
 * Builds the level editor's list of loadable maps and loads a chosen one. The list merges maps
 * loaded from files by the local serializer with built-in maps from the internal serializer for
 * every content profile, sorts them, and caches the array. Initialize must run before the cache is
 * ever cleared by a save, because it subscribes to the save event; Dispose unsubscribes and drops
 * the cache. Load reads the map again from whichever source the entry came from and hands it to
 * the facade.
 */
using Bitwave.Platform;
using Cysharp.Threading.Tasks;
using Fennelia.Utilities;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Adventure.Map.Provider;
using SongsOfConquest.LevelEditor;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine.Pool;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class LoadTool : AbstractTool, ILoadTool, IInitializable
	{
		private ILevelEditorFacade _facade;
		private ILocalLevelSerializer _serializer;
		private IInternalLevelSerializer _internalSerializer;
		private IClientSettings _clientSettings;
		private readonly IToolbox _toolbox;
		/// <summary>
		/// Filled in the constructor with every value of the enum, so the built-in listing walks
		/// all profiles.
		/// </summary>
		private readonly ContentProfileType[] _contentProfileTypes;
		private readonly IFileSystemManager _fileSystemManager;
		/// <summary>
		/// Null until the first listing, and again after a save or Dispose; otherwise every call
		/// returns this same array instance.
		/// </summary>
		private MapData[] _cachedMapData;

		/// <summary>
		/// The file constructor leaves InternalMapName null; the internal one leaves Path at its
		/// default and sets IsInternal.
		/// </summary>
		public struct MapData
		{
			public readonly LevelType LevelType;
			public readonly FileSystemPath Path;
			public readonly string InternalMapName;
			public readonly MapFormat Map;
			public readonly bool IsInternal;
			public readonly ContentProfileType ContentProfile;
			public DateTime LastWriteTime;

			public MapData(LevelType levelType, FileSystemPath path, MapFormat map, ContentProfileType contentProfileType, DateTime lastWriteTime) : this(levelType, path, null, map, false, contentProfileType, lastWriteTime)
			{
			}

			public MapData(LevelType levelType, string internalMapName, MapFormat map, ContentProfileType contentProfileType, DateTime lastWriteTime) : this(levelType, default, internalMapName, map, true, contentProfileType, lastWriteTime)
			{
			}

			private MapData(LevelType levelType, FileSystemPath path, string internalMapName, MapFormat map, bool isInternal, ContentProfileType contentProfileType, DateTime lastWriteTime)
			{
				LevelType = levelType;
				Path = path;
				InternalMapName = internalMapName;
				Map = map;
				IsInternal = isInternal;
				ContentProfile = contentProfileType;
				LastWriteTime = lastWriteTime;
			}
		}

		public LoadTool(ILevelEditorFacade facade, ILocalLevelSerializer serializer, IInternalLevelSerializer internalSerializer, IClientSettings clientSettings, IToolbox toolbox, IFileSystemManager fileSystemManager)
		{
			_facade = facade;
			_serializer = serializer;
			_internalSerializer = internalSerializer;
			_clientSettings = clientSettings;
			_toolbox = toolbox;
			_fileSystemManager = fileSystemManager;

			_contentProfileTypes = (ContentProfileType[])Enum.GetValues(typeof(ContentProfileType));
		}

		/// <summary>
		/// Hotkeys are turned off while this tool is active.
		/// </summary>
		public override bool AllowHotkeys => false;

		public void Initialize()
		{
			_facade.Serialization.OnMapSaved += HandleMapSaved;
		}

		public void Dispose()
		{
			_facade.Serialization.OnMapSaved -= HandleMapSaved;
			_cachedMapData = null;
		}

		public Async<MapData[]> GetListOfLevels()
		{
			return Async.FromUniTask(GetListOfLevelsTask());
		}
		
		private async UniTask<MapData[]> GetListOfLevelsTask(CancellationToken cancellationToken = default)
		{
			// A cached result skips all reads, so changes on disk show up only after a save clears
			// the cache.
			if (_cachedMapData != null)
				return _cachedMapData;

			using PooledObject<List<FileSystemPath>> filesPooled = ListPool<FileSystemPath>.Get(out List<FileSystemPath> files);
			await _serializer.List(_facade.Serialization.GetLevelType(), files, cancellationToken);

			using PooledObject<List<MapData>> mapDataPooled = ListPool<MapData>.Get(out List<MapData> mapData);
			using PooledObject<List<MapFormat.AdventureMapMetadata>> fileListPooled = ListPool<MapFormat.AdventureMapMetadata>.Get(out List<MapFormat.AdventureMapMetadata> metadata);

			foreach (FileSystemPath file in files)
			{
				MapFormat map = await _serializer.Load(file, cancellationToken);
				// Files the serializer cannot load are left out of the list rather than failing
				// the whole listing.
				if (map == null)
					continue;

				FileInfo fileInfo = await _fileSystemManager.GetFileInfo(file, cancellationToken);
				// Every entry from the local serializer is a file entry with
				// ContentProfileType.Releasable, so IsInternal is always false here.
				mapData.Add(new MapData(_facade.Serialization.GetLevelType(), file, map, ContentProfileType.Releasable, fileInfo.LastWriteTime));
			}

			// Built-in maps are listed under their content profile, with no known write time.
			foreach (ContentProfileType contentProfile in _contentProfileTypes)
			{
				foreach (string internalMapName in _internalSerializer.List(_facade.Serialization.GetLevelType(), contentProfile))
				{
					MapFormat map = _internalSerializer.Load(_facade.Serialization.GetLevelType(), internalMapName);
					if (map == null)
						continue;

					mapData.Add(new MapData(_facade.Serialization.GetLevelType(), internalMapName, map, contentProfile, DateTime.MinValue));
				}
			}

			// Newest write time comes first. On equal times, built-in entries come before file
			// entries, then names compare case-insensitively. Built-in entries all carry
			// DateTime.MinValue, so they sort after any file with a later time.
			mapData.Sort((MapData a, MapData b) =>
			{
				int compareTime = b.LastWriteTime.CompareTo(a.LastWriteTime);

				if (compareTime == 0)
				{
					// With a built-in b and a file a, true.CompareTo(false) is 1, so a sorts after
					// b.
					int compareInternal = b.IsInternal.CompareTo(a.IsInternal);

					if (compareInternal != 0)
						return compareInternal;
					else
						return string.Compare(a.Map.Metadata.Name, b.Map.Metadata.Name, StringComparison.OrdinalIgnoreCase);
				}
				else
				{
					return compareTime;
				}
			});

			// The pooled lists go back to the pool when this method returns, so the entries are
			// copied into a new array first.
			_cachedMapData = mapData.ToArray();
			return _cachedMapData;
		}

		public Async<bool> Load(MapData mapData)
		{
			Async<bool> async = new Async<bool>();

			if (!mapData.IsInternal)
			{
				// The file is read again instead of reusing the Map held in the entry.
				Async.FromUniTask(_serializer.Load(mapData.Path)).Wait(map => {
					PrepAndLoadLevel(async, map, mapData);
				});
			}
			else
			{
				PrepAndLoadLevel(async, _internalSerializer.Load(mapData.LevelType, mapData.InternalMapName, true), mapData);
			}

			return async;
		}

		/// <summary>
		/// Leaves this tool by switching back to whichever tool was active before.
		/// </summary>
		public void Cancel()
		{
			_toolbox.ChangeToPreviousTool();
		}

		private void PrepAndLoadLevel(Async<bool> completeAsync, MapFormat map, MapData mapData)
		{
			// The success flag is set before LoadLevel is called; a null map completes with false
			// and loads nothing.
			completeAsync.Complete(map != null);
			if (map == null)
				return;

			_facade.Serialization.LoadLevel(map, mapData.LevelType, mapData.IsInternal);
		}

		private void HandleMapSaved(MapSerializationPayload payload)
		{
			// Any save clears the cache, so the next listing reads everything again.
			_cachedMapData = null;
		}
	}
}
