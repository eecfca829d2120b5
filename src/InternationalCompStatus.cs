/// <summary>
/// Status of the international competition; each member has the same value as its
/// ContinentalCompStatus counterpart, so the two convert by cast.
/// </summary>
public enum InternationalCompStatus
{
    NotInitialised = ContinentalCompStatus.NotInitialised,
    GroupStage = ContinentalCompStatus.GroupStage,
    GroupStageComplete = ContinentalCompStatus.GroupStageComplete,
    CupStage = ContinentalCompStatus.CupStage,
    AwaitingCupDraw = ContinentalCompStatus.AwaitingCupDraw
}
