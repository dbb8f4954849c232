using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace VALNEVIK.Huxley.API.Entities.Notification
{
    /// <summary>
    /// The kind of document an e-mail is sent for.
    /// </summary>
    public enum EmailResourceType
    {
    }

    public interface IAttachmentContent
    {
        /// <summary>
        /// Path of the file to attach.
        /// </summary>
        string ContentLocation { get; }
    }
}

namespace VALNEVIK.Huxley.API.Entities.Notification.ExtensionMethods
{
    public static class EmailUtility
    {
        private static readonly Regex EmailAddressPattern = new Regex(@"^[^@\s;]+@[^@\s;]+\.[^@\s;]+$");

        /// <summary>
        /// Checks each address of a list separated by ';': one result per address, holding whether
        /// it is valid and the address. An empty or blank list gives one invalid result.
        /// </summary>
        public static IEnumerable<Tuple<bool, string>> ValidateEmailAdresses(this string emailAddresses)
        {
            if (string.IsNullOrWhiteSpace(emailAddresses))
                return new[] { Tuple.Create(false, emailAddresses) };

            return emailAddresses.Split(';')
                .Select(address => address.Trim())
                .Select(address => Tuple.Create(EmailAddressPattern.IsMatch(address), address))
                .ToList();
        }
    }
}
