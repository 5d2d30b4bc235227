using System;
using SongsOfConquest.Server.Adventure.Map.Provider;

namespace SongsOfConquest.Common.Adventure
{
	/// <summary>
	/// What an adventure game starts with: its mode, the application version that starts it and
	/// where its map comes from.
	/// </summary>
	[Serializable]
	public class LevelStartInfo
	{
		public AdventureGameMode Mode;
		public string AppVersion;
		public MapProviderData MapProviderData;
	}
}
