// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;

/// <summary>
/// A side's tactics: the instructions and the slot permutation lineUp, where lineUp[k] is the
/// current 1-based lineup slot of the player who started in slot k (lineUp[0] is unused).
/// pending marks tactics that the engine has not applied yet.
/// </summary>
public class cTactics
{
    public cInstructions inst = new cInstructions();
    public int[] lineUp;
    public bool pending;

    public cTactics(int numPlayers)
    {
        lineUp = new int[numPlayers];
        for (int k = 0; k < numPlayers; k++)
            lineUp[k] = k;
    }

    public cTactics copy()
    {
        cTactics t = new cTactics(lineUp.Length);
        t.inst.copy(inst);
        Array.Copy(lineUp, t.lineUp, lineUp.Length);
        t.pending = pending;
        return t;
    }
}
