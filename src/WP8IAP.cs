/// <summary>
/// Empty IAPSystem subclass, so every call uses the base virtuals that return false.
/// </summary>
public class WP8IAP : IAPSystem
{
}
