using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The view of a running map entity.
	/// </summary>
	public interface IViewComponent
	{
	}
}
