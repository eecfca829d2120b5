using System;

[Serializable]
public class LastTrainingReport
{
}
