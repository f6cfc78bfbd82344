/*
 * Int-backed enum with four members numbered 0 to 3.
 */
namespace NormalMaker
{
    public enum RT: int {prim = 0, sec = 1, tri = 2, cetiri = 3}
}
