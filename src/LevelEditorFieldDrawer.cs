using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SongsOfConquest.Client.Settings;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Describes one field of an object that the editor can show: its type, identifier (the field
	/// name), language key, the value it holds in the object it was read from, and its attributes.
	/// </summary>
	public class LevelEditorFieldDrawer
	{
		private readonly object[] _attributes;

		public Type Type { get; }
		public string Identifier { get; }
		public string LanguageKey { get; }
		public object DefaultValue { get; }

		private LevelEditorFieldDrawer(FieldInfo field, object parentObject, object[] attributes, LevelEditorAttribute levelEditorAttribute)
		{
			_attributes = attributes;
			Type = field.FieldType;
			Identifier = field.Name;
			// Falls back to a key built from the names, e.g. field "Radius" on type "Area" gives
			// "DataTypes/Area/Radius", the same key the tooltips use.
			LanguageKey = levelEditorAttribute?.LanguageKey ?? "DataTypes/" + parentObject.GetType().Name + "/" + field.Name;
			DefaultValue = field.GetValue(parentObject);
		}

		public T GetAttribute<T>() where T : Attribute
		{
			return _attributes.OfType<T>().FirstOrDefault();
		}

		public IEnumerable<object> GetAllAttributes()
		{
			return _attributes;
		}

		/// <summary>
		/// Lists the fields of the object in declaration order: every public field, and non-public
		/// ones that carry a LevelEditorAttribute. Fields hidden with HideInInspector or
		/// LevelEditorHide are left out, and so are fields whose LevelEditorAttribute is outside the
		/// current content profile or only for the Unity editor.
		/// </summary>
		public static List<LevelEditorFieldDrawer> GetFor(IClientSettings clientSettings, object parentObject)
		{
			var result = new List<LevelEditorFieldDrawer>();
			if (parentObject == null)
			{
				return result;
			}

			FieldInfo[] fields = parentObject.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (FieldInfo field in fields)
			{
				object[] attributes = field.GetCustomAttributes(false);
				LevelEditorAttribute levelEditorAttribute = attributes.OfType<LevelEditorAttribute>().FirstOrDefault();

				if (!field.IsPublic && levelEditorAttribute == null)
				{
					continue;
				}

				if (attributes.Any(x => x is HideInInspector || x is LevelEditorHideAttribute))
				{
					continue;
				}

				if (levelEditorAttribute != null)
				{
					if (levelEditorAttribute.UnityEditorOnly && !Application.isEditor)
					{
						continue;
					}

					if (clientSettings != null && !clientSettings.Debug.ContentProfile.IsIncludedInProfile(levelEditorAttribute.ValidContentProfile))
					{
						continue;
					}
				}

				result.Add(new LevelEditorFieldDrawer(field, parentObject, attributes, levelEditorAttribute));
			}

			return result;
		}
	}
}
