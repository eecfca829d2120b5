using UnityEngine;

public class TabsBlue : MonoBehaviour
{
    public GameObject selectedTab;

    public void TabSelectedIndex(int index)
    {
        TabSelected(transform.GetChild(index).gameObject);
    }

    public void TabSelected(GameObject tab)
    {
        selectedTab = tab;
    }
}
