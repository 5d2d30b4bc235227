/*
 * Read-only view of a faction: its index, name key and content profile.
 */
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// A faction.
	/// </summary>
	public interface IFactionDefinition
	{
		int FactionIndex { get; }
		string NameKey { get; }
		ContentProfileType ContentProfile { get; }
	}
}
