/*
 * Team colors with explicit numbers, so reordering the members keeps each color's value.
 */
namespace SongsOfConquest.Common
{
	public enum TeamColor
	{
		None = 0,
		Red = 1,
		Blue = 2,
		Green = 3,
		Yellow = 4,
		Purple = 5,
		Orange = 6,
		Teal = 7,
		Pink = 8,
		Gray = 9,
		Neutral = 10,
		NotSelected = 11,
	}
}
