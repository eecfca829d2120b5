using System;

public class PlayerAttributes
{
    /// <summary>
    /// Indexed by Player.ATTRIBUTE_NAMES: overall, defence, attack.
    /// </summary>
    public int[] groupedAttrs = new int[3];
}
