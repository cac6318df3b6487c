/*
 * Maps between an int mode and its entry in StaticData.ModeList, using the list position as the
 * mode.
 */
using System;
using System.Linq;
using IxvoDor.ViewModel;


namespace IxvoDor.Utility
{
    public static class Helper
    {
        /// <summary>
        /// A negative or too-large mode gives an empty string instead of throwing.
        /// </summary>
        public static string ConvertModeToString(int mode)
        {
            if (mode < 0 || mode >= StaticData.ModeList.Count)
                return string.Empty;

            string modeString = StaticData.ModeList[mode];
            return modeString;
        }

        /// <summary>
        /// Linear search with ==. If nothing matches, null included, the result is 0, the same as
        /// for the first entry. Example: with a list "A","B", the string "B" gives 1 and "C" gives
        /// 0.
        /// </summary>
        public static int ConvertStringToMode(string modeString)
        {
            int mode = 0;

            foreach (string str in StaticData.ModeList)
            {
                if (str == modeString)
                    return mode;

                mode++;
            }

            return 0;
        }
    }
}
