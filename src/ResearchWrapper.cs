/*
 * Holds one research type that cannot change after construction; the parameterless constructor
 * gives InvalidResearch, so changing the value means storing a new wrapper.
 */
using SongsOfConquest.Common.Research;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[Preserve]
	public class ResearchWrapper
	{

		public readonly ResearchTypes ResearchType;

		[Preserve]
		public ResearchWrapper()
		{
			this.ResearchType = ResearchTypes.InvalidResearch;
		}

		public ResearchWrapper(ResearchTypes researchType)
		{
			this.ResearchType = researchType;
		}
	}
}
