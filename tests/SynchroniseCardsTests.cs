/*
 * Exercises card synchronisation against an Outlook contacts folder. Each test builds a
 * SynchroniseCards over the default contacts folder and usually creates a subfolder, then adds
 * cards and reads contacts back to check their fields, the matching rules and conflict detection.
 * A sync is given a profile for its compliance region, the wrapped folder and a tag service;
 * payroll services and custom-field settings are set only where a test needs them. The expected
 * counts and orders assume each test starts with no subfolders or contacts.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Office.Interop.Outlook;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.MsOffice.Integration.ExOutlook;
using VALNEVIK.Huxley.MsOffice.Integration.OutlookSync;
using Xunit;

namespace VALNEVIK.Huxley.MsOffice.Integration.Tests
{
    public class SynchroniseCardsTests
    {
        private const string Folder = "Customers";
        /// <summary>
        /// xUnit creates a new instance of this class for each test, so each test gets its own
        /// application object and folder reference.
        /// </summary>
        private readonly ApplicationClass _outlook = new ApplicationClass();
        private readonly MAPIFolder _contacts;

        public SynchroniseCardsTests()
        {
            _contacts = _outlook.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderContacts);
        }

        private SynchroniseCards NewSync(ComplianceRegion region = ComplianceRegion.Australian)
        {
            // The region defaults to Australian, which decides whether payroll details reach
            // employee contacts.
            SynchroniseCards sync = new SynchroniseCards(new Profile { ComplianceRegion = region }, new ExMAPIFolder(_contacts));
            // The tag service supplies the tag names that go into the Categories field.
            sync.IntTagService = new TagService();
            return sync;
        }

        private SynchroniseCards SyncWithFolder()
        {
            SynchroniseCards sync = NewSync();
            sync.CreateOutlookFolder(Folder);
            return sync;
        }

        private static Card Company()
        {
            // Tag 1 is the system tag named VIP in TagService, and the address under key 0 fills
            // the business fields.
            return new Card
            {
                Id = 7, Identifier = "C-7", CompanyName = "Acme Pty", Type = CardType.Customer, Tags = { 1 },
                Addresses = { { 0, new Address { Street = "1 Main St", City = "Sydney", Phone01 = "02 9999 1111", Email = "info@acme.test", ContactName = "Jo Smith" } } }
            };
        }

        private static Card Person()
        {
            // Name is the last name and Name2 the first name, as the asserts on the contact show.
            return new Card { Id = 12, Identifier = "P-12", Name = "Lee", Name2 = "Ann", IsIndividual = true, Type = CardType.Person };
        }

        private static Card Employee()
        {
            // Phone02 of the first address is expected in the second home phone field.
            return new Card
            {
                Id = 30, Identifier = "E-30", Name = "Lee", Name2 = "Ann", IsIndividual = true, Type = CardType.Employee,
                Addresses = { { 0, new Address { Street = "2 Home Rd", Phone01 = "111", Phone02 = "222" } }, { 1, new Address { Street = "3 Other Ave", City = "Perth" } } }
            };
        }

        [Fact]
        public void CardsAreAddedFoundAndUpdatedInANewFolder()
        {
            SynchroniseCards sync = NewSync();
            sync.CreateOutlookFolder(Folder);
            Assert.True(sync.FolderExists(Folder));
            Card company = Company();
            Card person = Person();
            sync.AddCardToOutlook(company, Folder);
            sync.AddCardToOutlook(person, Folder);

            Assert.True(sync.ItemExists(company, Folder));
            Assert.True(sync.ItemExists(person, Folder));
            IExContactItem contact = sync.GetContactItem(company, Folder);
            Assert.Equal("Acme Pty", contact.CompanyName);
            Assert.Equal("1 Main St", contact.BusinessAddressStreet);
            // CustomerID holds the card Id as text, User1 holds its Identifier and User2 holds the
            // Outlook name of its card type.
            Assert.Equal("7", contact.CustomerID);
            Assert.Equal("C-7", contact.User1);
            Assert.Equal("CUSTTYPE", contact.User2);
            Assert.Equal("ACM007", contact.User3);
            // Categories joins the card type name with the names of the card's system tags, in
            // that order.
            Assert.Equal("Customer,VIP", contact.Categories);
            // The display name is the address contact name followed by the email in brackets.
            Assert.Equal("Jo Smith (info@acme.test)", contact.Email1DisplayName);
            IExContactItem personContact = sync.GetContactItem(person, Folder);
            Assert.Equal("Lee", personContact.LastName);
            Assert.Equal("Ann", personContact.FirstName);
            // The log string lists the Id, Name and Name2, two empty fields, the card type and the
            // Identifier, separated by commas.
            Assert.Equal("12,Lee,Ann,,,Person,P-12", sync.GenLogString(person));

            ((Address)company.Addresses[0]).City = "Melbourne";
            // The city change on the card is detected against the contact read before it, so
            // IsConflict compares the card's current values with the saved contact.
            Assert.True(sync.IsConflict(company, contact));
            sync.UpdateCardToOutlook(company, Folder);
            contact = sync.GetContactItem(company, Folder);
            Assert.Equal("Melbourne", contact.BusinessAddressCity);
            Assert.False(sync.IsConflict(company, contact));
        }

        [Fact]
        public void ContactsAreMatchedByIdThenIdentifierThenNameOrCompany()
        {
            SynchroniseCards sync = SyncWithFolder();
            // Identifiers equal to DefaultCardIdentifier are not used for matching, as the null
            // lookup below shows for a card that carries it.
            sync.DefaultCardIdentifier = "*None";
            sync.AddCardToOutlook(Company(), Folder);
            sync.AddCardToOutlook(Person(), Folder);
            sync.AddCardToOutlook(new Card { Id = 20, Identifier = "*None", CompanyName = "Default Ltd" }, Folder);
            // Shares a company name with the first card but has its own Id, so the lookups can
            // show that an Id wins and that company matching takes the earliest contact.
            sync.AddCardToOutlook(new Card { Id = 40, Identifier = "C-40", CompanyName = "Acme Pty" }, Folder);

            // A matching Id finds the contact even though the company name differs.
            Assert.Equal("Acme Pty", sync.GetContactItem(new Card { Id = 7, CompanyName = "Other" }, Folder).CompanyName);
            // With no Id match, the Identifier decides.
            Assert.Equal("Lee", sync.GetContactItem(new Card { Id = 99, Identifier = "P-12", CompanyName = "Other" }, Folder).LastName);
            // The Identifier equals the default one and is skipped, and nothing else matches, so
            // the result is null.
            Assert.Null(sync.GetContactItem(new Card { Id = 98, Identifier = "*None", CompanyName = "Other" }, Folder));
            // An individual with no Id or Identifier match is found by last and first name
            // together.
            Assert.Equal("12", sync.GetContactItem(new Card { Id = 97, Identifier = "x", IsIndividual = true, Name = "Lee", Name2 = "Ann" }, Folder).CustomerID);
            // An individual whose names match nothing is not found, even though its company name
            // is on a contact.
            Assert.Null(sync.GetContactItem(new Card { Id = 96, Identifier = "y", IsIndividual = true, Name = "No", Name2 = "One", CompanyName = "Acme Pty" }, Folder));
            // A non-individual is matched by company name, and of two contacts with that name the
            // first one added (Id 7) is returned.
            Assert.Equal("7", sync.GetContactItem(new Card { Id = 95, Identifier = "z", CompanyName = "Acme Pty" }, Folder).CustomerID);
            // A matching Id beats the company match, giving contact 40 rather than 7.
            Assert.Equal("40", sync.GetContactItem(new Card { Id = 40, Identifier = "w", CompanyName = "Acme Pty" }, Folder).CustomerID);
        }

        [Fact]
        public void AnEmployeesFirstAddressGoesToTheHomeFieldsAndASecondToTheOtherFields()
        {
            SynchroniseCards sync = SyncWithFolder();
            Card employee = Employee();
            sync.AddCardToOutlook(employee, Folder);

            IExContactItem contact = sync.GetContactItem(employee, Folder);
            // The first address fills the home fields and its Phone02 the second home phone, while
            // the business fields stay empty.
            Assert.Equal("2 Home Rd", contact.HomeAddressStreet);
            Assert.Equal("222", contact.Home2TelephoneNumber);
            Assert.Null(contact.BusinessAddressStreet);
            Assert.Equal("Ann Lee", contact.FullName);
            // The full name is the first name then the last name, and the initials take the first
            // letter of each, each followed by a period.
            Assert.Equal("A.L.", contact.Initials);
            Assert.Equal("3 Other Ave", contact.OtherAddressStreet);
            Assert.Equal("Perth", contact.OtherAddressCity);
            Assert.False(sync.IsConflict(employee, contact));
        }

        [Fact]
        public void CategoriesJoinTheCardTypeTheSystemTagsAndACustomFieldMappedToCategories()
        {
            SynchroniseCards sync = NewSync();
            Card supplier = new Card { Type = CardType.Supplier, Tags = { 1, 2, 3 }, CustomFieldValues = new[] { new CustomFieldValue { Index = 1, Value = "Gold" } } };
            // Supplier maps to Vendor. Of tags 1, 2 and 3, only tag 1 is a system tag and tag 3 is
            // not in the tag service, so only VIP is added.
            Assert.Equal("Vendor,VIP", sync.categories(supplier));

            // Custom Field 2 names the value with Index 1, because indexes start at zero, and
            // mapping it to Categories appends that value after the tags.
            sync.setCustomisedUserProperty(null, new Setting("Custom Field 2", "Categories"), null, null);
            Assert.Equal("Vendor,VIP,Gold", sync.categories(supplier));
        }

        [Fact]
        public void CustomFieldsAreWrittenToAnniversaryBirthdayAndSpouseAndCompared()
        {
            SynchroniseCards sync = SyncWithFolder();
            // Custom fields 1 to 3 (indexes 0 to 2) map to anniversary, birthday and spouse, and
            // the date texts are parsed into DateTime values.
            sync.setCustomisedUserProperty(new Setting("Custom Field 1", "Anniversary"), new Setting("Custom Field 2", "Birthday"), new Setting("Custom Field 3", "Spouse"), null);
            CustomFieldValue[] values =
            {
                new CustomFieldValue { Index = 0, Value = "2001-02-03" },
                new CustomFieldValue { Index = 1, Value = "1980-05-06" },
                new CustomFieldValue { Index = 2, Value = "Sam" }
            };
            Card company = Company();
            company.CustomFieldValues = values;
            sync.AddCardToOutlook(company, Folder);

            IExContactItem contact = sync.GetContactItem(company, Folder);
            Assert.Equal(new DateTime(2001, 2, 3), contact.Anniversary);
            Assert.Equal(new DateTime(1980, 5, 6), contact.Birthday);
            Assert.Equal("Sam", contact.Spouse);
            Assert.False(sync.IsConflict(company, contact));
            // The card holds a reference to this array, so changing an element changes what
            // IsConflict sees on the card while the contact keeps its saved values.
            values[2].Value = "Pat";
            Assert.True(sync.IsConflict(company, contact));
            values[2].Value = "Sam";
            values[0].Value = "2001-02-04";
            Assert.True(sync.IsConflict(company, contact));
        }

        [Fact]
        public void ContactsAreReadFromTheNamedFolderOrFromTheDefaultFolderWhenSetSo()
        {
            SynchroniseCards sync = SyncWithFolder();
            // An empty folder name adds the card to the default contacts folder itself.
            sync.AddCardToOutlook(Company(), "");
            sync.AddCardToOutlook(Person(), Folder);
            Assert.Equal("Lee", sync.GetContactsFromOutlook(Folder).Cast<IExContactItem>().Single().LastName);
            // An unknown folder name gives null rather than an empty collection.
            Assert.Null(sync.GetContactsFromOutlook("Unknown"));

            // With this flag set to true, contacts are read from the default folder whatever name
            // is passed.
            sync.setCustomisedUserProperty(null, null, null, new FlagSetting { Name = @"[VALNEVIK Card]\[Folder Name]", Value = true });
            Assert.Equal("Acme Pty", sync.GetContactsFromOutlook(Folder).Cast<IExContactItem>().Single().CompanyName);
        }

        [Fact]
        public void PayrollDetailsFillAnEmployeeContactOnlyForAnAustralianProfile()
        {
            PayrollService payroll = new PayrollService();
            // Payroll details are looked up by the employee card's Id, 30, and the classification
            // by its id, 4.
            payroll.Employees[30] = new PayrollDetails { DateOfBirth = new DateTime(1990, 1, 2), EmployeeGender = Gender.Female, EmploymentClassificationId = 4 };
            payroll.Classifications[4] = new Classification { Description = "Manager" };
            SynchroniseCards australian = SyncWithFolder();
            // A second sync with the region cast from 1 and a folder of its own, so that both
            // syncs can add the same card.
            SynchroniseCards other = NewSync((ComplianceRegion)1);
            other.CreateOutlookFolder("Elsewhere");
            foreach (SynchroniseCards sync in new[] { australian, other })
            {
                sync.IntEmployeePayrollDetailsService = payroll;
                sync.IntEmploymentClassificationService = payroll;
            }
            Card employee = Employee();
            australian.AddCardToOutlook(employee, Folder);
            other.AddCardToOutlook(employee, "Elsewhere");

            IExContactItem contact = australian.GetContactItem(employee, Folder);
            Assert.Equal(new DateTime(1990, 1, 2), contact.Birthday);
            Assert.Equal(Gender.Female, contact.Gender);
            // The job title is the Description of the classification named by
            // EmploymentClassificationId.
            Assert.Equal("Manager", contact.JobTitle);
            Assert.False(australian.IsConflict(employee, contact));
            // Replacing the classification in the service causes a conflict, so IsConflict
            // compares against the service's current payroll data.
            payroll.Classifications[4] = new Classification { Description = "Director" };
            Assert.True(australian.IsConflict(employee, contact));

            contact = other.GetContactItem(employee, "Elsewhere");
            // For this region no payroll data is written or compared, so gender stays NotSpecified
            // and the changed classification raises no conflict.
            Assert.Equal(Gender.NotSpecified, contact.Gender);
            Assert.Null(contact.JobTitle);
            Assert.False(other.IsConflict(employee, contact));
        }

        [Fact]
        public void FoldersAndContactsAreWalkedFromTheFirstWithMoveNextAndCurrentAndAgainAfterReset()
        {
            SynchroniseCards sync = NewSync();
            sync.CreateOutlookFolder("Trade");
            sync.CreateOutlookFolder("Staff");
            sync.AddCardToOutlook(Company(), "Trade");
            sync.AddCardToOutlook(Person(), "Trade");

            // The folder enumerator starts before the first subfolder. MoveNext must come before
            // Current and returns false after the last; Reset goes back to the start. Subfolders
            // come in creation order.
            ExFolders folders = new ExMAPIFolder(_contacts).ExFolders;
            Assert.True(folders.MoveNext());
            IExFolder trade = (IExFolder)folders.Current;
            Assert.Equal("Trade", trade.Name);
            Assert.True(folders.MoveNext());
            Assert.Equal("Staff", ((IExFolder)folders.Current).Name);
            Assert.False(folders.MoveNext());
            folders.Reset();
            Assert.True(folders.MoveNext());
            Assert.Equal("Trade", ((IExFolder)folders.Current).Name);

            // Items follow the same pattern, in the order the cards were added.
            ExItems items = trade.ExItems;
            Assert.True(items.MoveNext());
            Assert.Equal("Acme Pty", ((IExContactItem)items.Current).CompanyName);
            Assert.True(items.MoveNext());
            Assert.Equal("Lee", ((IExContactItem)items.Current).LastName);
            Assert.False(items.MoveNext());
            items.Reset();
            Assert.True(items.MoveNext());
            Assert.Equal("Acme Pty", ((IExContactItem)items.Current).CompanyName);
        }

        [Fact]
        public void UpdateRecordIdToContactFillsOnlyTheMissingIds()
        {
            ExMAPIFolder folder = new ExMAPIFolder(_contacts);
            // The contact is added straight to the default folder with only CustomerID set, then
            // saved before the folder is read back.
            IExContactItem contact = (IExContactItem)folder.ExItems.Add(ExOlItemType.olContactItem);
            contact.CustomerID = "55";
            contact.Save();

            NewSync().UpdateRecordIdToContact(contact, Company());
            // The existing CustomerID is kept instead of the card's Id 7, while the empty User1
            // takes the card's Identifier.
            Assert.Equal("55", folder.ExItems[0].CustomerID);
            Assert.Equal("C-7", folder.ExItems[0].User1);
        }

        [Fact]
        public void CardTypesRoundTripThroughTheirOutlookNamesAndAnUnknownNameIsAGeneralCard()
        {
            SynchroniseCards sync = NewSync();
            foreach (CardType type in new[] { CardType.Customer, CardType.Supplier, CardType.Employee, CardType.Person })
                Assert.Equal(type, sync.GetCardType(sync.GetOutlookCardType(type)));
            // An Outlook name with no matching card type gives GeneralCard.
            Assert.Equal(CardType.GeneralCard, sync.GetCardType("OTHER"));
        }

        [Fact]
        public void BadArgumentsAreRefusedAndACardWithNoContactCreatesNone()
        {
            SynchroniseCards sync = SyncWithFolder();
            // A null card is refused with the parameter error code, and an empty folder name with
            // the same exception type.
            Assert.Equal(ExceptionCodes.INVALID_PARAMETERS_FOR_CONSTRUCTOR, Assert.Throws<HuxleyIntegrationException>(() => sync.AddCardToOutlook(null, Folder)).Code);
            Assert.Throws<HuxleyIntegrationException>(() => sync.CreateOutlookFolder(""));

            // Updating a card that has no contact in the folder adds nothing, so the folder stays
            // empty.
            sync.UpdateCardToOutlook(Company(), Folder);
            Assert.Equal(0, sync.GetContactsFromOutlook(Folder).Count);
        }

        [Fact]
        public void TheWindowActivatorActivatesOutlooksWindowOnceAfterItsDueTime()
        {
            // The active window is the explorer object that counts its Activate calls.
            ExplorerClass window = (ExplorerClass)_outlook.ActiveWindow();
            // The 50 ms due time passes well within the 1000 ms sleep, and a count of exactly one
            // shows the activation does not repeat before dispose.
            using (new OutlookWindowActivator(_outlook, 50))
                Thread.Sleep(1000);
            Assert.Equal(1, window.ActivateCount);
        }

        [Fact]
        public void AWindowActivatorDisposedBeforeItsDueTimeNeverActivates()
        {
            ExplorerClass window = (ExplorerClass)_outlook.ActiveWindow();
            // Disposing before the 300 ms due time cancels the activation; the later sleep leaves
            // time for it to fire had it not been cancelled.
            new OutlookWindowActivator(_outlook, 300).Dispose();
            Thread.Sleep(1000);
            Assert.Equal(0, window.ActivateCount);
        }
    }
}
