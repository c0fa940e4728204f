/*
 * Lists the two screen edges, top and bottom, where a banner can sit.
 */
namespace Amazon
{
    public enum BannerPosition
    {
        Top = 0,
        Bottom = 1
    }
}
