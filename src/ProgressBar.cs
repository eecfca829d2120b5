/*
 * A Unity component that holds a bar's maximum and current amounts, with no behaviour.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public float maxAmount;
    public float currentAmount;
}
