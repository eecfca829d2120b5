using System;

/// <summary>
/// A managed player's training progress (0 to Training.PROGRESS_PER_POINT) towards his next rating
/// point.
/// </summary>
[Serializable]
public class TrainingPlayer
{
    public int progress;
}
