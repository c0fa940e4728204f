/// <summary>
/// Empty IAPSystem subclass, so every call falls through to the base no-op virtuals, which return
/// false.
/// </summary>
public class GoogleV2IAP : IAPSystem
{
}
