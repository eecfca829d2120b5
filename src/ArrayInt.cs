/*
 * Wraps an int array so it can be serialized. The indexer reads and writes Array directly, and
 * Array is null after the parameterless constructor.
 */
using System;

[Serializable]
public class ArrayInt
{
    public int[] Array;

    public ArrayInt()
    {
    }

    public ArrayInt(int size)
    {
        Array = new int[size];
    }

    public int this[int index]
    {
        get
        {
            return Array[index];
        }
        set
        {
            Array[index] = value;
        }
    }
}
