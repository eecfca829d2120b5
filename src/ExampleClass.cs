using UnityEngine;

/// <summary>
/// Touch helper added to the match scene controller.
/// </summary>
public class ExampleClass : MonoBehaviour
{
}
