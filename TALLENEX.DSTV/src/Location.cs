namespace TALLENEX.DSTV
{
    using System;

    using TALLENEX.StruCam;

    /// <summary>
    /// Location of an item (the KO, Hole or Stamp is what is considered as 'The' item Here.
    /// </summary>
    [Serializable]
    public class Location
    {
        #region Constants and Fields

        /// <summary>
        /// Attributes backing the properties of Location class.
        /// </summary>
        private double mX;
        private double mY;
        private Face mFace;
        private DimensionReference mDimensionReference;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the Location class.
        /// </summary>
        public Location()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the x coordinate for this item.
        /// </summary>
        public double X
        {
            get
            {
                return mX;
            }

            set
            {
                mX = value;
            }
        }

        /// <summary>
        /// Gets or sets the y coordinate for this item.
        /// </summary>
        public double Y
        {
            get
            {
                return mY;
            }

            set
            {
                mY = value;
            }
        }

        /// <summary>
        /// Gets or sets the face of this item.
        /// </summary>
        public Face Face
        {
            get
            {
                return mFace;
            }

            set
            {
                mFace = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the dimension reference is top left or bottom right.
        /// </summary>
        public DimensionReference DimensionReference
        {
            get
            {
                return mDimensionReference;
            }

            set
            {
                mDimensionReference = value;
            }
        }

        #endregion
    }
}
