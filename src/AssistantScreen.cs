/*
 * An empty Unity component, so attaching it adds no behaviour.
 */
using UnityEngine;

public class AssistantScreen : MonoBehaviour
{
}
