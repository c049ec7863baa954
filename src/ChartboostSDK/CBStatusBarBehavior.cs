/*
 * Three status bar behaviors, stored as ints zero through two.
 */
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior : int
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2,
    }
}
