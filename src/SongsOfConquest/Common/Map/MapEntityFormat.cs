/*
 * Holds one placed entity's saved state and edits the per-component field overrides kept under it.
 * Components are keyed by a type's assembly qualified name and fields by field name. Values are
 * kept as text made by an IObjectSerializer, and reflection on the named type picks the type each
 * value is written or read as. Editors write values and flags through SetField and
 * SetFieldOverridden, or store a whole data object with OverrideDataWithComponent.
 * PopulateOverridableData later copies only the overridden values back into a live object, and
 * entries are created on first write and never removed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fennelia.Utilities;

namespace SongsOfConquest.Common.Map
{
	/// <summary>
	/// A map entity as stored in the map: its tile, its blueprint id, an optional editor name and,
	/// per component, the field values that override the blueprint's defaults.
	/// </summary>
	[Serializable]
	public class MapEntityFormat
	{
		[Serializable]
		public class FieldFormat
		{
			/// <summary>
			/// Name of a field on the component type, matched exactly both by FindField and by
			/// reflection.
			/// </summary>
			public string Identifier;
			/// <summary>
			/// Serialized text; null means no value is stored, and both readers then treat the
			/// field as absent.
			/// </summary>
			public string Value;
			/// <summary>
			/// Only fields with this set are written into data by PopulateOverridableData; a stored
			/// value with it cleared is kept but not applied.
			/// </summary>
			public bool IsOverridden;
		}

		[Serializable]
		public class ComponentFormat
		{
			/// <summary>
			/// The assembly qualified name of the overridable data type.
			/// </summary>
			public string Identifier;
			public List<FieldFormat> Fields = new List<FieldFormat>();
		}

		/// <summary>
		/// Tile coordinates are bytes, so an entity can sit only at 0 to 255 on each axis; Resize
		/// removes entities that would fall outside that.
		/// </summary>
		public byte X;
		public byte Y;
		public ushort Id;
		public string Name;
		public List<ComponentFormat> Components = new List<ComponentFormat>();

		public MapEntityFormat()
		{
		}

		public MapEntityFormat(byte x, byte y, ushort id, List<ComponentFormat> components = null, string name = null)
		{
			X = x;
			Y = y;
			Id = id;
			// A null list becomes empty, so a constructed entity never starts with null
			// components.
			Components = components ?? new List<ComponentFormat>();
			Name = name;
		}

		/// <summary>
		/// Rebuilds the component and field lists entry by entry, so adding, removing or editing
		/// fields on the copy leaves this entity's lists untouched; the strings are shared, which
		/// is harmless since strings cannot change.
		/// </summary>
		public MapEntityFormat Copy(IJsonSerializer jsonSerializer)
		{
			return new MapEntityFormat(X, Y, Id, Components
				.Select(c => new ComponentFormat
				{
					Identifier = c.Identifier,
					Fields = c.Fields.Select(f => new FieldFormat { Identifier = f.Identifier, Value = f.Value, IsOverridden = f.IsOverridden }).ToList()
				}).ToList(), Name);
		}

		public void SetField(string componentIdentifier, string fieldIdentifier, object value, IObjectSerializer objectSerializer)
		{
			FieldInfo fieldInfo = FindFieldInfo(componentIdentifier, fieldIdentifier);
			// The declared field type wins when the component type resolves; otherwise the value's
			// runtime type is used, and a null value with no resolvable type is serialized as
			// object.
			Type type = fieldInfo?.FieldType ?? value?.GetType() ?? typeof(object);
			// Sets only the value; the overridden flag keeps its old state, which is false for a
			// newly created field.
			GetOrCreateField(componentIdentifier, fieldIdentifier).Value = objectSerializer.Serialize(value, type);
		}

		/// <summary>
		/// The stored value of a field whether or not it is overridden; null when none is stored.
		/// </summary>
		public object GetFieldValue(string componentIdentifier, string fieldIdentifier, IObjectSerializer objectSerializer)
		{
			FieldFormat field = FindField(componentIdentifier, fieldIdentifier);
			FieldInfo fieldInfo = FindFieldInfo(componentIdentifier, fieldIdentifier);

			// Without a resolvable field there is no type to read the text as, so text stored for
			// an unknown component or a renamed field yields null.
			if (field == null || field.Value == null || fieldInfo == null)
			{
				return null;
			}

			return objectSerializer.Deserialize(field.Value, fieldInfo.FieldType);
		}

		public bool GetFieldOverridden(string componentIdentifier, string fieldIdentifier)
		{
			return FindField(componentIdentifier, fieldIdentifier)?.IsOverridden ?? false;
		}

		public void SetFieldOverridden(string componentIdentifier, string fieldIdentifier, bool value)
		{
			GetOrCreateField(componentIdentifier, fieldIdentifier).IsOverridden = value;
		}

		/// <summary>
		/// Writes every overridden field stored for the data's type into the data.
		/// </summary>
		public void PopulateOverridableData(IObjectSerializer objectSerializer, IMapEntityComponentOverridableData data)
		{
			if (data == null)
			{
				return;
			}

			Type type = data.GetType();
			// The fallback matches an identifier with the same full type name followed by a comma,
			// so a component saved under a different assembly part of the name still applies; the
			// comma stops Ns.Data from matching Ns.DataExtra.
			ComponentFormat component = FindComponent(type.AssemblyQualifiedName) ?? FindComponentByTypeName(type);

			if (component == null)
			{
				return;
			}

			foreach (FieldFormat field in component.Fields)
			{
				if (!field.IsOverridden || field.Value == null)
				{
					continue;
				}

				// Non-public fields are found too, and names the type no longer has are skipped.
				FieldInfo fieldInfo = type.GetField(field.Identifier, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

				if (fieldInfo == null)
				{
					continue;
				}

				// A value that cannot be read (an older shape of the field) leaves the default.
				object value = objectSerializer.Deserialize(field.Value, fieldInfo.FieldType);

				// A null result is assigned only to reference-type fields; a value-type field
				// keeps its current value instead.
				if (value != null || !fieldInfo.FieldType.IsValueType)
				{
					fieldInfo.SetValue(data, value);
				}
			}
		}

		/// <summary>
		/// Stores every public field of the data as an overridden value.
		/// </summary>
		public void OverrideDataWithComponent(IObjectSerializer objectSerializer, IMapEntityComponentOverridableData data)
		{
			// Data must not be null. Keying by the exact assembly qualified name lets
			// FindComponent match it directly later.
			string identifier = data.GetType().AssemblyQualifiedName;

			// Only public instance fields are stored, while PopulateOverridableData can also write
			// back non-public ones stored by other means.
			foreach (FieldInfo fieldInfo in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				FieldFormat field = GetOrCreateField(identifier, fieldInfo.Name);
				field.Value = objectSerializer.Serialize(fieldInfo.GetValue(data), fieldInfo.FieldType);
				field.IsOverridden = true;
			}
		}

		private ComponentFormat FindComponent(string componentIdentifier)
		{
			return Components?.FirstOrDefault(x => x.Identifier == componentIdentifier);
		}

		private ComponentFormat FindComponentByTypeName(Type type)
		{
			return Components?.FirstOrDefault(x => x.Identifier != null && x.Identifier.StartsWith(type.FullName + ","));
		}

		private FieldFormat FindField(string componentIdentifier, string fieldIdentifier)
		{
			ComponentFormat component = FindComponent(componentIdentifier);
			return component?.Fields.FirstOrDefault(x => x.Identifier == fieldIdentifier);
		}

		private FieldFormat GetOrCreateField(string componentIdentifier, string fieldIdentifier)
		{
			// Gives entities whose Components was set to null a list again, so a write always has
			// somewhere to go.
			Components ??= new List<ComponentFormat>();
			ComponentFormat component = FindComponent(componentIdentifier);

			if (component == null)
			{
				component = new ComponentFormat { Identifier = componentIdentifier };
				Components.Add(component);
			}

			// Field names stay unique within a component, because a second write to the same name
			// reuses this entry.
			FieldFormat field = component.Fields.FirstOrDefault(x => x.Identifier == fieldIdentifier);

			if (field == null)
			{
				field = new FieldFormat { Identifier = fieldIdentifier };
				component.Fields.Add(field);
			}

			return field;
		}

		private static FieldInfo FindFieldInfo(string componentIdentifier, string fieldIdentifier)
		{
			// Type.GetType resolves the assembly qualified name; a name that does not resolve
			// gives null, and both callers then fall back.
			Type type = Type.GetType(componentIdentifier);
			return type?.GetField(fieldIdentifier, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		}
	}
}
