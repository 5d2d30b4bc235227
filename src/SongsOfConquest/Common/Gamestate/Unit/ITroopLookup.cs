namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// Unit definitions by troop reference.
	/// </summary>
	public interface ITroopLookup
	{
		IUnitDefinition GetDefinition(TroopReference reference);
	}
}
