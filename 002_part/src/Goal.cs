using System;

[Serializable]
public class Goal
{
}
