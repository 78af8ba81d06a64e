/*
 * Read-only GUID holders for the weld and layout marking comment blocks; the comment block parser
 * builds one only when every required GUID line parses, and the writer reads these properties back
 * to emit the GUID lines after the begin boundary.
 */
using System;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// The weld marking block's begin boundary is followed by three GUID lines: weld, primary and
    /// secondary.
    /// </summary>
    public class DstvCommentWeldMarkingData
    {
        private Guid mWeldGuid = Guid.Empty;
        private Guid mPrimaryGuid = Guid.Empty;
        private Guid mSecondaryGuid = Guid.Empty;

        public DstvCommentWeldMarkingData(Guid weldGuid, Guid primaryGuid, Guid secondaryGuid)
        {
            this.mWeldGuid = weldGuid;
            this.mPrimaryGuid = primaryGuid;
            this.mSecondaryGuid = secondaryGuid;
        }

        public Guid WeldGuid { get { return this.mWeldGuid; } }
        public Guid PrimaryGuid { get { return this.mPrimaryGuid; } }
        public Guid SecondaryGuid { get { return this.mSecondaryGuid; } }
    }

    /// <summary>
    /// The layout marking block has no weld GUID, so only two GUID lines follow its begin boundary.
    /// </summary>
    public class DstvCommentLayoutMarkingData
    {
        private Guid mPrimaryGuid = Guid.Empty;
        private Guid mSecondaryGuid = Guid.Empty;

        public DstvCommentLayoutMarkingData(Guid primaryGuid, Guid secondaryGuid)
        {
            this.mPrimaryGuid = primaryGuid;
            this.mSecondaryGuid = secondaryGuid;
        }

        public Guid PrimaryGuid { get { return this.mPrimaryGuid; } }
        public Guid SecondaryGuid { get { return this.mSecondaryGuid; } }
    }
}
