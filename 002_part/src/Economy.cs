using System;

public static class Economy
{
    public static int CalcClubAttendance(short clubId, DateTime date)
    {
        throw new NotImplementedException();
    }

    public static int AwardPrizeMoneyForContinentalCompetition(short clubId, int competitionId, DateTime date)
    {
        throw new NotImplementedException();
    }
}
