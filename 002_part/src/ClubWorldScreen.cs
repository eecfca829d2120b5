using UnityEngine;

public class ClubWorldScreen : MonoBehaviour
{
}
