namespace AC.Applications.StruWalker.Controls
{
    using System;

    /// <summary>
    /// Data saved after a document in its file.
    /// </summary>
    [Serializable]
    public class AdditionalSerialisedData
    {
    }
}
