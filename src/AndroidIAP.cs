/// <summary>
/// Abstract, member-less layer between IAPSystem and the AmaznIAP and AmaznIAPV2 classes.
/// </summary>
public abstract class AndroidIAP : IAPSystem
{
}
