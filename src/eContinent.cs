/// <summary>
/// Lets continent codes from Constants be handled as a typed enum, with World as a member beside
/// the continents.
/// </summary>
public enum eContinent
{
    World = Constants.CONST_CONTINENT_WORLD,
    Europe = Constants.CONST_CONTINENT_EUROPE,
    SouthAmerica = Constants.CONST_CONTINENT_SOUTH_AMERICA,
    NorthAmerica = Constants.CONST_CONTINENT_NORTH_AMERICA,
    Asia = Constants.CONST_CONTINENT_ASIA,
    Africa = Constants.CONST_CONTINENT_AFRICA,
    Australia = Constants.CONST_CONTINENT_AUSTRALIA
}
