public enum PlatformType
{
    Mobile
}
