using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.Notification;

namespace VALNEVIK.Huxley.UI.API.Base
{
    /// <summary>
    /// The profile of the running product.
    /// </summary>
    public interface IUIProductProfile
    {
        ComplianceRegion ComplianceRegion { get; }
    }

    /// <summary>
    /// Sends e-mail through the mail client installed on this computer.
    /// </summary>
    public interface INativeEmailProvider
    {
        bool SendMessage(string emailAddresses, string subject, string body, EmailResourceType resourceType, string documentNumber
            , IEnumerable<IAttachmentContent> attachments);

        bool CheckEmailClient();
    }
}
