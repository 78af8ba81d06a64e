namespace AC.Applications.StruWalker.Controls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// A document of models, saved to a file.
    /// </summary>
    [Serializable]
    public class StruWalkerDocument
    {
        #region Variables
        private readonly List<StruWalkerModel> mModels = new List<StruWalkerModel>();
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StruWalkerDocument"/> class.
        /// </summary>
        /// <param name="type">The kind of document.</param>
        public StruWalkerDocument(DocumentType type)
        {
            Type = type;
        }
        #endregion //Constructors

        #region Enums
        /// <summary>
        /// The kinds of document.
        /// </summary>
        public enum DocumentType
        {
            /// <summary>
            /// A document for reviewing a building model.
            /// </summary>
            BIMReview
        }

        /// <summary>
        /// The formats a document is saved in.
        /// </summary>
        public enum FileFormat
        {
            /// <summary>
            /// .NET binary serialisation: the document, then the additional data.
            /// </summary>
            Serialised
        }
        #endregion //Enums

        #region Properties
        /// <summary>
        /// Gets the kind of document.
        /// </summary>
        public DocumentType Type { get; private set; }

        /// <summary>
        /// Gets the models.
        /// </summary>
        public IList<StruWalkerModel> Models
        {
            get
            {
                return mModels;
            }
        }
        #endregion //Properties

        #region Functions
        /// <summary>
        /// Adds a model.
        /// </summary>
        /// <param name="model">The model.</param>
        public void AddModel(StruWalkerModel model)
        {
            mModels.Add(model);
        }

        /// <summary>
        /// Saves the document and the additional data to a file, replacing any file there.
        /// </summary>
        /// <param name="fileName">The file.</param>
        /// <param name="format">The format.</param>
        /// <param name="additionalData">Data saved after the document.</param>
        public void SerializeToFile(string fileName, FileFormat format, AdditionalSerialisedData additionalData)
        {
            using (FileStream stream = File.Create(fileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                formatter.Serialize(stream, additionalData);
            }
        }
        #endregion //Functions
    }
}
