/// <summary>
/// Pairs a cup type with a string id and a rating.
/// </summary>
public class CupTypeData
{
    public CupTypeID typeId;
    public string id;
    public int rating;
}
