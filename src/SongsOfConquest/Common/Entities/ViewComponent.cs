using System;
using System.Runtime.Serialization;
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
		/// The prefabs as the blueprint data describes them, built when the manifest loads them.
		/// </summary>
		public PrefabDescription DefaultPrefab;
		public PrefabDescription EditorPrefab;

		public bool HasVariants() => VariantCount > 1;

		[OnDeserialized]
		private void BuildPrefabs(StreamingContext context)
		{
			_defaultPrefab = DefaultPrefab?.Build(Name);
			_editorPrefab = EditorPrefab?.Build(Name + " (editor)");
		}

		public GameObject GetPrefab(ViewType type)
		{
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
