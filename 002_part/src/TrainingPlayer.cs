using System;

[Serializable]
public class TrainingPlayer
{
}
