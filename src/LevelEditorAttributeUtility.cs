using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Evaluates the show-if and hide-if conditions of editor fields and calls editor hooks by
	/// name. A condition names a field of the object or a parameterless method; its value is
	/// compared with the attribute's value.
	/// </summary>
	public static class LevelEditorAttributeUtility
	{
		/// <summary>
		/// True when the condition holds; a condition naming no field or method shows the field.
		/// </summary>
		public static bool CheckShowIfAttribute(LevelEditorShowIfAttribute attribute, object target, IEnumerable<FieldInfo> fields, IEnumerable<MethodInfo> methods)
		{
			if (attribute == null || !TryGetConditionValue(attribute.Condition, target, fields, methods, out object value))
			{
				return true;
			}

			return ValuesMatch(value, attribute.Value);
		}

		/// <summary>
		/// True when the condition holds and the field should be hidden; a condition naming no
		/// field or method hides nothing.
		/// </summary>
		public static bool CheckHideIfAttribute(LevelEditorHideIfAttribute attribute, object target, IEnumerable<FieldInfo> fields, IEnumerable<MethodInfo> methods)
		{
			if (attribute == null || !TryGetConditionValue(attribute.Condition, target, fields, methods, out object value))
			{
				return false;
			}

			return ValuesMatch(value, attribute.Value);
		}

		/// <summary>
		/// Calls the parameterless method of that name on the target, if there is one.
		/// </summary>
		public static bool TryInvokeMethod(object target, IEnumerable<MethodInfo> methods, string methodName)
		{
			if (target == null || methods == null)
			{
				return false;
			}

			MethodInfo method = methods.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == 0);
			if (method == null)
			{
				return false;
			}

			method.Invoke(target, null);
			return true;
		}

		private static bool TryGetConditionValue(string condition, object target, IEnumerable<FieldInfo> fields, IEnumerable<MethodInfo> methods, out object value)
		{
			value = null;
			if (target == null || string.IsNullOrEmpty(condition))
			{
				return false;
			}

			FieldInfo field = fields?.FirstOrDefault(x => x.Name == condition);
			if (field != null)
			{
				value = field.GetValue(target);
				return true;
			}

			MethodInfo method = methods?.FirstOrDefault(x => x.Name == condition && x.GetParameters().Length == 0);
			if (method != null)
			{
				value = method.Invoke(target, null);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Enums and numbers compare by number, so an enum condition may be given as its integer.
		/// </summary>
		private static bool ValuesMatch(object actual, object expected)
		{
			if (Equals(actual, expected))
			{
				return true;
			}

			if (actual == null || expected == null)
			{
				return false;
			}

			if (IsNumeric(actual) && IsNumeric(expected))
			{
				return Convert.ToInt64(actual) == Convert.ToInt64(expected);
			}

			return false;
		}

		private static bool IsNumeric(object value)
		{
			return value is Enum || value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint || value is long;
		}
	}
}
