/// <summary>
/// One benefit of an unlockable: a text key with either a numeric amount (default 1) or a string
/// parameter. Whichever is not given keeps its default, so amount is 0 when a parameter is passed.
/// </summary>
public class FacilityBenefit
{
    public string textKey;
    public int amount;
    public string param;

    public FacilityBenefit(string textKey, int amount = 1)
    {
        this.textKey = textKey;
        this.amount = amount;
    }

    public FacilityBenefit(string textKey, string param)
    {
        this.textKey = textKey;
        this.param = param;
    }
}
