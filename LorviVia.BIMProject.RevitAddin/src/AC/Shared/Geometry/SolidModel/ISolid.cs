namespace AC.Shared.Geometry.SolidModel
{
    /// <summary>
    /// A solid body's geometry.
    /// </summary>
    public interface ISolid
    {
    }
}
