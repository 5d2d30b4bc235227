using System;
using System.Collections.Generic;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Keeps one pooled name label per entity id on the given canvas, each following a name node
	/// in the world. Subclasses decide which names exist through SpawnAll, SpawnName and
	/// DespawnName. While forced, name nodes are created for views that have none yet.
	/// </summary>
	public abstract class AbstractNameViewer : IInitializable, ILateTickable, IDisposable
	{
		private readonly Canvas _canvas;
		private readonly IUIPool<INameView> _pool;
		private readonly Dictionary<int, INameView> _names = new Dictionary<int, INameView>();

		protected bool ForceCreateNameNodes { get; private set; }

		protected AbstractNameViewer(Canvas canvas, IUIPool<INameView> pool, bool forceCreateNameNodes)
		{
			_canvas = canvas;
			_pool = pool;
			ForceCreateNameNodes = forceCreateNameNodes;
		}

		public virtual void Initialize()
		{
		}

		public virtual void Dispose()
		{
			DespawnAll();
		}

		public void LateTick()
		{
			Camera camera = Camera.main;
			foreach (INameView view in _names.Values)
			{
				view.UpdatePosition(camera);
			}
		}

		protected abstract void SpawnAll();

		/// <summary>
		/// Replaces the label of the id. Without a name node there is nothing to follow, so no label
		/// is shown.
		/// </summary>
		protected void SpawnName(int id, string name, Transform nameNode, bool recentlyCreated, Color color)
		{
			DespawnName(id);

			if (nameNode == null)
			{
				return;
			}

			INameView view = _pool.Spawn();
			view.Show(name, nameNode, color);
			_names.Add(id, view);
		}

		protected void DespawnName(int id)
		{
			if (_names.TryGetValue(id, out var view))
			{
				_names.Remove(id);
				_pool.Despawn(view);
			}
		}

		/// <summary>
		/// Rebuilds every label, so views that gained or lost a forced name node follow the new
		/// setting at once.
		/// </summary>
		protected void ToggleForceCreateNames(bool force)
		{
			if (ForceCreateNameNodes == force)
			{
				return;
			}

			ForceCreateNameNodes = force;
			DespawnAll();
			SpawnAll();
		}

		private void DespawnAll()
		{
			foreach (int id in new List<int>(_names.Keys))
			{
				DespawnName(id);
			}
		}
	}
}
