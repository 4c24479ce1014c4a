/// <summary>
/// Enumerates two application type values, numbered 0 and 1 by declaration order.
/// </summary>
public enum AppType
{
    GooglePlay_iOsFree,
    Amazon_iOsFull
}
