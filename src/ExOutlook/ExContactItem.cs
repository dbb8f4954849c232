/*
 * Wraps one Outlook contact so callers read its fields from local copies and write them straight
 * through to Outlook. The constructor calls Initialise, which reads each mapped property from the
 * COM contact once and stores it in a private field. A COMException raised while reading is
 * rethrown as a HuxleyIntegrationException. After that, each getter returns only its stored field,
 * and each setter updates both the field and the matching COM property. Save forwards to the COM
 * item's Save. Changes made to the item by other code after construction are never seen by the
 * getters.
 */
using System; 
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook; 
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public class ExContactItem : IExContactItem
    { 
        /// <summary>
        /// The COM contact that Initialise reads from and that every setter writes to. It is
        /// assigned once in the constructor and never replaced, so one wrapper always stands for
        /// the same Outlook item.
        /// </summary>
        private readonly Microsoft.Office.Interop.Outlook._ContactItem _contactItem;
        
        /// <summary>
        /// Cached copies of the contact's properties. Initialise fills them and only the matching
        /// setter changes them afterwards, so getters never go back to Outlook.
        /// </summary>
        private DateTime _anniversary;
        private DateTime _birthday;
        private string _lastName;
        private string _firstName;
        private string _body;
        private string _businessAddressStreet;
        private string _businessAddressCity;
        private string _businessAddressState;
        private string _businessAddressPostalCode;
        private string _businessAddressCountry;
        private string _businessTelephoneNumber;
        private string _business2TelephoneNumber;
        private string _businessFaxNumber;
        private string _businessHomePage;
        private string _categories;
        private string _companyMainTelephoneNumber;
        private string _companyName;
        private string _customerId;
        private string _email1Address;
        private string _email1DisplayName;
        private string _email1AddressType;
        private string _email2Address;
        private string _email2DisplayName;
        private string _email2AddressType;
        private string _email3Address;
        private string _email3DisplayName;
        private string _email3AddressType;
        private string _fileAs;
        private string _fullName;
        /// <summary>
        /// Kept as the application's Gender enum rather than OlGender. Initialise and the Gender
        /// setter convert between the two.
        /// </summary>
        private Gender _gender;
        private string _homeAddressStreet;
        private string _homeAddressCity;
        private string _homeAddressState;
        private string _homeAddressPostalCode;
        private string _homeAddressCountry;
        private string _homeTelephoneNumber;
        private string _home2TelephoneNumber;
        private string _homeFaxNumber;
        private string _initials;
        private string _jobTitle;
        private bool _journal;
        private string _mobileTelephoneNumber;
        private string _primaryTelephoneNumber;
        private string _otherAddressStreet;
        private string _otherAddressCity;
        private string _otherAddressState;
        private string _otherAddressPostalCode;
        private string _otherAddressCountry;
        private string _otherFaxNumber;
        private string _otherTelephoneNumber;
        private string _spouse;
        private string _subject;
        private string _user1;
        private string _user2;
        private string _user3;
        private string _webPage; 
         
        /// <summary>
        /// Building a wrapper reads every mapped property at once, one COM property read per field.
        /// Wrapping many contacts, as ExItems does, therefore costs many COM calls up front.
        /// </summary>
        public ExContactItem(_ContactItem contactItem) 
        {
            // Must be stored before Initialise runs, because Initialise reads everything through
            // this field.
            _contactItem = contactItem;

            try
            {
                Initialise();
            }
            catch (COMException ex)
            {
                // Only COMException is translated, and the original is kept as the inner exception
                // so its COM error details survive. Any other exception passes out unchanged, for
                // example the NullReferenceException Initialise raises when contactItem is null.
                throw new HuxleyIntegrationException(ExceptionCodes.ErrorInExecuteOutlookTask, ex);
            }
        }

        /// <summary>
        /// Reads the properties in the order written. If one read throws, the later fields keep
        /// their default values, but the exception then leaves the constructor, so a partly filled
        /// wrapper is never handed to a caller.
        /// </summary>
        private void Initialise()
        {
            _anniversary = _contactItem.Anniversary;
            _birthday = _contactItem.Birthday;
            _lastName = _contactItem.LastName;
            _firstName = _contactItem.FirstName;
            _body = _contactItem.Body;
            _businessAddressStreet = _contactItem.BusinessAddressStreet;
            _businessAddressCity = _contactItem.BusinessAddressCity;
            _businessAddressState = _contactItem.BusinessAddressState;
            _businessAddressPostalCode = _contactItem.BusinessAddressPostalCode;
            _businessAddressCountry = _contactItem.BusinessAddressCountry;
            _businessTelephoneNumber = _contactItem.BusinessTelephoneNumber;
            _business2TelephoneNumber = _contactItem.Business2TelephoneNumber;
            _businessFaxNumber = _contactItem.BusinessFaxNumber;
            _businessHomePage = _contactItem.BusinessHomePage;
            _categories = _contactItem.Categories;
            _companyMainTelephoneNumber = _contactItem.CompanyMainTelephoneNumber;
            _companyName = _contactItem.CompanyName;
            _customerId = _contactItem.CustomerID;
            _email1Address = _contactItem.Email1Address;
            _email1DisplayName = _contactItem.Email1DisplayName;
            _email1AddressType = _contactItem.Email1AddressType;
            _email2Address = _contactItem.Email2Address;
            _email2DisplayName = _contactItem.Email2DisplayName;
            _email2AddressType = _contactItem.Email2AddressType;
            _email3Address = _contactItem.Email3Address;
            _email3DisplayName = _contactItem.Email3DisplayName;
            _email3AddressType = _contactItem.Email3AddressType;
            _fileAs = _contactItem.FileAs;
            _fullName = _contactItem.FullName;
            // olFemale gives Female and olMale gives Male. Any other value, olUnspecified
            // included, gives NotSpecified. For a contact that is not female, the COM Gender
            // property is read twice.
            _gender = _contactItem.Gender == OlGender.olFemale? Gender.Female : _contactItem.Gender == OlGender.olMale ? Gender.Male : Gender.NotSpecified;
            _homeAddressStreet = _contactItem.HomeAddressStreet;
            _homeAddressCity = _contactItem.HomeAddressCity;
            _homeAddressState = _contactItem.HomeAddressState;
            _homeAddressPostalCode = _contactItem.HomeAddressPostalCode;
            _homeAddressCountry = _contactItem.HomeAddressCountry;
            _homeTelephoneNumber = _contactItem.HomeTelephoneNumber;
            _home2TelephoneNumber = _contactItem.Home2TelephoneNumber;
            _homeFaxNumber = _contactItem.HomeFaxNumber;
            _initials = _contactItem.Initials;
            _jobTitle = _contactItem.JobTitle;
            _journal = _contactItem.Journal;
            _mobileTelephoneNumber = _contactItem.MobileTelephoneNumber;
            _primaryTelephoneNumber = _contactItem.PrimaryTelephoneNumber;
            _otherAddressStreet = _contactItem.OtherAddressStreet;
            _otherAddressCity = _contactItem.OtherAddressCity;
            _otherAddressState = _contactItem.OtherAddressState;
            _otherAddressPostalCode = _contactItem.OtherAddressPostalCode;
            _otherAddressCountry = _contactItem.OtherAddressCountry;
            _otherFaxNumber = _contactItem.OtherFaxNumber;
            _otherTelephoneNumber = _contactItem.OtherTelephoneNumber;
            _spouse = _contactItem.Spouse;
            _subject = _contactItem.Subject;
            _user1 = _contactItem.User1;
            _user2 = _contactItem.User2;
            _user3 = _contactItem.User3;
            _webPage = _contactItem.WebPage;
        }

        /// <summary>
        /// Not wrapped in a try block, so a COMException from saving reaches the caller as it is,
        /// unlike errors during construction. The cached fields are not reread after saving.
        /// </summary>
        public void Save()
        {
            _contactItem.Save();
        }
          
        /// <summary>
        /// Like every property here, the getter returns the value cached at construction or by the
        /// last set. In the chained assignment the field is assigned before the COM setter runs, so
        /// if that COM call throws, the getter already returns the new value.
        /// </summary>
        public DateTime Anniversary
        {
            set
            {
                _contactItem.Anniversary = _anniversary = value;
            }
            get
            {
                return _anniversary;
            }
        }

        /// <summary>
        /// The DateTime is copied both ways without conversion. Any time-zone handling or "no date"
        /// convention is left to the caller and Outlook.
        /// </summary>
        public DateTime Birthday
        {
            set
            {
                _contactItem.Birthday = _birthday = value;
            }
            get
            {
                return _birthday;
            }
        }

        /// <summary>
        /// Name parts are cached separately. Setting FirstName or LastName does not refresh the
        /// cached FullName, FileAs or Initials, so those getters keep their loaded values even if
        /// Outlook changes them on the COM item.
        /// </summary>
        public string LastName
        {
            set
            {
                _contactItem.LastName = _lastName = value;
            }
            get
            {
                return _lastName;
            }
        }

        public string FirstName
        {
            set
            {
                _contactItem.FirstName = _firstName = value;
            }
            get
            {
                return _firstName;
            }
        }

        /// <summary>
        /// The value is passed to Outlook with no trimming, length check or null check.
        /// </summary>
        public string Body
        {
            set
            {
                _contactItem.Body = _body = value;
            }
            get
            {
                return _body;
            }
        }

        /// <summary>
        /// First of five business address parts: street, city, state, postal code and country. Each
        /// part is cached and written on its own, so replacing an address means setting every part,
        /// and any composite address Outlook keeps is not cached here.
        /// </summary>
        public string BusinessAddressStreet
        {
            set
            {
                _contactItem.BusinessAddressStreet = _businessAddressStreet = value;
            }
            get
            {
                return _businessAddressStreet;
            }
        }

        public string BusinessAddressCity
        {
            set
            {
                _contactItem.BusinessAddressCity = _businessAddressCity = value;
            }
            get
            {
                return _businessAddressCity;
            }
        }

        public string BusinessAddressState
        {
            set
            {
                _contactItem.BusinessAddressState = _businessAddressState = value;
            }
            get
            {
                return _businessAddressState;
            }
        }

        public string BusinessAddressPostalCode
        {
            set
            {
                _contactItem.BusinessAddressPostalCode = _businessAddressPostalCode = value;
            }
            get
            {
                return _businessAddressPostalCode;
            }
        }

        public string BusinessAddressCountry
        {
            set
            {
                _contactItem.BusinessAddressCountry = _businessAddressCountry = value;
            }
            get
            {
                return _businessAddressCountry;
            }
        }

        /// <summary>
        /// Telephone and fax numbers are plain strings with no formatting or validation in this
        /// wrapper. The business, company, home, mobile, primary and other numbers are each cached
        /// independently.
        /// </summary>
        public string BusinessTelephoneNumber
        {
            set
            {
                _contactItem.BusinessTelephoneNumber = _businessTelephoneNumber = value;
            }
            get
            {
                return _businessTelephoneNumber;
            }
        }

        public string Business2TelephoneNumber
        {
            set
            {
                _contactItem.Business2TelephoneNumber = _business2TelephoneNumber = value;
            }
            get
            {
                return _business2TelephoneNumber;
            }
        }

        public string BusinessFaxNumber
        {
            set
            {
                _contactItem.BusinessFaxNumber = _businessFaxNumber = value;
            }
            get
            {
                return _businessFaxNumber;
            }
        }

        /// <summary>
        /// Cached and written separately from WebPage, so setting one leaves the other's cached
        /// value unchanged.
        /// </summary>
        public string BusinessHomePage
        {
            set
            {
                _contactItem.BusinessHomePage = _businessHomePage = value;
            }
            get
            {
                return _businessHomePage;
            }
        }

        /// <summary>
        /// Held as the single string Outlook exposes. The wrapper does not split it into separate
        /// category names or check them.
        /// </summary>
        public string Categories
        {
            set
            {
                _contactItem.Categories = _categories = value;
            }
            get
            {
                return _categories;
            }
        }

        public string CompanyMainTelephoneNumber
        {
            set
            {
                _contactItem.CompanyMainTelephoneNumber = _companyMainTelephoneNumber = value;
            }
            get
            {
                return _companyMainTelephoneNumber;
            }
        }

        public string CompanyName
        {
            set
            {
                _contactItem.CompanyName = _companyName = value;
            }
            get
            {
                return _companyName;
            }
        }

        public string CustomerID
        {
            set
            {
                _contactItem.CustomerID = _customerId = value;
            }
            get
            {
                return _customerId;
            }
        }

        /// <summary>
        /// First of three e-mail slots, each made of an address, a display name and an address type
        /// in separate fields. Setting one of the three does not refresh the other two caches, even
        /// if Outlook derives them from the address.
        /// </summary>
        public string Email1Address
        {
            set
            {
                _contactItem.Email1Address = _email1Address = value;
            }
            get
            {
                return _email1Address;
            }
        }

        public string Email1DisplayName
        {
            set
            {
                _contactItem.Email1DisplayName = _email1DisplayName = value;
            }
            get
            {
                return _email1DisplayName;
            }
        }

        public string Email1AddressType
        {
            set
            {
                _contactItem.Email1AddressType = _email1AddressType = value;
            }
            get
            {
                return _email1AddressType;
            }
        }

        /// <summary>
        /// Second e-mail slot, following the same caching rules as the first.
        /// </summary>
        public string Email2Address
        {
            set
            {
                _contactItem.Email2Address = _email2Address = value;
            }
            get
            {
                return _email2Address;
            }
        }

        public string Email2DisplayName
        {
            set
            {
                _contactItem.Email2DisplayName = _email2DisplayName = value;
            }
            get
            {
                return _email2DisplayName;
            }
        }

        public string Email2AddressType
        {
            set
            {
                _contactItem.Email2AddressType = _email2AddressType = value;
            }
            get
            {
                return _email2AddressType;
            }
        }

        /// <summary>
        /// Third e-mail slot, following the same caching rules as the first.
        /// </summary>
        public string Email3Address
        {
            set
            {
                _contactItem.Email3Address = _email3Address = value;
            }
            get
            {
                return _email3Address;
            }
        }

        public string Email3DisplayName
        {
            set
            {
                _contactItem.Email3DisplayName = _email3DisplayName = value;
            }
            get
            {
                return _email3DisplayName;
            }
        }

        public string Email3AddressType
        {
            set
            {
                _contactItem.Email3AddressType = _email3AddressType = value;
            }
            get
            {
                return _email3AddressType;
            }
        }

        /// <summary>
        /// Set explicitly here, so it is not recomputed from the name parts by this wrapper.
        /// </summary>
        public string FileAs
        {
            set
            {
                _contactItem.FileAs = _fileAs = value;
            }
            get
            {
                return _fileAs;
            }
        }

        public string FullName
        {
            set
            {
                _contactItem.FullName = _fullName = value;
            }
            get
            {
                return _fullName;
            }
        }

        /// <summary>
        /// Female maps to olFemale and Male to olMale. Any other Gender value, NotSpecified
        /// included, maps to olUnspecified. As with the other setters, the field is assigned before
        /// the COM write.
        /// </summary>
        public Gender Gender
        {
            set
            {
                _gender = value;
                _contactItem.Gender = value == Gender.Female ? OlGender.olFemale : value == Gender.Male ? OlGender.olMale : OlGender.olUnspecified;
            }
            get
            {
                return _gender;
            }
        }

        /// <summary>
        /// Home address parts behave like the business ones: five independent fields, each written
        /// through on its own.
        /// </summary>
        public string HomeAddressStreet
        {
            set
            {
                _contactItem.HomeAddressStreet = _homeAddressStreet = value;
            }
            get
            {
                return _homeAddressStreet;
            }
        }

        public string HomeAddressCity
        {
            set
            {
                _contactItem.HomeAddressCity = _homeAddressCity = value;
            }
            get
            {
                return _homeAddressCity;
            }
        }

        public string HomeAddressState
        {
            set
            {
                _contactItem.HomeAddressState = _homeAddressState = value;
            }
            get
            {
                return _homeAddressState;
            }
        }

        public string HomeAddressPostalCode
        {
            set
            {
                _contactItem.HomeAddressPostalCode = _homeAddressPostalCode = value;
            }
            get
            {
                return _homeAddressPostalCode;
            }
        }

        public string HomeAddressCountry
        {
            set
            {
                _contactItem.HomeAddressCountry = _homeAddressCountry = value;
            }
            get
            {
                return _homeAddressCountry;
            }
        }

        public string HomeTelephoneNumber
        {
            set
            {
                _contactItem.HomeTelephoneNumber = _homeTelephoneNumber = value;
            }
            get
            {
                return _homeTelephoneNumber;
            }
        }

        public string Home2TelephoneNumber
        {
            set
            {
                _contactItem.Home2TelephoneNumber = _home2TelephoneNumber = value;
            }
            get
            {
                return _home2TelephoneNumber;
            }
        }

        public string HomeFaxNumber
        {
            set
            {
                _contactItem.HomeFaxNumber = _homeFaxNumber = value;
            }
            get
            {
                return _homeFaxNumber;
            }
        }

        public string Initials
        {
            set
            {
                _contactItem.Initials = _initials = value;
            }
            get
            {
                return _initials;
            }
        }

        public string JobTitle
        {
            set
            {
                _contactItem.JobTitle = _jobTitle = value;
            }
            get
            {
                return _jobTitle;
            }
        }

        /// <summary>
        /// A plain flag copied both ways without conversion.
        /// </summary>
        public bool Journal
        {
            set
            {
                _contactItem.Journal = _journal = value;
            }
            get
            {
                return _journal;
            }
        }

        public string MobileTelephoneNumber
        {
            set
            {
                _contactItem.MobileTelephoneNumber = _mobileTelephoneNumber = value;
            }
            get
            {
                return _mobileTelephoneNumber;
            }
        }

        /// <summary>
        /// The third address set, "Other", follows the same five-part pattern as business and home.
        /// </summary>
        public string OtherAddressStreet
        {
            set
            {
                _contactItem.OtherAddressStreet = _otherAddressStreet = value;
            }
            get
            {
                return _otherAddressStreet;
            }
        }

        public string OtherAddressCity
        {
            set
            {
                _contactItem.OtherAddressCity = _otherAddressCity = value;
            }
            get
            {
                return _otherAddressCity;
            }
        }

        public string OtherAddressState
        {
            set
            {
                _contactItem.OtherAddressState = _otherAddressState = value;
            }
            get
            {
                return _otherAddressState;
            }
        }

        public string OtherAddressPostalCode
        {
            set
            {
                _contactItem.OtherAddressPostalCode = _otherAddressPostalCode = value;
            }
            get
            {
                return _otherAddressPostalCode;
            }
        }

        public string OtherAddressCountry
        {
            set
            {
                _contactItem.OtherAddressCountry = _otherAddressCountry = value;
            }
            get
            {
                return _otherAddressCountry;
            }
        }

        public string OtherFaxNumber
        {
            set
            {
                _contactItem.OtherFaxNumber = _otherFaxNumber = value;
            }
            get
            {
                return _otherFaxNumber;
            }
        }

        public string OtherTelephoneNumber
        {
            set
            {
                _contactItem.OtherTelephoneNumber = _otherTelephoneNumber = value;
            }
            get
            {
                return _otherTelephoneNumber;
            }
        }

        /// <summary>
        /// Declared after OtherTelephoneNumber but read right after MobileTelephoneNumber in
        /// Initialise. The order makes no difference, because each read is independent.
        /// </summary>
        public string PrimaryTelephoneNumber
        {
            set
            {
                _contactItem.PrimaryTelephoneNumber = _primaryTelephoneNumber = value;
            }
            get
            {
                return _primaryTelephoneNumber;
            }
        }

        public string Spouse
        {
            set
            {
                _contactItem.Spouse = _spouse = value;
            }
            get
            {
                return _spouse;
            }
        }

        public string Subject
        {
            set
            {
                _contactItem.Subject = _subject = value;
            }
            get
            {
                return _subject;
            }
        }

        /// <summary>
        /// User1 to User3 map to the Outlook properties of the same names. The wrapper gives their
        /// text no meaning of its own.
        /// </summary>
        public string User1
        {
            set
            {
                _contactItem.User1 = _user1 = value;
            }
            get
            {
                return _user1;
            }
        }

        public string User2
        {
            set
            {
                _contactItem.User2 = _user2 = value;
            }
            get
            {
                return _user2;
            }
        }

        public string User3
        {
            set
            {
                _contactItem.User3 = _user3 = value;
            }
            get
            {
                return _user3;
            }
        }

        /// <summary>
        /// Independent of BusinessHomePage; see that property.
        /// </summary>
        public string WebPage
        {
            set
            {
                _contactItem.WebPage = _webPage = value;
            }
            get
            {
                return _webPage;
            }
        }
    }
}
