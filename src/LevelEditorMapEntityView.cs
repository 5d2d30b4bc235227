using System;
using Fennelia.Selection;
using SongsOfConquest.Client.Entities;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Root object of a placed entity's view in the editor. The entity's editor prefab is created
	/// under it, and parts such as SelectionMaterialSwapper follow its outline.
	/// </summary>
	public class LevelEditorMapEntityView : MonoBehaviour, IOutlineable, IMapEntityView
	{
		private MapEntityWorldTransform _worldTransform;

		public Action<Color> OnSetOutline { get; set; }
		public Action OnClearedOutline { get; set; }

		/// <summary>
		/// Lives on the view's root object; added on first use.
		/// </summary>
		public MapEntityWorldTransform WorldTransform
		{
			get
			{
				if (_worldTransform == null)
				{
					_worldTransform = GetComponent<MapEntityWorldTransform>();
				}
				if (_worldTransform == null)
				{
					_worldTransform = gameObject.AddComponent<MapEntityWorldTransform>();
				}
				return _worldTransform;
			}
		}

		public void SetOutline(Color color)
		{
			OnSetOutline?.Invoke(color);
		}

		public void ClearOutline()
		{
			OnClearedOutline?.Invoke();
		}
	}
}
