using UnityEngine;

public class ManagerTraitsScreen : MonoBehaviour
{
}
