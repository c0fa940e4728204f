/*
 * Enumerations used by VGLSystem: the user's gender and the advert type.
 */
namespace VGL
{
  public enum Gender
  {
    Unknown,
    Male,
    Female
  }

  public enum AdType
  {
    Incentivised
  }
}
