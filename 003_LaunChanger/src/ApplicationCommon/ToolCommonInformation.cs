/*
 * Plain data holder: public fields with empty-string defaults and no methods, filled and read
 * elsewhere.
 */
using System;

namespace ApplicationCommon
{
    public class ToolCommonInformation
    {
        public Int32 iCurrentID;
        public Int32 iNumber;
        public bool bExecuteOnce;
        public string strStartingType = "";
        public string strCreateIniFile = "";
        public string strToolTipType = "";
    }
}
