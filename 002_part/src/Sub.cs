using System;

[Serializable]
public class Sub
{
}
