using System;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// A map entity as the editor holds it: its saved format, its blueprint and the entities that
	/// were created with it. OnEntityChanged is raised after every change of position or field.
	/// </summary>
	public interface ILevelEditorMapEntity
	{
		Action OnEntityChanged { get; set; }
		int Id { get; set; }
		Vector2Int Position { get; set; }
		MapEntityFormat Format { get; set; }
		IMapEntityBlueprint Blueprint { get; set; }
		ILevelEditorMapEntity[] ChildEntities { get; set; }

		/// <summary>
		/// Points relative to Position, including those of the child entities.
		/// </summary>
		Vector2Int[] GetLocalBlockingPoints();
		Vector2Int[] GetLocalInteractionPoints();
		MapEntityFormat[] GetAllFormats();

		void SetField(string componentIdentifier, string fieldIdentifier, object value, IObjectSerializer objectSerializer);
		object GetFieldValue(string componentIdentifier, string fieldIdentifier, IObjectSerializer objectSerializer);
		bool GetFieldOverridden(string componentIdentifier, string fieldIdentifier);
		void SetFieldOverridden(string componentIdentifier, string fieldIdentifier, bool value);
	}
}
