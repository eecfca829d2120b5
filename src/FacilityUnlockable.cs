/*
 * One unlockable upgrade within a facility branch. It holds its id, tier, name and description
 * text keys, cost, maximum level, list of benefits and icon sprite. The constructor sets all of
 * them and keeps the list and sprite references as passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class FacilityUnlockable
{
    public int id;
    public int tier;
    public string nameKey;
    public string descriptionKey;
    public int cost;
    public int maxLevel;
    public List<FacilityBenefit> benefits;
    public Sprite icon;

    public FacilityUnlockable(int id, int tier, string nameKey, string descriptionKey, int cost, int maxLevel, List<FacilityBenefit> benefits, Sprite icon)
    {
        this.id = id;
        this.tier = tier;
        this.nameKey = nameKey;
        this.descriptionKey = descriptionKey;
        this.cost = cost;
        this.maxLevel = maxLevel;
        this.benefits = benefits;
        this.icon = icon;
    }
}
