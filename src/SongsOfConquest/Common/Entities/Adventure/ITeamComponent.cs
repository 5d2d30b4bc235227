using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The team a running map entity belongs to.
	/// </summary>
	public interface ITeamComponent
	{
		int TeamId { get; }
	}
}
