using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Map entities that belong to another map entity.
	/// </summary>
	public static class MapEntityFormatUtility
	{
		/// <summary>
		/// The formats of the entity's child entities. Entities in this data set have none.
		/// </summary>
		public static IEnumerable<MapEntityFormat> GetChildEntities(MapEntityFormat format, IMapEntityManifest manifest, IConvertTownTable convertTownTable)
		{
			return Enumerable.Empty<MapEntityFormat>();
		}
	}
}
