using System;

namespace SongsOfConquest.Common.Map
{
	/// <summary>
	/// Base of every map entity component blueprint. Loaded from the blueprint data: the name, the
	/// display settings, and optionally default overridable data and static data that are copied
	/// for each use.
	/// </summary>
	[Serializable]
	public abstract class AbstractMapEntityComponentBlueprint : IMapEntityComponentBlueprint
	{
		public int DisplayPriority;
		public bool HiddenInLevelEditor;

		public virtual string Name => GetType().Name;

		public int MapEditorDisplayPriority => DisplayPriority;

		public bool IsVisibleInLevelEditor => !HiddenInLevelEditor;

		/// <summary>
		/// Components without per-entity data give an empty object, so every component can be
		/// shown and looked up the same way.
		/// </summary>
		public virtual IMapEntityComponentOverridableData CreateOverridableData() => new NoOverridableData();

		public virtual object CreateStaticData() => null;

		/// <summary>
		/// Like a Unity component, a blueprint tests as true when it exists.
		/// </summary>
		public static implicit operator bool(AbstractMapEntityComponentBlueprint component) => component != null;

		/// <summary>
		/// The overridable data of a component that has none.
		/// </summary>
		[Serializable]
		public class NoOverridableData : IMapEntityComponentOverridableData
		{
		}
	}

	/// <summary>
	/// A component blueprint with default overridable data of type <typeparamref name="TData"/>.
	/// </summary>
	[Serializable]
	public abstract class AbstractMapEntityComponentBlueprint<TData> : AbstractMapEntityComponentBlueprint
		where TData : class, IMapEntityComponentOverridableData, new()
	{
		public TData Data = new TData();

		public override IMapEntityComponentOverridableData CreateOverridableData() => ContentJson.Clone(Data) ?? new TData();
	}

	/// <summary>
	/// A component blueprint with static data only.
	/// </summary>
	[Serializable]
	public abstract class AbstractStaticDataComponentBlueprint<TStatic> : AbstractMapEntityComponentBlueprint
		where TStatic : class, new()
	{
		public TStatic StaticData = new TStatic();

		public override object CreateStaticData() => ContentJson.Clone(StaticData) ?? new TStatic();
	}
}
