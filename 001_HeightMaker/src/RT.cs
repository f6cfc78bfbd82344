/*
 * Declares the RT enum with two values, prim and sec.
 */
namespace HeightMaker
{
    public enum RT
    {
        prim,sec
    }
}
