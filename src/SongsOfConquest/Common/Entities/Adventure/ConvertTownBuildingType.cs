namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ConvertTownBuildingType
	{
		Town,
		Dwelling1,
		Dwelling2,
		Dwelling3,
		Marketplace,
		ResearchLarge,
	}
}
