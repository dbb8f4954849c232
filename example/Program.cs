/*
 * Runs the library end to end on sample data. Two merge records are exported, first as CSV and
 * then as tab-separated text. A SynchroniseCards over the contacts folder of ApplicationClass then
 * creates a "Customers" folder, adds a company card and a person card, and prints the log string
 * of the contact fetched back for each card. The company's shared address is then edited, and the
 * conflict check is printed before and after the card is updated. The e-mail client check closes
 * the run.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.MsOffice.Integration;
using VALNEVIK.Huxley.MsOffice.Integration.ExOutlook;
using VALNEVIK.Huxley.MsOffice.Integration.MailMerge;
using VALNEVIK.Huxley.MsOffice.Integration.OutlookEmail;
using VALNEVIK.Huxley.MsOffice.Integration.OutlookSync;
using VALNEVIK.Huxley.UI.API.Base;

namespace Example
{
    // A caller's part: merge records, cards with their addresses, the tags and the product profile.
    public class Letter : IMailMergeData
    {
        [MailMergeFieldFormat("Customer")]
        public string Name { get; set; }

        /// <summary>
        /// yyyy-MM-dd is a standard .NET custom date pattern; applied to the first record's DueDate
        /// it gives 2026-01-31.
        /// </summary>
        [MailMergeFieldFormat("Due", "yyyy-MM-dd")]
        public DateTime DueDate { get; set; }
    }

    /// <summary>
    /// Settable implementation of ICard. Its three collections start empty, so a card built without
    /// tags, addresses or custom fields has empty rather than null collections.
    /// </summary>
    public class Card : ICard
    {
        public int Id { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string CompanyName { get; set; }
        public string Notes { get; set; }
        public bool IsIndividual { get; set; }
        public CardType Type { get; set; }
        public IList<int> Tags { get; set; } = new List<int>();
        /// <summary>
        /// The company card below fills this through a collection initializer, which calls Add on
        /// this default dictionary instead of replacing it.
        /// </summary>
        public IDictionary<int, IAddress> Addresses { get; set; } = new Dictionary<int, IAddress>();
        public IEnumerable<ICardCustomFieldValue> CustomFieldValues { get; set; } = new ICardCustomFieldValue[0];
    }

    public class Address : IAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone01 { get; set; }
        public string Phone02 { get; set; }
        public string Phone03 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public string ContactName { get; set; }
        public string Salutation { get; set; }
    }

    /// <summary>
    /// Tag service that always returns no tags, so the synchroniser is given an empty tag list.
    /// </summary>
    public class Tags : ITagService
    {
        public IEnumerable<ITag> GetAllItems()
        {
            return new ITag[0];
        }
    }

    public class Profile : IUIProductProfile
    {
        public ComplianceRegion ComplianceRegion { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            // These two records feed both exports below, so the CSV and tab outputs hold the same
            // two rows in this order.
            Letter[] letters =
            {
                new Letter { Name = "Acme Pty", DueDate = new DateTime(2026, 1, 31) },
                new Letter { Name = "Ann Lee", DueDate = new DateTime(2026, 2, 28) }
            };
            Console.Write(OfficeAutomationFactory.CreateDataExtractor(DataExportType.CSV, letters).GetFormattedData());
            Console.Write(OfficeAutomationFactory.CreateDataExtractor(DataExportType.Tab, letters).GetFormattedData());

            // The Outlook stand-in from stubs/: Outlook itself can't be reached without COM.
            MAPIFolder contacts = new ApplicationClass().GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            // The profile sets ComplianceRegion to Australian, the only member that enum declares.
            // The contacts folder is wrapped in ExMAPIFolder before it is handed over.
            SynchroniseCards sync = new SynchroniseCards(new Profile { ComplianceRegion = ComplianceRegion.Australian }, new ExMAPIFolder(contacts));
            // Set before any card is added or fetched.
            sync.IntTagService = new Tags();
            // Every later call passes this same folder name.
            sync.CreateOutlookFolder("Customers");
            Address address = new Address { Street = "1 Main St", City = "Sydney", Email = "info@acme.example" };
            Card company = new Card { Id = 1, Identifier = "ACME", CompanyName = "Acme Pty", Type = CardType.Customer, Addresses = { { 0, address } } };
            // Following ICard, Name holds the last name and Name2 the first name. This card has no
            // addresses and is marked as an individual.
            Card person = new Card { Id = 2, Identifier = "LEE", Name = "Lee", Name2 = "Ann", IsIndividual = true, Type = CardType.Person };
            foreach (Card card in new[] { company, person })
            {
                sync.AddCardToOutlook(card, "Customers");
                // The contact is looked up again by the same card and folder name, and its log
                // string is printed.
                Console.WriteLine(sync.GenLogString(sync.GetContactItem(card, "Customers")));
            }

            // This address object is the one stored under key 0 in company.Addresses, so this line
            // changes the card's data directly.
            address.City = "Melbourne";
            // The same check runs on each side of UpdateCardToOutlook, so the two printed lines
            // show its effect on the company's contact.
            Console.WriteLine("Conflict before update: " + sync.IsConflict(company, sync.GetContactItem(company, "Customers")));
            sync.UpdateCardToOutlook(company, "Customers");
            Console.WriteLine("Conflict after update: " + sync.IsConflict(company, sync.GetContactItem(company, "Customers")));

            Console.WriteLine("E-mail client available: " + new OutlookEmailProvider().CheckEmailClient());
        }
    }
}
