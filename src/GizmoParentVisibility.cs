using SongsOfConquest.Client.Settings;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Sits on the gizmo factory's gizmo parent: every gizmo under it shows only while the gizmo
	/// menu's "All Gizmos" switch is on.
	/// </summary>
	public class GizmoParentVisibility : MonoBehaviour
	{
		[Inject] private IClientSettings _clientSettings;

		private void Update()
		{
			foreach (Transform gizmo in transform)
			{
				gizmo.gameObject.SetActive(_clientSettings.LevelEditorShowGizmos);
			}
		}
	}
}
