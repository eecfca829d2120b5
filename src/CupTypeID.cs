/// <summary>
/// Tells a domestic cup from a continental one.
/// </summary>
public enum CupTypeID
{
    DomesticCup,
    ContinentalCup
}
