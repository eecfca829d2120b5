using System;

[Serializable]
public class CupData
{
}
