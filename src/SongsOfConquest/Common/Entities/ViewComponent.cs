using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// How a map entity looks: its prefabs and its picker sprite. Blueprint data carries no art, so a missing prefab is a blank inactive object.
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

		public bool HasVariants() => VariantCount > 1;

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
