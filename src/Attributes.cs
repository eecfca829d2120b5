using System;

/// <summary>
/// The grouped ratings shown on the tactics screens and used by the scouts' attribute filters:
/// overall, defence and attack (Player.ATTRIBUTE_NAMES). The data file gives each player one
/// rating and his positions, so defence and attack lean from the overall rating by the line of
/// his preferred position: 4 a line either way of midfield, a keeper's attack 20 below.
/// </summary>
public static class Attributes
{
    private const int LINE_SHIFT = 4;
    private const int KEEPER_ATTACK_SHIFT = 20;

    /// <summary>
    /// Every caller passes no attribute values: the grouped ratings come from the player's data.
    /// </summary>
    public static PlayerAttributes GetAttributesForDisplay(int playerId, int[] attributeValues = null)
    {
        PlayerAttributes attributes = new PlayerAttributes();
        int overall = Player.GetRatingQuick(playerId, Game.instance.CurrentDate);
        int defenceShift, attackShift;
        int line = GetLine(playerId);
        if (line == 0)
        {
            defenceShift = 0;
            attackShift = -KEEPER_ATTACK_SHIFT;
        }
        else
        {
            // lines 1 D, 2 DM, 3 M, 4 AM, 5 F
            attackShift = LINE_SHIFT * (line - 3);
            defenceShift = -attackShift;
        }
        attributes.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL] = overall;
        attributes.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE] = Clamp(overall + defenceShift);
        attributes.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK] = Clamp(overall + attackShift);
        return attributes;
    }

    /// <summary>
    /// The line of the player's preferred position (or, with none, his first position bit): 0 the
    /// keeper, then one line per three position bits (FormationData).
    /// </summary>
    private static int GetLine(int playerId)
    {
        if (!PlayerData.PlayerExists(playerId))
        {
            return 3;
        }
        int positions = PlayerData.GetPreferredPosition(playerId);
        if (positions == 0)
        {
            positions = PlayerData.GetPosition(playerId);
        }
        for (int bit = 0; bit < 16; bit++)
        {
            if ((positions & (1 << bit)) != 0)
            {
                return bit == 0 ? 0 : (bit - 1) / 3 + 1;
            }
        }
        return 3;
    }

    private static int Clamp(int value)
    {
        return Math.Max(1, Math.Min(Constants.CONST_PLAYER_MAX_RATING, value));
    }
}
