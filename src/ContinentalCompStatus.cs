/// <summary>
/// Stages of a competition; the screen treats every stage but NotInitialised as drawn.
/// </summary>
public enum ContinentalCompStatus
{
    NotInitialised,
    GroupStage,
    GroupStageComplete,
    CupStage,
    AwaitingCupDraw
}
