using Common;

#if !UNITY_EDITOR && UNITY_ANDROID

/// <summary>
/// Class AndroidAmazon.
/// </summary>
public class AndroidAmazon : CommonAmazon
{
}
#endif
