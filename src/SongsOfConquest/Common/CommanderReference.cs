/*
 * Refers to a commander by name, with value equality on the exact name string.
 */
using System;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// A commander by unique name; the empty name and "Random" both stand for a random commander.
	/// </summary>
	[Serializable]
	public struct CommanderReference : IEquatable<CommanderReference>
	{
		public const string RandomName = "Random";

		public string Name;

		public CommanderReference(string name)
		{
			Name = name;
		}

		public static CommanderReference Random => new CommanderReference(RandomName);

		public bool IsRandom => string.IsNullOrEmpty(Name) || Name == RandomName;

		/// <summary>
		/// Names are compared exactly, so "" and "Random" are not equal even though both count as
		/// random. A default instance has a null Name, counts as random and hashes to 0.
		/// </summary>
		public bool Equals(CommanderReference other) => Name == other.Name;

		public override bool Equals(object obj) => obj is CommanderReference other && Equals(other);

		public override int GetHashCode() => Name?.GetHashCode() ?? 0;

		public static bool operator ==(CommanderReference a, CommanderReference b) => a.Equals(b);

		public static bool operator !=(CommanderReference a, CommanderReference b) => !a.Equals(b);

		public override string ToString() => Name;
	}
}
