namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    /// <summary>
    /// A record handed in for a merge; its properties carrying MailMergeFieldFormat are exported.
    /// </summary>
    public interface IMailMergeData
    {
    }
}
