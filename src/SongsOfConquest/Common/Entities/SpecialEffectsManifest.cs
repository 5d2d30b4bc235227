using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The special effects of a context; effects are not rendered here, so it holds none.
	/// </summary>
	[Serializable]
	public class SpecialEffectsManifest : UnityEngine.ScriptableObject, ISpecialEffectsManifest
	{
	}
}
