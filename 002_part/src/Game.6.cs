using System;
using UnityEngine;

public partial class Game : MonoBehaviour
{
    public static class MatchdayFlowPos
    {
        public const int PreMatchday = Constants.CONST_MATCHDAY_FLOW_POS_OFF;
        public const int Cup = Constants.CONST_MATCHDAY_FLOW_POS_BRINGUPTODATE;
        public const int PostMatchday = Constants.CONST_MATCHDAY_FLOW_POS_BREAKOUT;
    }

    public void PopulateStaticData(object data)
    {
        throw new NotImplementedException();
    }

    public void LoadNamePackFromResources()
    {
        throw new NotImplementedException();
    }

    public void ChangeNamePack(int packID, string packName = null)
    {
        throw new NotImplementedException();
    }

    public void UnloadDataPack()
    {
        throw new NotImplementedException();
    }

    public void AddTrophies()
    {
        throw new NotImplementedException();
    }

    public void LoadStadiumsFromNamePack()
    {
        throw new NotImplementedException();
    }

    public void PopulateManagerDataAfterLoad()
    {
        throw new NotImplementedException();
    }

    public bool checkedManagerSackng()
    {
        throw new NotImplementedException();
    }

    public static void PreFixture(Fixture fixture, DateTime fixturetime, bool replay)
    {
        throw new NotImplementedException();
    }

    public static void SaveFixtureFromSE(ref Fixture fixture, cMatchStats matchStats, cMatchSetup matchSetup)
    {
        throw new NotImplementedException();
    }
}
