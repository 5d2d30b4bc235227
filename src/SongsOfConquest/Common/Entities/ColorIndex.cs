using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	public enum ColorIndex
	{
		Red,
		Blue,
		Green,
		Yellow,
		Purple,
		Orange,
		Teal,
		Gray,
	}
}
