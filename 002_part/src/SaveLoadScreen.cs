using System;
using System.Collections.Generic;
using UnityEngine;

public class SaveLoadScreen : MonoBehaviour
{
    public static SaveLoadScreen instance;

    void Awake()
    {
        instance = this;
    }

    public void drawSaveSlots()
    {
        throw new NotImplementedException();
    }

    public void drawCloudSaveSlots(Dictionary<int, SaveMetadata> cloudData)
    {
        throw new NotImplementedException();
    }

    public static void disableCloudSlotButtons()
    {
        throw new NotImplementedException();
    }
}
