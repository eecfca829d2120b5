using System;

public static class Training
{
    public static void Process()
    {
        throw new NotImplementedException();
    }

    public static void randomlyInjuryPlayerTraining()
    {
        throw new NotImplementedException();
    }

    public static bool CanTrainingBeRun()
    {
        throw new NotImplementedException();
    }

    public static int GetNumTraingingBlobs()
    {
        throw new NotImplementedException();
    }

    public static void ResetTraining()
    {
        throw new NotImplementedException();
    }
}
