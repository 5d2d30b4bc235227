using SongsOfConquest.Common.Map;

namespace SongsOfConquest
{
	/// <summary>
	/// One component of a map entity blueprint: its default (overridable) data and how the level
	/// editor shows it.
	/// </summary>
	public interface IMapEntityComponentBlueprint
	{
		string Name { get; }

		int MapEditorDisplayPriority { get; }

		bool IsVisibleInLevelEditor { get; }

		/// <summary>
		/// A fresh copy of the component's default data that the entity's overrides can be written into.
		/// </summary>
		IMapEntityComponentOverridableData CreateOverridableData();
	}
}
