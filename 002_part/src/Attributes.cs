using System;

public static class Attributes
{
    public static PlayerAttributes GetAttributesForDisplay(int playerId, int[] attributeValues = null)
    {
        throw new NotImplementedException();
    }
}
