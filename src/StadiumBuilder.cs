using UnityEngine;

/// <summary>
/// The stadium building view over its model: edit mode shows the edit panel.
/// </summary>
public class StadiumBuilder : MonoBehaviour
{
    public void ToggleEditScreen()
    {
        StadiumBuilderModel model = GetComponentInChildren<StadiumBuilderModel>(true);
        model.inEditMode = !model.inEditMode;
        transform.Find("EditPanel").gameObject.SetActive(model.inEditMode);
    }
}
