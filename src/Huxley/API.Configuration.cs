namespace VALNEVIK.Huxley.API.Configuration
{
    /// <summary>
    /// The region whose rules the product follows.
    /// </summary>
    public enum ComplianceRegion
    {
        Australian
    }
}
