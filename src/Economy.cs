using System;

public static class Economy
{
    /// <summary>
    /// A club's home crowd: its ground (with the managed club's added seats) filled to half, plus
    /// half again by its reputation (1 to 100), a tenth more for a club in the top quarter of its
    /// table; never more than the ground holds.
    /// </summary>
    public static int CalcClubAttendance(short clubId, DateTime date)
    {
        int capacity = StadiumData.GetSize(Club.GetStadiumDataID(clubId));
        if (clubId == Game.GetCurrentUserClubID())
        {
            capacity += Game.instance.g_AddedStadiumSeats;
        }
        double fill = 0.5 + Club.GetReputation(clubId) / 200.0;
        int position = Club.GetLeaguePosition(clubId);
        if (position > 0 && position <= 4)
        {
            fill += 0.1;
        }
        return (int)(capacity * Math.Min(1.0, fill));
    }

    /// <summary>
    /// The managed club's prize for winning the continental competition: its amount in
    /// CONST_CONTINENTAL_CUP_PRIZE_MONEY, give or take CONST_CONTINENTAL_CUP_PRIZE_MONEY_RANDOM_MULTIPLIER,
    /// paid into the balance as other income.
    /// </summary>
    public static int AwardPrizeMoneyForContinentalCompetition(short clubId, int competitionId, DateTime date)
    {
        Game game = Game.instance;
        int[] prizes = Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY;
        double prize = prizes[Math.Max(0, Math.Min(prizes.Length - 1, competitionId))];
        prize *= 1 + Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY_RANDOM_MULTIPLIER * (game.Random.GetRand(-100, 100) / 100.0);
        int amount = (int)(Math.Round(prize / 1000) * 1000);
        ManagedClub managedClub = Game.GetCurrentUserClub(game.g_currUser);
        if (managedClub != null && managedClub.ClubID == clubId)
        {
            managedClub.Balance += amount;
            managedClub.BalanceSheet[managedClub.CurrentBalanceSheet].OtherIncome += amount;
        }
        return amount;
    }
}
