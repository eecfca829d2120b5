using System;

[Serializable]
public class Assist
{
}
