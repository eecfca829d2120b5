/*
 * A Unity component with an edit-mode flag and a method that hides PartPickerModal.
 */
using UnityEngine;

public class StadiumBuilderModel : MonoBehaviour
{
    public bool inEditMode;

    public void HideStadiumPartPickerModal()
    {
        transform.Find("PartPickerModal").gameObject.SetActive(false);
    }
}
