// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// A side's team instructions. Style values are the keys of the Tactics tables; the set-piece
/// roles are 1-based lineup slots.
/// </summary>
public class cInstructions
{
    public int formationid;
    public int tacklingstyle;
    public int passingstyleid;
    public int tempoid;
    public int mentality;
    public int attackingstyle;
    public int pressingid;
    public int captain;
    public int penaltytaker;
    public int deadballtaker;
    public int cornertaker;
    public int playmaker;

    public void copy(cInstructions src)
    {
        formationid = src.formationid;
        tacklingstyle = src.tacklingstyle;
        passingstyleid = src.passingstyleid;
        tempoid = src.tempoid;
        mentality = src.mentality;
        attackingstyle = src.attackingstyle;
        pressingid = src.pressingid;
        captain = src.captain;
        penaltytaker = src.penaltytaker;
        deadballtaker = src.deadballtaker;
        cornertaker = src.cornertaker;
        playmaker = src.playmaker;
    }

    public bool equal(cInstructions other)
    {
        return formationid == other.formationid
            && tacklingstyle == other.tacklingstyle
            && passingstyleid == other.passingstyleid
            && tempoid == other.tempoid
            && mentality == other.mentality
            && attackingstyle == other.attackingstyle
            && pressingid == other.pressingid
            && captain == other.captain
            && penaltytaker == other.penaltytaker
            && deadballtaker == other.deadballtaker
            && cornertaker == other.cornertaker
            && playmaker == other.playmaker;
    }
}
