namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// The surface a face lies on.
    /// </summary>
    [Serializable]
    public abstract class Surface
    {
    }
}
