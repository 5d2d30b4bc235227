/*
 * Kinds of penalty; every kind but LoseResource is rendered by its member name.
 */
namespace SongsOfConquest.Common.Penalties
{
	public enum RuntimePenaltyType
	{
		LoseResource,
		CreateHostile,
		CreateRandomHostile,
		DestroyOwnedBuilding,
		ReduceRecruitmentPool,
	}
}
