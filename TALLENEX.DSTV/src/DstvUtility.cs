using System;
using System.ComponentModel;
using System.Globalization;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// This class contains various utility functions
    /// </summary>
    public class DstvUtility
    {
        /// <summary>
        /// This enum indicates the symbol to be written against a dimension
        /// </summary>
        public enum NotchType
        {
            /// <summary>
            /// The space is a blank character in the notch column, so the line keeps its width.
            /// </summary>
            [Description(" ")]
            None,
            [Description("t")]
            Tangential,
            [Description("w")]
            WNotch
        }

        /// <summary>
        /// this enum indicates the profile
        /// </summary>
        public enum Shape
        {
            I,
            U,
            L,
            M,
            RO,
            RU,
            B,
            C,
            T,
            SO
        }

        /// <summary>
        /// this enum is used to decode power code
        /// </summary>
        public enum SLPowerCode
        {
            /// <summary>
            /// Full is an empty description, so it adds no character to the line.
            /// </summary>
            [Description("")]
            Full,
            [Description("z")]
            Reduced
        }

        /// <summary>
        /// This enum indicates the symbol to be written against a feature
        /// </summary>
        public enum StampCode
        {
            [Description("")]
            None,
            [Description("r")]
            TextFollow,
            [Description("z")]
            Force
        }

        /// <summary>
        /// This function converts a shape name to a DSTV shape
        /// </summary>
        /// <param name="strShape">The Strucad shape</param>
        /// <param name="dstvShape">the dstv shape</param>
        /// <returns>Whether the conversion was successful</returns>
        public static bool ConvertShapeToDstvShape(string strShape, out Shape dstvShape)
        {
            bool success = true;

            dstvShape = Shape.I;
            // The match ignores case. A null name throws here. Unknown names return false and
            // leave Shape.I.
            switch (strShape.ToUpper(CultureInfo.InvariantCulture))
            {
                case "UB":
                case "ASB":
                    dstvShape = Shape.I;
                    break;

                case "RSA":
                    dstvShape = Shape.L;
                    break;

                case "PFC":
                case "RSC":
                    dstvShape = Shape.U;
                    break;

                case "PLT":
                case "FLT":
                case "FLAT":
                    dstvShape = Shape.B;
                    break;

                case "CHS":
                    dstvShape = Shape.RO;
                    break;

                case "ROD":
                    dstvShape = Shape.RU;
                    break;

                case "SHS":
                case "RHS":
                    dstvShape = Shape.M;
                    break;
                case "TEE":
                    dstvShape = Shape.T;
                    break;
                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Converts a DSTV Shape to a strucad shape
        /// </summary>
        /// <param name="dstvShape">Shape as defined in dstvUtil.shape</param>
        /// <param name="shape">The Strucad shape name</param>
        /// <returns>Success</returns>
        public static bool ConvertDstvShapeToShape(Shape dstvShape, out string shape)
        {
            bool success = true;
            shape = string.Empty;
            switch (dstvShape)
            {
                case Shape.I:
                    shape = "UB";
                    break;

                case Shape.U:
                    shape = "PFC";
                    break;

                case Shape.L:
                    shape = "RSA";
                    break;

                //these are all hollow sections, have no idea which one it is
                case Shape.M:
                    // RHS and SHS both map to M, so reading M back always gives RHS.
                    shape = "RHS";
                    break;

                case Shape.RO:
                    shape = "CHS";
                    break;

                case Shape.RU:
                    shape = "ROD";
                    break;

                case Shape.B:
                    shape = "FLAT";
                    break;
                // C succeeds with an empty name.
                case Shape.C:
                    break;

                case Shape.T:
                    shape = "TEE";
                    break;
                // SO has no shape name, so the conversion fails.
                case Shape.SO:
                    success = false;

                    break;
                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// This function converts a Strucad stampCode to a DSTV stampCode
        /// </summary>
        /// <param name="strucadStampCode">The strucad stamp code</param>
        /// <param name="code">out parameter indicating what the code becomes</param>
        /// <returns>Whether the conversion was successfull</returns>
        public static bool ConvertStampCode(char strucadStampCode, out StampCode code)
        {
            bool success = true;

            code = StampCode.None;
            // Matching is case-sensitive; for example 'R' fails and leaves None.
            if (strucadStampCode == ' ')
            {
                code = StampCode.None;
            }
            else if (strucadStampCode == 'r')
            {
                code = StampCode.TextFollow;
            }
            else if (strucadStampCode == 'z')
            {
                code = StampCode.Force;
            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// converts a cross section code to dstv code
        /// </summary>
        /// <param name="shape">The strucad shape</param>
        /// <param name="dstvCode">the dstv code</param>
        /// <returns>whether the conversion was successfull</returns>
        public static bool ConvertToDSTVShapeCode(string shape, out string dstvCode)
        {
            bool success = true;
            dstvCode = string.Empty;
            // Unlike ConvertShapeToDstvShape, this match is case-sensitive, so "ub" fails.
            switch (shape)
            {
                case "UB":
                case "ASB":
                    dstvCode = "I";
                    break;

                case "RSA":
                    dstvCode = "L";
                    break;

                case "RSC":
                case "PFC":
                    dstvCode = "U";
                    break;

                case "FLAT":
                case "PLT":
                case "FLT":
                    dstvCode = "B";
                    break;

                case "TEE":
                    dstvCode = "T";
                    break;

                case "RHS":
                case "SHS":
                    dstvCode = "M";
                    break;

                case "CHS":
                    dstvCode = "RO";
                    break;

                case "ROD":
                    dstvCode = "RU";
                    break;

                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Converts a DSTV shape code to a strupro shape code
        /// </summary>
        /// <param name="dstvCode">a dstv shape code</param>
        /// <param name="shape">the matching strupro shape code</param>
        /// <returns>sucess</returns>
        public static bool ConvertFromDSTVShapeCode(string dstvCode, out string shape)
        {
            bool success = true;
            shape = string.Empty;
            switch (dstvCode.ToUpper(CultureInfo.InvariantCulture))
            {
                case "I":
                    shape = "UB";
                    break;

                case "L":
                    shape = "RSA";
                    break;

                case "U":
                    shape = "PFC";
                    break;

                case "B":
                    // B reads back as PLT, while ConvertDstvShapeToShape gives FLAT for the same
                    // section.
                    shape = "PLT";
                    break;

                case "T":
                    shape = "TEE";
                    break;

                case "RO":
                // Both RO and SU read back as CHS.
                case "SU":
                    shape = "CHS";
                    break;

                case "RU":
                    shape = "ROD";
                    break;

                case "M":
                    shape = "RHS";
                    break;

                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// This function checks whether the plate (given by position, shape and face)
        /// is a shared plate
        /// </summary>
        /// <param name="shape">DSTVshape</param>
        /// <param name="face">Face as defined in Strucad</param>
        /// <returns>true or false</returns>
        public static bool IsSharedPlate(Shape shape, Face face)
        {
            bool result = false;

            // Invalid faces and SO shapes are never shared.
            if (face == Face.Invalid)
            {
                result = false;
            }
            else if (shape == Shape.SO)
            {
                result = false;
            }
            else
            { 
                switch (face)
                {
                    // Top and bottom faces are shared for I, L, B, C, U and T.
                    case Face.Bf:
                    case Face.Tf:
                        switch (shape)
                        {
                            case DstvUtility.Shape.I:
                            case DstvUtility.Shape.L:
                            case DstvUtility.Shape.B:
                            case DstvUtility.Shape.C:
                            case DstvUtility.Shape.U:
                            case DstvUtility.Shape.T:
                                result = true;
                                break;

                            default:
                                result = false;
                                break;
                        }
                        break;

                    // Side faces are shared only for L, B and T.
                    case Face.Lhs:
                    case Face.Rhs:
                        switch (shape)
                        {
                            case DstvUtility.Shape.L:
                            case DstvUtility.Shape.B:
                            case DstvUtility.Shape.T:
                                result = true;
                                break;

                            default:
                                result = false;
                                break;
                        }
                        break;

                    default:
                        result = false;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// coverts a reference code to a dimension reference
        /// </summary>
        /// <param name="code">the DSTV reference code</param>
        /// <param name="dstvDimensionalReference">dimensional reference in the DSTV file</param>
        /// <returns>whether the conversion was successful</returns>
        public static bool ConvertReferenceCodeToDimensionalReference(char code, out DimensionReference dstvDimensionalReference)
        {
            bool success = true;
            dstvDimensionalReference = DimensionReference.Start;

            // Any code other than 'o', ' ', 's' or 'u', including upper case, fails and leaves
            // Start.
            if (code == 'o')
            {
                dstvDimensionalReference = DimensionReference.Axis;
            }
            else if (code == ' ')
            {
                dstvDimensionalReference = DimensionReference.Start;
            }
            else if (code == 's')
            {
                dstvDimensionalReference = DimensionReference.End;
            }
            else if (code == 'u')
            {
                dstvDimensionalReference = DimensionReference.AxisSquare;
            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// This function converts a power code to PowerCode
        /// </summary>
        /// <param name="code">the character code</param>
        /// <param name="powerCode">powerCode</param>
        public static void ConvertPowerCodeCharToPowerCode(char code, out SLPowerCode powerCode)
        {
            // Every other character, including a space, gives Full. There is no failure case.
            powerCode = SLPowerCode.Full;
            if (code == 'z')
            {
                powerCode = SLPowerCode.Reduced;
            }
        }

        /// <summary>
        /// This function gets the default stamping face for the different shapes.
        /// </summary>
        /// <param name="strShape">The Strucad shape name</param>
        /// <param name="stampFace">The default stamping face</param>
        /// <returns>Whether a default could be found for shape</returns>
        public static bool GetDefaultStampFace(string strShape, out Face stampFace)
        {
            bool success = true;

            stampFace = Face.Invalid;
            // Both tubes and rods default to the Lhs face; only flats and plates default to the
            // Web face.
            switch (strShape.ToUpper(CultureInfo.InvariantCulture))
            {
                case "UB":
                case "ASB":
                case "RSA":
                case "PFC":
                case "RSC":
                case "ROD":
                case "CHS":
                case "SHS":
                case "RHS":
                case "TEE":
                    stampFace = Face.Lhs;
                    break;

                case "PLT":
                case "FLT":
                case "FLAT":
                    stampFace = Face.Web;
                    break;

                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Converts a notchCode to notchType
        /// </summary>
        /// <param name="notchCharacter">The IDF notch code</param>
        /// <param name="notch">The notch</param>
        /// <returns>Success</returns>
        public static bool ConvertNotch(char notchCharacter, out NotchType notch)
        {
            bool success = true;

            notch = NotchType.None;
            if (notchCharacter == ' ')
            {
                notch = NotchType.None;
            }
            else if (notchCharacter == 't')
            {
                notch = NotchType.Tangential;
            }
            else if (notchCharacter == 'w')
            {
                notch = NotchType.WNotch;
            }
            else
            {
                success=false;
            }
            return success;
        }

        /// <summary>
        /// Converts a DSTV profile to a Shape
        /// </summary>
        /// <param name="shapeCode">a dstv profile type</param>
        /// <param name="shapeProfile">the shape enum representation</param>
        /// <returns>success</returns>
        public static bool ConvertProfileCode(string shapeCode, out Shape shapeProfile)
        {
            bool success = true;
            shapeProfile = Shape.I;
            // The value is upper-cased, so the match ignores case. SO has no code here.
            string upperShapeCode = shapeCode.ToUpper(CultureInfo.InvariantCulture);
            if (upperShapeCode.Equals("I"))
            {
                shapeProfile = Shape.I;
            }
            else if (upperShapeCode.Equals("B"))
            {
                shapeProfile = Shape.B;
            }
            else if (upperShapeCode.Equals("L"))
            {
                shapeProfile = Shape.L;
            }
            else if (upperShapeCode.Equals("U"))
            {
                shapeProfile = Shape.U;
            }
            else if (upperShapeCode.Equals("RO"))
            {
                shapeProfile = Shape.RO;
            }
            else if (upperShapeCode.Equals("RU"))
            {
                shapeProfile = Shape.RU;
            }
            else if (upperShapeCode.Equals("M"))
            {
                shapeProfile = Shape.M;
            }
            else if (upperShapeCode.Equals("C"))
            {
                shapeProfile = Shape.C;
            }
            else if (upperShapeCode.Equals("T"))
            {
                shapeProfile = Shape.T;
            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Converts a dstv hole code to a hole type
        /// </summary>
        /// <param name="holeCode">the hole code</param>
        /// <param name="holeType">the hole type</param>
        /// <returns>success</returns>
        public static bool ConvertHoleCodeToHoleType(char holeCode, out DstvHole.HoleType holeType)
        {
            bool success = true;
            // The match is case-sensitive and ' ' means a normal hole. Anything else fails and
            // leaves Normal.
            holeType = DstvHole.HoleType.Normal;

            if (holeCode.Equals('g'))
            {
                holeType = DstvHole.HoleType.RightThreaded;
            }
            else if (holeCode.Equals('l'))
            {
                holeType = DstvHole.HoleType.LeftThreaded;
            }
            else if (holeCode.Equals('s'))
            {
                holeType = DstvHole.HoleType.Countersunk;
            }
            else if (holeCode.Equals('m'))
            {
                holeType = DstvHole.HoleType.Mark;
            }
            else if (holeCode.Equals(' '))
            {
                holeType = DstvHole.HoleType.Normal;
            }
            else
            {
                success = false;
            }
            return success;
        }
    }
}
