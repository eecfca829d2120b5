using UnityEngine;

/// <summary>
/// A row of tabs (the children of this object); the selected one shows its Selected marker.
/// </summary>
public class TabsBlue : MonoBehaviour
{
    public void TabSelectedIndex(int index)
    {
        if (index < 0 || index >= transform.childCount)
        {
            Debug.LogWarning("TabsBlue " + name + " has no tab " + index);
            return;
        }
        TabSelected(transform.GetChild(index).gameObject);
    }

    public void TabSelected(GameObject tab)
    {
        foreach (Transform child in transform)
        {
            child.Find("Selected").gameObject.SetActive(child.gameObject == tab);
        }
    }
}
