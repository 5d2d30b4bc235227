namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The special effects of a context.
	/// </summary>
	public interface ISpecialEffectsManifest
	{
	}
}
