using System;

[Serializable]
public class ArrayInt
{
}
