namespace TALLENEX.StruCam
{
    using System.ComponentModel;

    /// <summary>
    /// The faces of a profile: the source model's faces first, then the four DSTV faces, which
    /// alone carry the face letter written to a DSTV file.
    /// </summary>
    public enum Face
    {
        /// <summary>
        /// No face. It is the default value.
        /// </summary>
        Invalid,

        /// <summary>
        /// The web of the source model.
        /// </summary>
        Web,

        /// <summary>
        /// The top flange of the source model.
        /// </summary>
        Tf,

        /// <summary>
        /// The bottom flange of the source model.
        /// </summary>
        Bf,

        /// <summary>
        /// The left hand side of the source model.
        /// </summary>
        Lhs,

        /// <summary>
        /// The right hand side of the source model.
        /// </summary>
        Rhs,

        /// <summary>
        /// The DSTV front face: v.
        /// </summary>
        [Description("v")]
        Fabout,

        /// <summary>
        /// The DSTV top face: o.
        /// </summary>
        [Description("o")]
        Fcaboutup,

        /// <summary>
        /// The DSTV rear face: h.
        /// </summary>
        [Description("h")]
        Fcaboutleft,

        /// <summary>
        /// The DSTV bottom face: u.
        /// </summary>
        [Description("u")]
        Fcaboutdown
    }
}
