/*
 * Contract that runs a mail merge over data records with given job settings and reports success as
 * a boolean, and that also supplies job settings.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    public interface IMailMergeProvider
    {
        bool PerformMailMerge(IEnumerable<IMailMergeData> mailMergeData, IMailMergeJobSetting mailMergeSetting);

        IMailMergeJobSetting GetMailMergeJobSetting();
    }
}
