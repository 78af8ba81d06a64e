namespace AC.Shared.Geometry
{
    using System;

    /// <summary>
    /// A 4 by 4 transformation matrix, with the translation in its last column.
    /// </summary>
    [Serializable]
    public class Matrix4
    {
        #region Variables
        private readonly double[,] mElements = new double[4, 4];
        #endregion //Variables

        #region Properties
        /// <summary>
        /// Gets a new identity matrix.
        /// </summary>
        public static Matrix4 Identity
        {
            get
            {
                Matrix4 identity = new Matrix4();
                for (int i = 0; i < 4; i++)
                {
                    identity.mElements[i, i] = 1;
                }

                return identity;
            }
        }

        /// <summary>
        /// Gets or sets the translation.
        /// </summary>
        public Vector3 Translation
        {
            get
            {
                return new Vector3(mElements[0, 3], mElements[1, 3], mElements[2, 3]);
            }

            set
            {
                mElements[0, 3] = value.X;
                mElements[1, 3] = value.Y;
                mElements[2, 3] = value.Z;
            }
        }
        #endregion //Properties
    }
}
