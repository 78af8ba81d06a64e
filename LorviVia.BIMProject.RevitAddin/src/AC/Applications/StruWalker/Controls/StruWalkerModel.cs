namespace AC.Applications.StruWalker.Controls
{
    using System;
    using System.Collections.Generic;

    using AC.Shared.Geometry;

    /// <summary>
    /// A model of entities and assemblies, with the definitions of their attributes.
    /// </summary>
    [Serializable]
    public class StruWalkerModel
    {
        #region Variables
        private readonly List<Entity> mEntities = new List<Entity>();
        private readonly List<Assembly> mAssemblies = new List<Assembly>();
        private readonly Dictionary<string, AttributeDefinition> mAttributeDefinitions = new Dictionary<string, AttributeDefinition>();
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StruWalkerModel"/> class.
        /// </summary>
        /// <param name="source">The program the model comes from.</param>
        public StruWalkerModel(ModelSource source)
        {
            Source = source;
            ModelScale = Vector3.One;
        }
        #endregion //Constructors

        #region Enums
        /// <summary>
        /// The programs a model comes from.
        /// </summary>
        public enum ModelSource
        {
            /// <summary>
            /// A building model exported from Revit.
            /// </summary>
            Revit
        }
        #endregion //Enums

        #region Properties
        /// <summary>
        /// Gets the program the model comes from.
        /// </summary>
        public ModelSource Source { get; private set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the scale from model units to millimetres on each axis.
        /// </summary>
        public Vector3 ModelScale { get; set; }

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
        /// Gets the assemblies.
        /// </summary>
        public IList<Assembly> Assemblies
        {
            get
            {
                return mAssemblies;
            }
        }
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

        /// <summary>
        /// Adds an assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public void AddAssembly(Assembly assembly)
        {
            mAssemblies.Add(assembly);
        }

        /// <summary>
        /// Defines an attribute, replacing any definition of that name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataType">The type of its values.</param>
        /// <returns>The new definition.</returns>
        public AttributeDefinition AddAttributeDefinition(string name, Type dataType)
        {
            AttributeDefinition definition = new AttributeDefinition(name, dataType);
            mAttributeDefinitions[name] = definition;
            return definition;
        }

        /// <summary>
        /// The definition of an attribute.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The definition, or null for an unknown name.</returns>
        public AttributeDefinition GetAttributeDefinition(string name)
        {
            AttributeDefinition definition;
            return mAttributeDefinitions.TryGetValue(name, out definition) ? definition : null;
        }
        #endregion //Functions
    }
}
