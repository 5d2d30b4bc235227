namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Switches a map entity's art between its variants.
	/// </summary>
	public interface IVariantController
	{
	}
}
