namespace AC.Applications.StruWalker.Controls
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A group of entities in a model, with attributes, under an optional parent assembly.
    /// </summary>
    [Serializable]
    public class Assembly : AttributedObject
    {
        #region Variables
        private readonly List<Entity> mEntities = new List<Entity>();
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Assembly"/> class.
        /// </summary>
        /// <param name="model">The model it belongs to.</param>
        public Assembly(StruWalkerModel model)
            : base(model)
        {
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the entities.
        /// </summary>
        public IList<Entity> Entities
        {
            get
            {
                return mEntities;
            }
        }

        /// <summary>
        /// Gets or sets the parent assembly, or null.
        /// </summary>
        public Assembly ParentAssembly { get; set; }
        #endregion //Properties

        #region Functions
        /// <summary>
        /// Adds an entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void AddEntity(Entity entity)
        {
            mEntities.Add(entity);
        }
        #endregion //Functions
    }
}
