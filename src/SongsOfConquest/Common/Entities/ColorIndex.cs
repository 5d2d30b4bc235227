/*
 * Eight team colours whose declaration order fixes each index, Red being 0.
 */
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
