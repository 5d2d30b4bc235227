namespace SongsOfConquest
{
	/// <summary>
	/// Who speaks a dialogue line. The value is the persona's id in Data/Personas.json.
	/// </summary>
	public enum PersonaTypes : ushort
	{
		Narrator = 0,
		Aerona = 1,
		Kelsey = 2,
		Ivar = 3,
		Trapp = 4,
		PlayerEndTurnInitiated = 5,
		TurnEndingAutomaticallyRiotRisk = 6,
		ReturnToMenu = 7,
		ResourcesStabilized = 8,
	}
}
