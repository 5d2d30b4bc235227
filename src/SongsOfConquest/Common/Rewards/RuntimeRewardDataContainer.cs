/*
 * Wraps one reward and renders it as its kind and amount; an Experience reward with Amount 100
 * reads "Experience: 100", and resource rewards use the Resource's amount and type.
 */
using System;

namespace SongsOfConquest.Common.Rewards
{
	/// <summary>
	/// A reward made concrete, with its text.
	/// </summary>
	[Serializable]
	public class RuntimeRewardDataContainer
	{
		public RuntimeRewardData Data;

		public RuntimeRewardDataContainer(RuntimeRewardData data)
		{
			Data = data;
		}

		public string GetLocalized(params object[] services)
		{
			string amount = Data.RewardType == RuntimeRewardType.Resource ? $"{Data.Resource.Amount} {Data.Resource.Type}" : Data.Amount.ToString();
			return $"{Data.RewardType}: {amount}";
		}
	}
}
