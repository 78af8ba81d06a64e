/*
 * Checks the static DstvUtility lookups that map between shape names, DSTV shape values, shape
 * codes and the single-character codes for stamps, references, power, notches and holes. Each test
 * calls a converter with an out argument and checks the returned flag and the value left in the
 * out argument, including what a failed lookup leaves there. The last test checks which shape and
 * face pairs count as shared plates, and which face a shape name stamps on by default.
 */
namespace Tests.Dstv
{
    using TALLENEX.DSTV;
    using TALLENEX.StruCam;

    using Xunit;

    /// <summary>
    /// DstvUtility's conversions and checks.
    /// </summary>
    public class DstvUtilityTests
    {
        #region Tests

        /// <summary>
        /// Shape names convert to DSTV shapes and codes and back; unknown names fail.
        /// </summary>
        [Fact]
        public void ShapesConvertBothWays()
        {
            DstvUtility.Shape shape;
            Assert.True(DstvUtility.ConvertShapeToDstvShape("rhs", out shape));
            Assert.Equal(DstvUtility.Shape.M, shape);
            Assert.False(DstvUtility.ConvertShapeToDstvShape("HEA", out shape));
            Assert.Equal(DstvUtility.Shape.I, shape);

            string name;
            Assert.True(DstvUtility.ConvertDstvShapeToShape(DstvUtility.Shape.B, out name));
            Assert.Equal("FLAT", name);
            // C is a known shape with no name of its own: the call succeeds and hands back an
            // empty string, while SO fails outright.
            Assert.True(DstvUtility.ConvertDstvShapeToShape(DstvUtility.Shape.C, out name));
            Assert.Equal(string.Empty, name);
            Assert.False(DstvUtility.ConvertDstvShapeToShape(DstvUtility.Shape.SO, out name));

            string code;
            // "PFC" gives "U" but "pfc" fails, so the code lookup is case sensitive, whereas the
            // reverse lookup accepts lowercase "su".
            Assert.True(DstvUtility.ConvertToDSTVShapeCode("PFC", out code));
            Assert.Equal("U", code);
            Assert.False(DstvUtility.ConvertToDSTVShapeCode("pfc", out code));
            Assert.True(DstvUtility.ConvertFromDSTVShapeCode("su", out name));
            Assert.Equal("CHS", name);
            Assert.False(DstvUtility.ConvertFromDSTVShapeCode("X", out name));

            Assert.True(DstvUtility.ConvertProfileCode("ru", out shape));
            Assert.Equal(DstvUtility.Shape.RU, shape);
            Assert.False(DstvUtility.ConvertProfileCode("SO", out shape));
        }

        /// <summary>
        /// The single character codes convert case-sensitively; an unknown code fails and leaves
        /// the default.
        /// </summary>
        [Fact]
        public void CodesConvertCaseSensitively()
        {
            DstvUtility.StampCode stamp;
            Assert.True(DstvUtility.ConvertStampCode('z', out stamp));
            Assert.Equal(DstvUtility.StampCode.Force, stamp);
            // Lowercase 'z' is Force; uppercase 'R' fails and the out value falls back to None.
            Assert.False(DstvUtility.ConvertStampCode('R', out stamp));
            Assert.Equal(DstvUtility.StampCode.None, stamp);

            DimensionReference reference;
            Assert.True(DstvUtility.ConvertReferenceCodeToDimensionalReference('s', out reference));
            Assert.Equal(DimensionReference.End, reference);
            // 's' maps to End but 'S' fails and leaves Start, so a wrong-case code reads as the
            // start reference unless the flag is checked.
            Assert.False(DstvUtility.ConvertReferenceCodeToDimensionalReference('S', out reference));
            Assert.Equal(DimensionReference.Start, reference);

            DstvUtility.SLPowerCode power;
            // The return value of the power conversion is not asserted; only the out value is
            // checked, with 'z' selecting Reduced and a blank character giving Full.
            DstvUtility.ConvertPowerCodeCharToPowerCode('z', out power);
            Assert.Equal(DstvUtility.SLPowerCode.Reduced, power);
            DstvUtility.ConvertPowerCodeCharToPowerCode(' ', out power);
            Assert.Equal(DstvUtility.SLPowerCode.Full, power);

            DstvUtility.NotchType notch;
            Assert.True(DstvUtility.ConvertNotch('w', out notch));
            Assert.Equal(DstvUtility.NotchType.WNotch, notch);
            Assert.False(DstvUtility.ConvertNotch('x', out notch));

            DstvHole.HoleType hole;
            Assert.True(DstvUtility.ConvertHoleCodeToHoleType('s', out hole));
            Assert.Equal(DstvHole.HoleType.Countersunk, hole);
            Assert.False(DstvUtility.ConvertHoleCodeToHoleType('G', out hole));
            Assert.Equal(DstvHole.HoleType.Normal, hole);
        }

        /// <summary>
        /// Flanges are shared plates of open sections, sides only of L, B and T; the default stamp
        /// face depends on the shape name.
        /// </summary>
        [Fact]
        public void SharedPlatesAndStampFacesFollowTheShape()
        {
            // U shares its top flange and T its right side; M's bottom flange, I's left side, L's
            // web, any face of SO and the Invalid face are all refused.
            Assert.True(DstvUtility.IsSharedPlate(DstvUtility.Shape.U, Face.Tf));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.M, Face.Bf));
            Assert.True(DstvUtility.IsSharedPlate(DstvUtility.Shape.T, Face.Rhs));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.I, Face.Lhs));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.L, Face.Web));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.SO, Face.Tf));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.L, Face.Invalid));

            Face face;
            // "chs" stamps on Lhs and "PLT" on Web; an unknown name such as "HEA" fails and leaves
            // Invalid.
            Assert.True(DstvUtility.GetDefaultStampFace("chs", out face));
            Assert.Equal(Face.Lhs, face);
            Assert.True(DstvUtility.GetDefaultStampFace("PLT", out face));
            Assert.Equal(Face.Web, face);
            Assert.False(DstvUtility.GetDefaultStampFace("HEA", out face));
            Assert.Equal(Face.Invalid, face);
        }

        #endregion
    }
}
