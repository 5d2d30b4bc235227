/*
 * Kinds of town building; Dwelling1, Marketplace and ResearchLarge are marked with a small
 * build-site size, the others carry no size attribute.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ConvertTownBuildingType
	{
		Town,
		[BuildSiteSize(BuildSiteSize.Small)]
		Dwelling1,
		Dwelling2,
		Dwelling3,
		[BuildSiteSize(BuildSiteSize.Small)]
		Marketplace,
		[BuildSiteSize(BuildSiteSize.Small)]
		ResearchLarge,
	}
}
