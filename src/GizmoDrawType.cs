/*
 * Lists the gizmo categories whose visibility is read through GizmoSettings.IsVisible and can be
 * toggled separately.
 */
namespace SongsOfConquest.LevelEditor
{
	public enum GizmoDrawType
	{
		ZoneOfControl,
		AreaTrigger,
		Landscaper,
		Atmosphere,
		ArmyValue,
		ClaimedIndicator,
		ViewRadius,
		AI,
		RandomArtifacts,
		Walls,
        AutomaticallyGeneratedRoads,
	}
}
