/*
 * Names every artifact; None comes first and is the default value.
 */
namespace SongsOfConquest.Common.Artifacts
{
	public enum ArtifactTypes
	{
		None,
		SwordOfValor,
		ShieldOfDawn,
		CrownOfEmbers,
		BootsOfHaste,
		TomeOfSecrets,
		AmuletOfTides,
	}
}
