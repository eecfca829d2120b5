using System;
using UnityEngine;

public class StadiumBuilderModel : MonoBehaviour
{
    public bool inEditMode;

    public void HideStadiumPartPickerModal()
    {
        throw new NotImplementedException();
    }
}
