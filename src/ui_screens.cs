/// <summary>
/// Enum form of the Constants shop screen identifier, for typed use.
/// </summary>
public enum ui_screens
{
    SHOP_SCREEN = Constants.SHOP_SCREEN
}
