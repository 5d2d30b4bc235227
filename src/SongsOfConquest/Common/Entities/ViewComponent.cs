using System;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// How a map entity looks: its prefabs and its picker sprite. Blueprint data carries no art: it describes the prefabs' parts and behaviours, and a prefab it doesn't describe is a blank inactive object.
	/// </summary>
	[Serializable]
	public class ViewComponent : AbstractMapEntityComponentBlueprint
	{
		public enum ViewType
		{
			Adventure,
			Editor,
			Renderable,
		}

		public GameObject _defaultPrefab;
		public GameObject _editorPrefab;
		public Sprite _editorSprite;
		public int VariantCount;

		/// <summary>
		/// The prefabs as the blueprint data describes them, built when first asked for.
		/// </summary>
		public PrefabDescription DefaultPrefab;
		public PrefabDescription EditorPrefab;

		public bool HasVariants() => VariantCount > 1;

		public GameObject GetPrefab(ViewType type)
		{
			if (_defaultPrefab == null && DefaultPrefab != null)
			{
				_defaultPrefab = DefaultPrefab.Build(Name);
			}

			if (type == ViewType.Editor && _editorPrefab == null && EditorPrefab != null)
			{
				_editorPrefab = EditorPrefab.Build(Name + " (editor)");
			}

			GameObject prefab = type == ViewType.Editor && _editorPrefab != null ? _editorPrefab : _defaultPrefab;

			if (prefab == null)
			{
				prefab = new GameObject(Name + " (blank prefab)");
				prefab.SetActive(false);
				UnityEngine.Object.DontDestroyOnLoad(prefab);
				_defaultPrefab = prefab;
			}

			return prefab;
		}
	}
}
