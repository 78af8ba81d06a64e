namespace AC.Applications.StruWalker.Controls
{
    using System;

    /// <summary>
    /// The name of an attribute and the type of its values.
    /// </summary>
    [Serializable]
    public class AttributeDefinition
    {
        #region Variables
        /// <summary>
        /// The assembly qualified name of the data type, since a Type itself is not serialisable.
        /// </summary>
        private readonly string mDataTypeName;

        /// <summary>
        /// The data type, resolved from its name once after the definition is read back.
        /// </summary>
        [NonSerialized]
        private Type mDataType;
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeDefinition"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataType">The type of its values.</param>
        public AttributeDefinition(string name, Type dataType)
        {
            Name = name;
            mDataType = dataType;
            mDataTypeName = dataType.AssemblyQualifiedName;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the type of its values.
        /// </summary>
        public Type DataType
        {
            get
            {
                if (mDataType == null)
                {
                    mDataType = Type.GetType(mDataTypeName, true);
                }

                return mDataType;
            }
        }
        #endregion //Properties
    }
}
