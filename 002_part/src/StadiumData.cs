using System;

[Serializable]
public class StadiumData
{
    public string Name = string.Empty;
    public int Capacity;

    public static string GetName(int stadiumId)
    {
        return Game.instance.g_StadiumData.ContainsKey(stadiumId) ? Game.instance.g_StadiumData[stadiumId].Name : string.Empty;
    }

    public static int GetSize(int stadiumId)
    {
        return Game.instance.g_StadiumData.ContainsKey(stadiumId) ? Game.instance.g_StadiumData[stadiumId].Capacity : 0;
    }
}
