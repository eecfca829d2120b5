using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The rows of the list screens: one child per entry, named after its id, made active with its
/// texts set; rows from an earlier draw are hidden first.
/// </summary>
public static class UIRows
{
    public static void HideRows(Transform list)
    {
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }
    }

    public static Transform ShowRow(Transform list, string name)
    {
        Transform row = list.Find(name);
        row.gameObject.SetActive(true);
        row.SetAsLastSibling();
        return row;
    }

    public static void SetText(Transform parent, string path, string text)
    {
        Transform child = parent.Find(path);
        child.gameObject.SetActive(true);
        child.GetComponent<Text>().text = text;
    }

    public static void SetButton(Transform button, string text, UnityAction onClick)
    {
        button.gameObject.SetActive(true);
        if (text != null)
        {
            button.Find("Text").GetComponent<Text>().text = text;
        }
        Button b = button.GetComponent<Button>();
        b.onClick.RemoveAllListeners();
        b.onClick.AddListener(onClick);
    }

    /// <summary>
    /// The player's row of a player list: position, name, age, nationality, rating and value.
    /// </summary>
    public static Transform ShowPlayerRow(Transform list, int playerID)
    {
        Transform row = ShowRow(list, "Player" + playerID);
        SetText(row, "Pos", Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true)));
        row.Find("Pos").GetComponent<Text>().color = Player.GetPositionColour(playerID);
        SetText(row, "Name", Player.GetName(playerID));
        SetText(row, "Age", Player.GetAge(playerID).ToString());
        SetText(row, "Nat", CountryData.GetName(PlayerData.GetCountryDataID(playerID)));
        SetText(row, "Rating", Game.instance.g_PlayerData[playerID].Rating.ToString());
        SetText(row, "Value", Helpers.GetValueText(Player.GetValue(playerID), true));
        return row;
    }

    public static void SetPlayerHeader(Transform header)
    {
        SetText(header, "Pos", Translation.GetText("Squad-Position"));
        SetText(header, "Name", Translation.GetText("Squad-Name"));
        SetText(header, "Age", Translation.GetText("Squad-Age"));
        SetText(header, "Nat", Translation.GetText("Squad-Nat"));
        SetText(header, "Rating", Translation.GetText("rating"));
        SetText(header, "Value", Translation.GetText("Squad-Value"));
    }

    /// <summary>
    /// A facility's tech tree: a row per branch (Branch{i}) and under it a row per unlockable
    /// (Unlockable{id}) with its level bought, top level, cost in club points and its buy button,
    /// which redraws the tree and the screen's upgrades count after a purchase.
    /// </summary>
    public static void DrawFacilityTree(Transform panel, int treeID)
    {
        Transform branches = panel.Find("Branches");
        HideRows(branches);
        List<FacilityBranch> tree = Constants.CONST_FACILITY_TECH_TREES[treeID].Branches;
        for (int i = 0; i < tree.Count; i++)
        {
            Transform branch = ShowRow(branches, "Branch" + i);
            SetText(branch, "Name", Translation.GetText(tree[i].nameKey));
            Transform unlockables = branch.Find("Unlockables");
            HideRows(unlockables);
            foreach (FacilityUnlockable unlockable in tree[i].unlockables)
            {
                Transform row = ShowRow(unlockables, "Unlockable" + unlockable.id);
                SetText(row, "Name", Translation.GetText(unlockable.nameKey));
                SetText(row, "Level", Facilities.GetLevel(unlockable.id) + " / " + unlockable.maxLevel);
                SetText(row, "Cost", unlockable.cost + " " + Translation.GetText("club-points"));
                SetFacilityBuyButton(row, tree[i], unlockable, () =>
                {
                    SetText(panel.parent, "Upgrades", GetFacilityTreeLevelText(treeID));
                    DrawFacilityTree(panel, treeID);
                });
            }
        }
    }

    /// <summary>
    /// The row's BuyBtn buys the next level of the unlockable (Facilities.Buy); after a purchase
    /// onBought redraws.
    /// </summary>
    public static void SetFacilityBuyButton(Transform row, FacilityBranch branch, FacilityUnlockable unlockable, UnityAction onBought)
    {
        SetButton(row.Find("BuyBtn"), Translation.GetText("buy"), () =>
        {
            if (Facilities.Buy(branch, unlockable))
            {
                onBought();
            }
        });
    }

    /// <summary>
    /// The levels bought in a facility's tech tree, over its top levels.
    /// </summary>
    public static string GetFacilityTreeLevelText(int treeID)
    {
        int bought = 0;
        int max = 0;
        foreach (FacilityBranch branch in Constants.CONST_FACILITY_TECH_TREES[treeID].Branches)
        {
            foreach (FacilityUnlockable unlockable in branch.unlockables)
            {
                bought += Facilities.GetLevel(unlockable.id);
                max += unlockable.maxLevel;
            }
        }
        return Translation.GetText("upgrades") + ": " + bought + " / " + max;
    }

    /// <summary>
    /// Shows the panel of a facility screen: 1 its tech tree (TechTreePanel), 2 its activity
    /// (ActivityPanel).
    /// </summary>
    public static void SwitchFacilityPanel(Transform screen, int panel)
    {
        screen.Find("TechTreePanel").gameObject.SetActive(panel == Constants.CONST_FACILITY_TECH_TREE_SCREEN);
        screen.Find("ActivityPanel").gameObject.SetActive(panel != Constants.CONST_FACILITY_TECH_TREE_SCREEN);
        SetButton(screen.Find("TechTreeBtn"), Translation.GetText("upgrades"), () => SwitchFacilityPanel(screen, Constants.CONST_FACILITY_TECH_TREE_SCREEN));
        SetButton(screen.Find("ActivityBtn"), Translation.GetText("activity"), () => SwitchFacilityPanel(screen, Constants.CONST_FACILITY_ACTIVITY_SCREEN));
    }
}
