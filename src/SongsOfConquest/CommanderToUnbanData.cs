using System;
using SongsOfConquest.Common;

namespace SongsOfConquest
{
	/// <summary>
	/// A commander a trigger unbans.
	/// </summary>
	[Serializable]
	public class CommanderToUnbanData
	{
		public CommanderReference Commander = CommanderReference.Random;
	}
}
