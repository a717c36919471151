/*
 * Valid when the waypoint shares its predecessor's y, or has none, and no other waypoint occupies
 * exactly its position.
 */
using System.Linq;

namespace ZNT.LevelEditor
{
    public static class PatrolWaypointValidator
    {
        public static bool Validate(Patroller patroller, PatrolWaypoint previous, PatrolWaypoint waypoint)
        {
            return (previous == null || previous.Position.y == waypoint.Position.y)
                && !patroller.Waypoints.Any(other => other != waypoint && other.Position == waypoint.Position);
        }
    }
}
