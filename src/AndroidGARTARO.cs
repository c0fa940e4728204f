using Common;

#if !UNITY_EDITOR && UNITY_ANDROID

/// <summary>
/// Class AndroidGARTARO.
/// </summary>
public class AndroidGARTARO : CommonGARTARO
{
}
#endif
