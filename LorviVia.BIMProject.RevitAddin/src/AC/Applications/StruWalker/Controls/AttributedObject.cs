namespace AC.Applications.StruWalker.Controls
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A part of a model that carries named attribute values: the base of entities and
    /// assemblies.
    /// </summary>
    [Serializable]
    public abstract class AttributedObject
    {
        #region Variables
        private readonly Dictionary<string, object> mAttributes = new Dictionary<string, object>();
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AttributedObject"/> class.
        /// </summary>
        /// <param name="model">The model it belongs to.</param>
        protected AttributedObject(StruWalkerModel model)
        {
            Model = model;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the model it belongs to.
        /// </summary>
        public StruWalkerModel Model { get; private set; }
        #endregion //Properties

        #region Functions
        /// <summary>
        /// Sets an attribute, replacing any value of that name.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void SetAttribute<T>(string name, T value)
        {
            mAttributes[name] = value;
        }

        /// <summary>
        /// Gets an attribute.
        /// </summary>
        /// <typeparam name="T">The type wanted; object takes any value.</typeparam>
        /// <param name="name">The name.</param>
        /// <param name="value">The value, or default(T) when there is none of that type.</param>
        /// <returns>True when a value of type T is set under the name.</returns>
        public bool GetAttribute<T>(string name, out T value)
        {
            object stored;
            if (mAttributes.TryGetValue(name, out stored) && (stored is T || typeof(T) == typeof(object)))
            {
                value = (T)stored;
                return true;
            }

            value = default(T);
            return false;
        }
        #endregion //Functions
    }
}
