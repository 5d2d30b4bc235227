/*
 * Wraps one penalty and renders it as plain text: a lost resource as a minus sign, the amount and
 * the resource type, and any other penalty by its kind's name.
 */
using System;

namespace SongsOfConquest.Common.Penalties
{
	/// <summary>
	/// A penalty made concrete, with its text.
	/// </summary>
	[Serializable]
	public class RuntimePenaltyDataContainer
	{
		public RuntimePenaltyData Data;

		public RuntimePenaltyDataContainer(RuntimePenaltyData data)
		{
			Data = data;
		}

		public string GetLocalized(params object[] services)
		{
			return Data.PenaltyType == RuntimePenaltyType.LoseResource ? $"-{Data.Resource.Amount} {Data.Resource.Type}" : Data.PenaltyType.ToString();
		}
	}
}
