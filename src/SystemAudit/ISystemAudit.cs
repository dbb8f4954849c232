/*
 * Contract with a single check that reports whether the Outlook version is valid.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.SystemAudit
{
    public interface ISystemAudit
    {
        bool IsOutlookVersionValid();
    }
}
