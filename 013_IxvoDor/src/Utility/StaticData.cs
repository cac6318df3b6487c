/*
 * Holds the channel mode strings offered for selection. The six-entry list is built on the first
 * read of ModeList, and every later read returns that same instance, which all callers share.
 */
using System.Collections.Generic;

namespace IxvoDor.Utility
{
    public static class StaticData
    {
        private static IList<string> _modeList = null;
        public static IList<string> ModeList
        {
            get
            {
                if (_modeList == null)
                {
                    _modeList = new List<string>()
                    {
                        "CH1:16 CH2:16 CH3:16 CH4:16",
                        "CH1:32 CH2:------ CH3:16 CH4:16",
                        "CH1:32 CH2:------ CH3:32 CH4:------",
                        "CH1:16 CH2:------ CH3:------ CH4:------",
                        "CH1:32 CH2:------ CH3:------ CH4:------",
                        "CH1:32 CH2:32 CH3:32 CH4:32"
                    };                    
                }
                return _modeList;
            }
        }
    }
}
