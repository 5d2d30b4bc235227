/*
 * Holds one list of commander references for each of eight teams, indexed 0 through 7 by field
 * name. Each list starts empty. The class is plain and [Serializable] with public fields, so Unity
 * serialization can store each team's list as its own field.
 */
using Fennelia.UI;
using SongsOfConquest.Client.Menu.Loading;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Applications.Configs.Gameplay;
using SongsOfConquest.Applications.Client;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest.LevelEditor
{
	[Serializable]
	public class BannedCommandersToDraw
	{
		public List<CommanderReference> BannedCommandersForTeam0 = new();
		public List<CommanderReference> BannedCommandersForTeam1 = new();
		public List<CommanderReference> BannedCommandersForTeam2 = new();
		public List<CommanderReference> BannedCommandersForTeam3 = new();
		public List<CommanderReference> BannedCommandersForTeam4 = new();
		public List<CommanderReference> BannedCommandersForTeam5 = new();
		public List<CommanderReference> BannedCommandersForTeam6 = new();
		public List<CommanderReference> BannedCommandersForTeam7 = new();
	}
}
