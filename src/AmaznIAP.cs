/// <summary>
/// Empty subclass of AndroidIAP, so every call uses the IAPSystem virtuals that return false.
/// </summary>
public class AmaznIAP : AndroidIAP
{
}
