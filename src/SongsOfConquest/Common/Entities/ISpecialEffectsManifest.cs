using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The special effects of a context.
	/// </summary>
	public interface ISpecialEffectsManifest
	{
	}
}
