using System;

[Serializable]
public class InternationalTeam
{
}
