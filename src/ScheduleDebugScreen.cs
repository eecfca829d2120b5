/*
 * A Unity component with no members.
 */
using UnityEngine;

public class ScheduleDebugScreen : MonoBehaviour
{
}
