/*
 * Names the focus point kinds; Point is the default value.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum CameraFocusPointType
	{
		Point,
		Area,
	}
}
