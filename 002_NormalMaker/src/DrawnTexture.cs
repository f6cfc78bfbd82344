/*
 * Int-backed enum naming three textures, Original, Working and Display, numbered 0 to 2.
 */
namespace NormalMaker
{
    public enum DrawnTexture: int {Original = 0, Working = 1, Display = 2}
}
