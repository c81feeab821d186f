/*****************************************************************
 * Stand-in for the maker's licence check (PrinoVex.Gadgets.Util),
 * which can't be had here. It always answers the trial version:
 * no key, setting, switch, environment variable or date makes
 * IsFullVersion answer true.
 *****************************************************************/
namespace PrinoVex.Gadgets
{
    public static class Util
    {
        /// <summary>
        /// Tells whether the full version is licensed; always false here, the trial version
        /// </summary>
        public static bool IsFullVersion()
        {
            return false;
        }
    }
}
