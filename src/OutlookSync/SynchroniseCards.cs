/*
 * Copies accounting cards into Outlook contact items, finds the contact that belongs to a card,
 * and reports whether a contact still matches its card. Callers first supply the user settings,
 * the tag service, the payroll services and DefaultCardIdentifier. They then look contacts up with
 * ItemExists or GetContactItem and write them with AddCardToOutlook or UpdateCardToOutlook. Both
 * write paths fill the item through CreateOutlookContact, and IsConflict checks a contact against
 * that same field mapping, so the two must change together. Every folder lookup goes either to the
 * folder given at construction or to one of its direct subfolders, found by name. GenLogString
 * flattens a card or a contact into a comma-separated line for logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.MsOffice.Integration.ExOutlook;
using VALNEVIK.Huxley.API.Services.PayrollAU;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookSync
{
	/// <summary>
	/// Implements ISynchroniseCards contract
	/// </summary>
	public class SynchroniseCards : ISynchroniseCards, IDisposable
	{
		#region private Variables

		/// <summary>
		/// Folder given at construction. It is used whenever folderName is empty and when the
		/// default-folder setting is on. Dispose sets it to null.
		/// </summary>
		private IExMAPIFolder _exMAPIFolder;
		/// <summary>
		/// Subfolders of the construction folder. Every lookup by name and CreateOutlookFolder go
		/// through this collection, so a named folder is found only directly under that folder.
		/// </summary>
		private ExFolders _exFolders;

		/// <summary>
		/// Boolean setting that GetContactsFromOutlook honours only when its Name equals the
		/// default-folder setting name.
		/// </summary>
		private IUserPropertyBool _userSetting4;

		/// <summary>
		/// For settings 1 to 3, Name picks the card custom-field slot (indexes 0, 1 and 2) and
		/// Value names the Outlook field it maps to. While a setting is null, its slot is neither
		/// written nor compared.
		/// </summary>
		private IUserPropertyString _userSetting1;
		private IUserPropertyString _userSetting2;
		private IUserPropertyString _userSetting3;
		/// <summary>
		/// These stay null unless the profile is Australian when they are assigned. While null, the
		/// payroll parts of CreateOutlookContact and IsConflict are skipped.
		/// </summary>
		private IIntEmployeePayrollDetailsService _employeePayrollDetailsService = null;
		private IIntEmploymentClassificationService _employmentClassificationService = null;
		/// <summary>
		/// Assigned only through IntTagService. categories reads it on every call, so every write
		/// and every conflict check needs it.
		/// </summary>
		private ITagService _intTagService;
		private readonly IUIProductProfile _profile;

		#endregion private Variables

		#region Constructors

		/// <summary>
		/// Constructor for the outlook card synchronisation which takes in a MapiFolder. 
		/// This type of constructor is used when the datasource of the servers is the Inbox or the Default Contacts.
		/// </summary>
		/// <param name="profile">current Huxley product profile</param>
		/// <param name="exMapiFolder">The Outlook folder holding contacts</param>
		public SynchroniseCards(IUIProductProfile profile, IExMAPIFolder exMapiFolder)
		{
			// ExFolders is read from the given folder at once, so a null folder throws here rather
			// than later.
			_exMAPIFolder = exMapiFolder;
			_exFolders = _exMAPIFolder.ExFolders;
			_profile = profile;
		}

		#endregion Constructors

		#region public methods

		#region Outlook ItemSearch methods

		/// <summary>
		/// method to get contact item collection in the default folder or the inbox
		/// </summary>
		/// <param name="folderName"></param>
		/// <returns></returns>
		public IExItems GetContactsFromOutlook(string folderName)
		{
			//if Option default contacts folder is set to true then 
			if (_userSetting4 != null)
			{
				// The setting must carry the default-folder name and a true value. Value is
				// nullable and null counts as false. When both hold, folderName is ignored and the
				// construction folder's items are returned.
				if (_userSetting4.Name == IntegrationResrc.Outlook_Settings_DefaultFolder)
				{
					if (_userSetting4.Value.GetValueOrDefault() == true)
					{
						return _exMAPIFolder.ExItems;

					}
				}
			}

			// Otherwise the subfolder is found by exact name, and null is returned when no
			// subfolder has that name.
			IExFolder outlookFolder = GetOutlookFolder(folderName);

			if (outlookFolder == null)
			{
				return null;
			}

			return outlookFolder.ExItems;
		}

		#endregion Outlook ItemSearch methods

		#region Updating Contacts

		/// <summary>
		/// Writes the card id and identifier only into fields that are still null, leaving existing
		/// values alone. For example, a contact with CustomerID "12" and User1 null gets only User1
		/// set. An empty string counts as already set. The item is saved once, and only if
		/// something changed.
		/// </summary>
		public void UpdateRecordIdToContact(IExContactItem contact, ICard card)
		{
			bool updateContact = false;

			if (contact.CustomerID == null)
			{
				contact.CustomerID = card.Id.ToString();
				updateContact = true;
			}
			if (contact.User1 == null)
			{
				contact.User1 = card.Identifier;
				updateContact = true;
			}
			if (updateContact)
			{
				contact.Save();
			}
		}
		#region Add Contact to Outlook

		/// <summary>
		/// Creates a new contact in the named folder, or in the construction folder when the name
		/// is empty, fills it from the card and saves it. Any failure is rethrown as
		/// HuxleyIntegrationException. A NullReferenceException, including the one raised for a
		/// null card, gets the invalid-parameters code, and every other exception gets the
		/// add-contact code.
		/// </summary>
		public void AddCardToOutlook(ICard card, string folderName)
		{
			try
			{
				if (card == null)
				{
					throw new NullReferenceException();
				}

				//There is a timing issue with the Save on which the mapping information needs to be saved twice, doing so fixes it.

				IExContactItem contactItem = GetNewContact(folderName);

				CreateOutlookContact(contactItem, card);

				contactItem.Save();
				CreateOutlookContact(contactItem, card);

				contactItem.Save();
			}
			catch (NullReferenceException nullRef)
			{
				throw new HuxleyIntegrationException(ExceptionCodes.INVALID_PARAMETERS_FOR_CONSTRUCTOR, nullRef, "Argument of type Icard can't be null");
			}
			catch (Exception ex)
			{
				throw new HuxleyIntegrationException(ExceptionCodes.EXCEPTION_WHILE_ADD_CONTACT_TO_OUTLOOK, ex, "Exception while checking ItemExists in Outlook contacts");
			}
		}

		/// <summary>
		/// Being protected virtual, a derived class can replace how the new item is obtained. The
		/// cast requires the added item to be an ExContactItem; otherwise an InvalidCastException
		/// is thrown, which AddCardToOutlook wraps.
		/// </summary>
		protected virtual IExContactItem GetNewContact(string folderName)
		{
			IExContactItem contactItem;
			if (!String.IsNullOrEmpty(folderName))
			{
				contactItem = (ExContactItem)GetOutlookFolder(folderName).ExItems.Add(ExOlItemType.olContactItem);
			}
			else
			{
				contactItem = (ExContactItem)_exMAPIFolder.ExItems.Add(ExOlItemType.olContactItem);
			}

			return contactItem;
		}

		#endregion Add Contact to Outlook

		#region Update Contact to Outlook

		/// <summary>
		/// Finds the contact with the same matching rules as GetContactItem and returns silently
		/// when the card is null or no contact matches. Otherwise it rewrites every mapped field
		/// and saves once.
		/// </summary>
		public void UpdateCardToOutlook(ICard card, string folderName)
		{
			IExContactItem contactItem = GetContactItem(card, folderName);

			if (contactItem == null)
			{
				return;
			}

			CreateOutlookContact(contactItem, card);
			contactItem.Save();
		}

		/// <summary>
		/// Builds the comma-separated category text in three parts: the card type text, then the
		/// names of the system tags on the card, then the value of the custom field mapped to
		/// Categories. For example, a customer card with system tags named Gold and VIP and no
		/// mapped field gives the customer text followed by ",Gold,VIP".
		/// </summary>
		public string categories(ICard card)
		{
			string concat = string.Empty;
			#region by type of card
			switch (card.Type)
			{
				case CardType.Customer:
					concat = IntegrationResrc.Outlook_Type_CUSTTYPE_Text;
					break;
				case CardType.Employee:
					concat = IntegrationResrc.Outlook_Type_EMPTYPE_Text;
					break;
				case CardType.Person:
					concat = IntegrationResrc.Outlook_Type_PERSTYPE_Text;
					break;
				case CardType.Supplier:
					concat = IntegrationResrc.Outlook_Type_VENDTYPE_Text;
					break;
				default:
					concat = string.Empty;
					break;
			}
			#endregion by type of card

			#region Get User - Defined Properties for Tags
			string concattag = string.Empty;
			// Only system tags are considered, and a tag id on the card with no matching system
			// tag is skipped. GetAllItems is called once per call, and the Where filter runs again
			// for each tag.
			IEnumerable<ITag> systemTag = _intTagService.GetAllItems().Where(x => x.IsSystem);
			// _intTagService must be set through IntTagService before this runs, or GetAllItems is
			// called on null.
			foreach (int id in card.Tags)
			{
				ITag tag = systemTag.Where(x => x.Id == id).FirstOrDefault();
				if (tag != null)
				{
					concattag = concattag + tag.Name + ",";
				}
			}
			if (concattag != string.Empty)
			{
				// concattag always ends with a comma. Taking Left of one less than its length
				// drops that comma, so "Gold,VIP," is appended as ",Gold,VIP".
				concat = concat + "," + concattag.Left(concattag.Count() - 1);
			}
			#endregion Get User - Defined Properties for Tags

			#region Get User - Defined Properties
			string prop = string.Empty;
			// Only the first setting, in the order 1, 2, 3, whose Value names the Categories field
			// contributes, and its Name selects the card custom-field slot.
			if (_userSetting1 != null && _userSetting1.Value == IntegrationResrc.Outlook_Field_Categories)
			{
				prop = GetCardCustomFieldValue(_userSetting1.Name, card);				
			}
			else if (_userSetting2 != null && _userSetting2.Value == IntegrationResrc.Outlook_Field_Categories)
			{
				prop = GetCardCustomFieldValue(_userSetting2.Name, card);	
			}
			else if (_userSetting3 != null && _userSetting3.Value == IntegrationResrc.Outlook_Field_Categories)
			{
				prop = GetCardCustomFieldValue(_userSetting3.Name, card);				
			}

			// An empty custom value adds nothing, so no trailing comma appears.
			if (prop != string.Empty)
			{
				concat = concat + "," + prop;
			}
			#endregion Get User - Defined Properties
			return concat;
		}

		#endregion Update Contact to Outlook

		#region Update Custom fields
		
		/// <summary>
		/// Each slot is written only when its setting's Name is the name expected for that slot.
		/// For example, setting 2 carrying the CustomField1 name is ignored here. The setting's
		/// Value picks the Outlook field to write.
		/// </summary>
		void SetcustomFields(IExContactItem contactItem, ICard card)
		{

			if (_userSetting1 != null && _userSetting1.Name == IntegrationResrc.Outlook_Settings_CustomField1)
			{
				SetCustomField(_userSetting1.Value, contactItem, GetCardCustomFieldValue(_userSetting1.Name, card));
			}
			if (_userSetting2 != null && _userSetting2.Name == IntegrationResrc.Outlook_Settings_CustomField2)
			{
				SetCustomField(_userSetting2.Value, contactItem, GetCardCustomFieldValue(_userSetting2.Name, card));
			}
			if (_userSetting3 != null && _userSetting3.Name == IntegrationResrc.Outlook_Settings_CustomField3)
			{
				SetCustomField(_userSetting3.Value, contactItem, GetCardCustomFieldValue(_userSetting3.Name, card));
			}
		}

		/// <summary>
		/// Maps a slot name to the custom-field value with Index 0, 1 or 2. An unknown name or a
		/// missing index gives an empty string; otherwise the stored value is returned as it is.
		/// </summary>
		static string GetCardCustomFieldValue(string field, ICard card)
		{
			ICardCustomFieldValue customFieldValue = null;
			if (field == IntegrationResrc.Outlook_Settings_CustomField1)
			{
				customFieldValue = (from x in card.CustomFieldValues
									where x.Index == 0
									select x).FirstOrDefault();
			}
			else if (field == IntegrationResrc.Outlook_Settings_CustomField2)
			{
				customFieldValue = (from x in card.CustomFieldValues
									where x.Index == 1
									select x).FirstOrDefault();
			}
			else if (field == IntegrationResrc.Outlook_Settings_CustomField3)
			{
				customFieldValue = (from x in card.CustomFieldValues
									where x.Index == 2
									select x).FirstOrDefault();
			}
			if (customFieldValue != null)
			{
				return customFieldValue.Value;
			}
			return String.Empty;
		}

		/// <summary>
		/// Returns true when the contact field differs from the card value. It returns false when
		/// they match, when the field is Categories or unknown (categories are compared
		/// separately), and when the card value is not a date. A missing custom field yields an
		/// empty string, on which Convert.ToDateTime throws FormatException, so no conflict is
		/// reported.
		/// </summary>
		private static bool CompareCustomField(string field, IExContactItem contactItem, string fieldValue)
		{
			if (field == IntegrationResrc.Outlook_Field_Anniversary)
			{
				try
				{
					return (contactItem.Anniversary != Convert.ToDateTime(fieldValue));
				}
				catch
				{
					return false;
				}
			}
			else if (field == IntegrationResrc.Outlook_Field_Birthday)
			{
				try
				{
					return (contactItem.Birthday != Convert.ToDateTime(fieldValue));
				}
				catch
				{
					return false;
				}
			}
			else if (field == IntegrationResrc.Outlook_Field_Spouse)
			{
				return (contactItem.Spouse != fieldValue);
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Mirrors CompareCustomField. A value that is not a date leaves the existing Anniversary
		/// or Birthday as it was. Categories is skipped because categories() puts that value into
		/// the Categories field, and unknown field names change nothing.
		/// </summary>
		private static void SetCustomField(string field, IExContactItem contactItem, string fieldValue)
		{
			if (field == IntegrationResrc.Outlook_Field_Anniversary)
			{
				try
				{
					contactItem.Anniversary = Convert.ToDateTime(fieldValue);
				}
				catch
				{
					//use default
				}
			}
			else if (field == IntegrationResrc.Outlook_Field_Birthday)
			{
				try
				{
					contactItem.Birthday = Convert.ToDateTime(fieldValue);
				}
				catch
				{
					//use default
				}
			}
			else if (field == IntegrationResrc.Outlook_Field_Categories)
			{
				// ignore
			}
			else if (field == IntegrationResrc.Outlook_Field_Spouse)
			{
				contactItem.Spouse = fieldValue;
			}
		}

		#endregion Update Custom fields

		/// <summary>
		/// Method to create or update contact item in Outlook
		/// </summary>
		/// <param name="contactItem"></param>
		/// <param name="card"></param>
		private void CreateOutlookContact(IExContactItem contactItem, ICard card)
		{

			// Shared by the add and update paths. IsConflict compares against this same mapping,
			// so a field added or moved here needs the matching check there.
			ICollection<IAddress> addresses = card.Addresses.Values;
			int i = 0;
			contactItem.CompanyName = card.CompanyName;
			// For individuals, LastName comes from Name and FirstName from Name2. Non-individuals
			// keep whatever names the contact already had.
			if (card.IsIndividual)
			{
				contactItem.LastName = card.Name;
				contactItem.FirstName = card.Name2;
			}
			contactItem.CustomerID = Convert.ToString(card.Id);
			// The fixed notes heading, a newline, then the card notes. IsConflict rebuilds exactly
			// this string to compare Body.
			contactItem.Body = IntegrationResrc.Outlook_Notes_Field + Environment.NewLine + card.Notes;

			contactItem.User1 = card.Identifier;
			// User1 and User2 carry the identifier and type code that GetContactItem and
			// GetCardType read back, and User3 holds the short code from GetUser3.
			contactItem.User2 = GetOutlookCardType(card.Type);
			contactItem.User3 = GetUser3(card);

			contactItem.Categories = categories(card);
			SetcustomFields(contactItem, card);

			// Runs after SetcustomFields, so a custom field mapped to Birthday is overwritten
			// whenever the payroll record has a date of birth.
			if (card.Type == CardType.Employee && _employeePayrollDetailsService != null)
			{
				// extract payroll specific info from employee card
				var EmployeePayrollDetails = _employeePayrollDetailsService.GetEmployeePayrollDetailsByEmployee(card.Id);

				if (EmployeePayrollDetails != null)
				{
					// update Outlook contact item with payroll related info
					if (EmployeePayrollDetails.DateOfBirth != null)
					{
						contactItem.Birthday = (DateTime)EmployeePayrollDetails.DateOfBirth;
					}

					contactItem.Gender = EmployeePayrollDetails.EmployeeGender;

					if (_employmentClassificationService != null)
					{
						if (EmployeePayrollDetails.EmploymentClassificationId != null)
						{
							var employmentClass = _employmentClassificationService.GetItemById((int)EmployeePayrollDetails.EmploymentClassificationId);

							if (employmentClass != null)
							{
								contactItem.JobTitle = employmentClass.Description;
							}
						}
					}
				}
			}

			// The counter i picks the role of each address in enumeration order. The first fills
			// the business fields, or the home fields for employees. The second fills the other
			// address and Email2. The third fills only Email3. Any further addresses are not
			// written.
			foreach (IAddress address in addresses)
			{
				switch (i)
				{
					case 0:
						if (card.Type != CardType.Employee)
						{
							contactItem.BusinessAddressStreet = address.Street;
							contactItem.BusinessAddressCity = address.City;
							contactItem.BusinessAddressState = address.State;
							contactItem.BusinessAddressPostalCode = address.PostalCode;
							contactItem.BusinessAddressCountry = address.Country;
							contactItem.BusinessTelephoneNumber = address.Phone01;
							contactItem.MobileTelephoneNumber = address.Phone02;
							contactItem.OtherTelephoneNumber = address.Phone03;
							contactItem.BusinessFaxNumber = address.Fax;
							contactItem.Email1Address = address.Email;
							contactItem.WebPage = address.WebAddress;
							contactItem.BusinessHomePage = address.WebAddress;
							contactItem.Business2TelephoneNumber = address.Phone02;
							contactItem.BusinessTelephoneNumber = address.Phone01;
							contactItem.PrimaryTelephoneNumber = address.Phone01;

							// For organisations with a contact name, FullName is that name and
							// Initials its first letter followed by a dot. For example, "Sam Lee"
							// gives "S.".
							if (!String.IsNullOrEmpty(address.ContactName) && !card.IsIndividual)
							{
								contactItem.FullName = address.ContactName;
								contactItem.Initials = address.ContactName.Left(1) + ".";
							}
						}
						else
						{
							contactItem.HomeAddressStreet = address.Street;
							contactItem.HomeAddressCity = address.City;
							contactItem.HomeAddressState = address.State;
							contactItem.HomeAddressPostalCode = address.PostalCode;
							contactItem.HomeAddressCountry = address.Country;
							contactItem.HomeTelephoneNumber = address.Phone01;
							contactItem.Home2TelephoneNumber = address.Phone02;
							contactItem.MobileTelephoneNumber = address.Phone02;
							contactItem.OtherTelephoneNumber = address.Phone03;
							contactItem.HomeFaxNumber = address.Fax;
							contactItem.Email1Address = address.Email;
							contactItem.WebPage = address.WebAddress;
							// Employees who are not individuals also get the primary phone. When
							// both names are present, for example FirstName "Jo" and LastName
							// "Ray", FullName becomes "Jo Ray" and Initials "J.R.".
							if (!card.IsIndividual)
							{
								contactItem.PrimaryTelephoneNumber = address.Phone01;
							}
							if (!String.IsNullOrEmpty(contactItem.FirstName) && !String.IsNullOrEmpty(contactItem.LastName))
							{
								contactItem.FullName = contactItem.FirstName + " " + contactItem.LastName;
								contactItem.Initials = contactItem.FirstName.Left(1) + "." + contactItem.LastName.Left(1) + ".";
							}
						}

						// These two are set for both the business and the home branch.
						contactItem.CompanyMainTelephoneNumber = address.Phone01;
						contactItem.OtherFaxNumber = address.Phone03;
						// Display names are set only for organisations and only when both the
						// email and the contact name are present.
						if (!card.IsIndividual && !String.IsNullOrEmpty(address.Email) && !String.IsNullOrEmpty(address.ContactName))
						{
							contactItem.Email1DisplayName = GetEmailDisplayName(address);
						}
						break;
					case 1:
						contactItem.OtherAddressStreet = address.Street;
						contactItem.OtherAddressCity = address.City;
						contactItem.OtherAddressState = address.State;
						contactItem.OtherAddressPostalCode = address.PostalCode;
						contactItem.OtherAddressCountry = address.Country;

						contactItem.Email2Address = address.Email;
						if (!card.IsIndividual && !String.IsNullOrEmpty(address.Email) && !String.IsNullOrEmpty(address.ContactName))
						{
							contactItem.Email2DisplayName = GetEmailDisplayName(address);
						}
						break;
					case 2:
						contactItem.Email3Address = address.Email;
						if (!card.IsIndividual && !String.IsNullOrEmpty(address.Email) && !String.IsNullOrEmpty(address.ContactName))
						{
							contactItem.Email3DisplayName = GetEmailDisplayName(address);
						}
						break;
				}
				i++;
			}
		}

		/// <summary>
		/// Formats the display name as the contact name followed by the email in parentheses.
		/// </summary>
		private static string GetEmailDisplayName(IAddress cardAddress)
		{
			return String.Format("{0} ({1})", cardAddress.ContactName, cardAddress.Email);
		}

		#endregion Updating Contacts

		#region Utility Functions

		/// <summary>
		/// Ordinal, case-sensitive match on the name among the direct subfolders. It returns the
		/// first match, or null when none matches, and Cast throws if a member is not an ExFolder.
		/// </summary>
		public IExFolder GetOutlookFolder(string folderName)
		{
			return _exFolders.Cast<ExFolder>().FirstOrDefault(exFolder => exFolder.Name == folderName);
		}

		/// <summary>
		/// A null or empty name is reported with the invalid-parameters code. The folder is created
		/// as a contacts folder, and any other failure is wrapped with the add-contact code.
		/// </summary>
		public void CreateOutlookFolder(string folderName)
		{
			try
			{
				if (String.IsNullOrEmpty(folderName))
				{
					throw new NullReferenceException("Passed argument 'folderName' of type string  is null");
				}

				_exFolders.Add(folderName, ExOlDefaultFolders.exOlFolderContacts);
			}
			catch (NullReferenceException nullRef)
			{
				throw new HuxleyIntegrationException(ExceptionCodes.INVALID_PARAMETERS_FOR_CONSTRUCTOR, nullRef, "Argument of type string is null");
			}
			catch (Exception ex)
			{
				throw new HuxleyIntegrationException(ExceptionCodes.EXCEPTION_WHILE_ADD_CONTACT_TO_OUTLOOK, ex, "Exception while checking ItemExists in Outlook contacts");
			}
		}

		/// <summary>
		/// An empty folderName uses the construction folder. An empty item collection returns false
		/// without searching. Otherwise the result is true when GetContactItem finds a contact,
		/// which can be a match by name or company alone.
		/// </summary>
		public bool ItemExists(ICard card, string folderName)
		{
			try
			{
				if (card == null)
				{
					throw new NullReferenceException();
				}
				ExItems exItems;
				if (String.IsNullOrEmpty(folderName))
				{
					exItems = _exMAPIFolder.ExItems;
				}
				else
				{
					exItems = GetOutlookFolder(folderName).ExItems;
				}
				bool isItemExists = false;

				if (exItems.Count > 0)
				{
					isItemExists = (GetContactItem(card, folderName, exItems) != null);
				}

				//return true if found false otherwise
				return isItemExists;
			}
			catch (NullReferenceException nullRef)
			{
				throw new HuxleyIntegrationException(ExceptionCodes.INVALID_PARAMETERS_FOR_CONSTRUCTOR, nullRef, "Argument of type Icard can't be null");
			}
			catch (Exception ex)
			{
				throw new HuxleyIntegrationException(ExceptionCodes.EXCEPTION_WHILE_ADD_CONTACT_TO_OUTLOOK, ex, "Exception while checking ItemExists in Outlook contacts");
			}
		}

		/// <summary>
		/// Returns null for a null card and picks the item collection the same way ItemExists does.
		/// </summary>
		public IExContactItem GetContactItem(ICard card, string folderName)
		{
			if (card != null)
			{
				ExItems exItems;
				if (String.IsNullOrEmpty(folderName))
				{
					exItems = _exMAPIFolder.ExItems;
				}
				else
				{
					exItems = GetOutlookFolder(folderName).ExItems;
				}

				return GetContactItem(card, folderName, exItems);
			}
			return null;
		}

		/// <summary>
		/// OfType skips items that are not contacts. The CustomerID match compares the contact's
		/// text with the card id turned into a string.
		/// </summary>
		public IExContactItem GetContactItem(ICard card, string folderName, ExItems exItems)
		{
			ExContactItem outlookContactItem = null;
			if (card != null)
			{
				// Candidates are tried in collection order; a contact matching by CustomerID or
				// Identifier is taken at once, and the first one matching only by name or company is
				// kept in case no later contact matches by CustomerID or Identifier.
				foreach (ExContactItem oItem in exItems.OfType<ExContactItem>())
				{
					if (oItem.CustomerID == Convert.ToString(card.Id))
					{
						//found by ID
						outlookContactItem = oItem;
						break;
					}
					// A contact whose User1 equals DefaultCardIdentifier is never matched by
					// identifier, so contacts still holding the default value do not claim a card
					// that has it too.
					if (oItem.User1 == card.Identifier && oItem.User1 != DefaultCardIdentifier)
					{
						// found by Identifier
						outlookContactItem = oItem;
						break;
					}
					if (outlookContactItem == null && card.IsIndividual && oItem.LastName == card.Name && oItem.FirstName == card.Name2)
					{
						//found by Name
						outlookContactItem = oItem;
					}
					if (outlookContactItem == null && !card.IsIndividual && oItem.CompanyName == card.CompanyName)
					{
						outlookContactItem = oItem;
					}
				}
			}
			return outlookContactItem;
		}

		public bool FolderExists(string folderName)
		{
			// A null or empty name returns false without scanning. String.Compare here is
			// culture-sensitive and case-sensitive, while GetOutlookFolder uses ordinal equality.
			return !String.IsNullOrEmpty(folderName) && _exFolders.Cast<ExFolder>().Any(folder => String.Compare(folder.Name, folderName) == 0);
		}

		#region Conflict Utils

		/// <summary>
		/// Returns true when either argument is null, or when the contact differs from what
		/// CreateOutlookContact would write. It stops at the first difference found, checking
		/// names, custom fields, categories, text fields, addresses and then payroll data.
		/// </summary>
		public bool IsConflict(ICard card, IExContactItem contactItem)
		{
			if (card == null || contactItem == null)
			{
				return true;
			}
			IEnumerable<IAddress> addresses = card.Addresses.Values;
			int addressesCount = 0;
			if (!StringUtility.CompareIgnoreNull(contactItem.CompanyName, card.CompanyName))
			{
				return true;
			}

			// Names are compared only for individuals, because only they get names written.
			if (card.IsIndividual)
			{
				if (!StringUtility.CompareIgnoreNull(contactItem.LastName, card.Name) ||
					!StringUtility.CompareIgnoreNull(contactItem.FirstName, card.Name2))
				{
					return true;
				}
			}

			if (_userSetting1 != null && _userSetting1.Name == IntegrationResrc.Outlook_Settings_CustomField1)
			{
				if (CompareCustomField(_userSetting1.Value, contactItem, GetCardCustomFieldValue(_userSetting1.Name, card)))
				{
					return true;
				}
			}
			if (_userSetting2 != null && _userSetting2.Name == IntegrationResrc.Outlook_Settings_CustomField2)
			{
				if (CompareCustomField(_userSetting2.Value, contactItem, GetCardCustomFieldValue(_userSetting2.Name, card)))
				{
					return true;
				}
			}
			if (_userSetting3 != null && _userSetting3.Name == IntegrationResrc.Outlook_Settings_CustomField3)
			{
				if (CompareCustomField(_userSetting3.Value, contactItem, GetCardCustomFieldValue(_userSetting3.Name, card)))
				{
					return true;
				}
			}

			// compare categories
			string oCategories = String.IsNullOrEmpty(contactItem.Categories) ? string.Empty : contactItem.Categories.Replace(", ", ",");
			string cCategories = categories(card).Replace(", ", ",");

			if (!StringUtility.CompareIgnoreNull(oCategories, cCategories))
			{
				return true;
			}

			if (!StringUtility.CompareIgnoreNull(contactItem.Body, IntegrationResrc.Outlook_Notes_Field + Environment.NewLine + card.Notes) ||
				!StringUtility.CompareIgnoreNull(contactItem.User1, card.Identifier) ||
				!StringUtility.CompareIgnoreNull(contactItem.User2, GetOutlookCardType(card.Type)) ||
				!StringUtility.CompareIgnoreNull(contactItem.User3, GetUser3(card)))
			{
				return true;
			}

			// Address positions follow the same order as in CreateOutlookContact. Most phone and
			// fax fields are compared after StringUtility.RemoveNonNumericChars.
			// PrimaryTelephoneNumber, Business2TelephoneNumber, OtherFaxNumber and the last
			// BusinessTelephoneNumber check are compared as raw text.
			foreach (IAddress address in addresses)
			{
				switch (addressesCount)
				{
					case 0:
						if (card.Type != CardType.Employee)
						{
							if (!StringUtility.CompareIgnoreNull(contactItem.BusinessAddressStreet, address.Street) ||
								!StringUtility.CompareIgnoreNull(contactItem.BusinessAddressCity, address.City) ||
								!StringUtility.CompareIgnoreNull(contactItem.BusinessAddressState, address.State) ||
								!StringUtility.CompareIgnoreNull(contactItem.BusinessAddressPostalCode, address.PostalCode) ||
								!StringUtility.CompareIgnoreNull(contactItem.BusinessAddressCountry, address.Country) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.BusinessTelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone01)) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.MobileTelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone02)) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.OtherTelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone03)) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.BusinessFaxNumber), StringUtility.RemoveNonNumericChars(address.Fax)) ||
								!StringUtility.CompareIgnoreNull(contactItem.Email1Address, address.Email) ||
								!StringUtility.CompareIgnoreNull(contactItem.WebPage, address.WebAddress) ||
								!StringUtility.CompareIgnoreNull(contactItem.PrimaryTelephoneNumber, address.Phone01) ||
								!StringUtility.CompareIgnoreNull(contactItem.OtherFaxNumber, address.Phone03) ||
								!StringUtility.CompareIgnoreNull(contactItem.Business2TelephoneNumber, address.Phone02) ||
								!StringUtility.CompareIgnoreNull(contactItem.BusinessTelephoneNumber, address.Phone01)
							   )
							{
								return true;
							}
						}
						else
						{
							if (!StringUtility.CompareIgnoreNull(contactItem.HomeAddressStreet, address.Street) ||
								!StringUtility.CompareIgnoreNull(contactItem.HomeAddressCity, address.City) ||
								!StringUtility.CompareIgnoreNull(contactItem.HomeAddressState, address.State) ||
								!StringUtility.CompareIgnoreNull(contactItem.HomeAddressPostalCode, address.PostalCode) ||
								!StringUtility.CompareIgnoreNull(contactItem.HomeAddressCountry, address.Country) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.HomeTelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone01)) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.Home2TelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone02)) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.MobileTelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone02)) ||
								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.OtherTelephoneNumber), StringUtility.RemoveNonNumericChars(address.Phone03)) ||

								!StringUtility.CompareIgnoreNull(StringUtility.RemoveNonNumericChars(contactItem.HomeFaxNumber), StringUtility.RemoveNonNumericChars(address.Fax)) ||
								!StringUtility.CompareIgnoreNull(contactItem.Email1Address, address.Email) ||
								!StringUtility.CompareIgnoreNull(contactItem.WebPage, address.WebAddress))
							{
								return true;
							}
						}
						// Checked for both branches, matching the write of
						// CompanyMainTelephoneNumber.
						if (!StringUtility.CompareIgnoreNull(contactItem.CompanyMainTelephoneNumber, address.Phone01))
						{
							return true;
						}
						break;
					// For the second address only the postal fields are compared, and Email2 is
					// not checked.
					case 1:
						if (!StringUtility.CompareIgnoreNull(contactItem.OtherAddressStreet, address.Street) ||
							!StringUtility.CompareIgnoreNull(contactItem.OtherAddressCity, address.City) ||
							!StringUtility.CompareIgnoreNull(contactItem.OtherAddressState, address.State) ||
							!StringUtility.CompareIgnoreNull(contactItem.OtherAddressPostalCode, address.PostalCode) ||
							!StringUtility.CompareIgnoreNull(contactItem.OtherAddressCountry, address.Country))
						{
							return true;
						}
						break;
					// For the third address only Email3 is compared.
					case 2:
						if (!StringUtility.CompareIgnoreNull(contactItem.Email3Address, address.Email))
						{
							return true;
						}
						break;
				}
				addressesCount++;
			}

			// Mirrors the payroll write. Birthday is checked only when a date of birth exists, and
			// the job title only when the classification is found.
			if (card.Type == CardType.Employee && _employeePayrollDetailsService != null)
			{
				// compare outlook item with employee card for new changes
				var EmployeePayrollDetails = _employeePayrollDetailsService.GetEmployeePayrollDetailsByEmployee(card.Id);

				if (EmployeePayrollDetails != null)
				{
					// compare Date Of Birth 
					if (EmployeePayrollDetails.DateOfBirth != null)
					{
						if (contactItem.Birthday != (DateTime)EmployeePayrollDetails.DateOfBirth)
							return true;
					}

					// compare gender
					if (contactItem.Gender != EmployeePayrollDetails.EmployeeGender)
						return true;

					if (_employmentClassificationService != null)
					{
						if (EmployeePayrollDetails.EmploymentClassificationId != null)
						{
							IEmploymentClassification employmentClass = _employmentClassificationService.GetItemById((int)EmployeePayrollDetails.EmploymentClassificationId);
							if (employmentClass != null)
							{
								if (contactItem.JobTitle != employmentClass.Description)
									return true;
							}
						}
					}
				}
			}

			// No check found a difference.
			return false;
		}
		#endregion Conflict Utils

		/// <summary>
		/// Builds a short code from the first three characters of the name (individuals) or company
		/// name, with spaces removed and upper-cased, followed by the last three digits of the id.
		/// </summary>
		public string GetUser3(ICard card)
		{
			string datasource = card.IsIndividual ? card.Name.Replace(" ", "").Left(3).ToUpper() : card.CompanyName.Replace(" ", "").Left(3).ToUpper();

			string strCardId = card.Id.ToString();
			// Short ids are zero-padded and long ids keep only their last three digits. For
			// example, id 7 gives "007" and id 1234 gives "234", so two cards can share the same
			// code.
			if (strCardId.Length < 3)
			{
				strCardId = strCardId.PadLeft(3, '0');
			}

			string UserID = strCardId.Substring(strCardId.Length - 3, 3);
			return datasource + UserID;
		}
		/// <summary>
		/// Get Outlook card Names that are stored in the user2 property of the contact
		/// These are used for making conflict resolution
		/// </summary>
		/// <param name="cardType"></param>
		/// <returns></returns>
		public string GetOutlookCardType(CardType cardType)
		{
			// Types outside the four mapped ones, such as GeneralCard, give an empty string.
			string type = string.Empty;
			switch (cardType)
			{
				case CardType.Customer:
					type = IntegrationResrc.Outlook_Type_CUSTTYPE;
					break;
				case CardType.Employee:
					type = IntegrationResrc.Outlook_Type_EMPTYPE;
					break;
				case CardType.Person:
					type = IntegrationResrc.Outlook_Type_PERSTYPE;
					break;
				case CardType.Supplier:
					type = IntegrationResrc.Outlook_Type_VENDTYPE;
					break;
			}
			return type;
		}

		/// <summary>
		/// The inverse of GetOutlookCardType. Any other text, including an empty string, maps to
		/// GeneralCard.
		/// </summary>
		public CardType GetCardType(string outlookType)
		{
			if (outlookType == IntegrationResrc.Outlook_Type_CUSTTYPE)
			{
				return CardType.Customer;
			}
			if (outlookType == IntegrationResrc.Outlook_Type_EMPTYPE)
			{
				return CardType.Employee;
			}
			if (outlookType == IntegrationResrc.Outlook_Type_PERSTYPE)
			{
				return CardType.Person;
			}
			if (outlookType == IntegrationResrc.Outlook_Type_VENDTYPE)
			{
				return CardType.Supplier;
			}

			return CardType.GeneralCard;
		}

        /// <summary>
        /// A User1 value that GetContactItem ignores as an identity. It stays null until assigned.
        /// </summary>
        public string DefaultCardIdentifier
        {
            get;
            set;
        }

		#endregion Utility Functions

		#endregion public methods

		#region Destructors

		public void Dispose()
		{
			// Only the folder references are dropped. After this call, any method that reaches a
			// folder throws NullReferenceException.
			_exMAPIFolder = null;
			_exFolders = null;
		}

		#endregion Destructors
		#region setCustomisedUserProperty
		public void setCustomisedUserProperty(IUserProperty userSetting1, IUserProperty userSetting2, IUserProperty userSetting3, IUserProperty userSetting4)
		{
			// Null arguments pass through as null. A non-null argument of the wrong property type
			// throws InvalidCastException.
			_userSetting1 = (IUserPropertyString)userSetting1;
			_userSetting2 = (IUserPropertyString)userSetting2;
			_userSetting3 = (IUserPropertyString)userSetting3;
			_userSetting4 = (IUserPropertyBool)userSetting4;
		}

        public IIntEmployeePayrollDetailsService IntEmployeePayrollDetailsService
        {
			set
			{
				// The profile is checked at assignment time. Outside the Australian region the
				// value is discarded and the field stays null.
				if (_profile.ComplianceRegion == ComplianceRegion.Australian)
				{
					_employeePayrollDetailsService = value;
				}
			}
		}

		public ITagService IntTagService
		{
			set
			{
				// No check is made here. The value must be set before any add, update or conflict
				// check, since categories uses it on every call.
				_intTagService = value;
			}
		}

		public IIntEmploymentClassificationService IntEmploymentClassificationService
		{
			set
			{
				if (_profile.ComplianceRegion == ComplianceRegion.Australian)
				{
					_employmentClassificationService = value;
				}
			}
		}
		#endregion setCustomisedUserProperty

		#region PGEN 
		/// <summary>
		/// Auto generate log message from ICard object
		/// </summary>
		/// <param name="card"></param>
		/// <returns></returns>
		public string GenLogString(ICard card)
		{
			// The tag and address parts supply their own leading separators, so no comma is added
			// before them. For example, card 5 with tags 2 and 7 gives
			// "5,...,Customer,2,7,identifier...".
			string result = card.Id + "," + IfEmptyOrNullReturnEmptry(card.Name)
				+ "," + IfEmptyOrNullReturnEmptry(card.Name2)
				+ "," + IfEmptyOrNullReturnEmptry(card.CompanyName)
				+ "," + IfEmptyOrNullReturnEmptry(card.Notes)
				+ "," + IfEmptyOrNullReturnEmptry(card.Type.ToString())
				+ IfEmptyOrNullReturnEmptry(GenTagLog(",", card.Tags))
				+ "," + IfEmptyOrNullReturnEmptry(card.Identifier)
				+ IfEmptyOrNullReturnEmptry(GenAddressLog(",", card.Addresses.Values.ToList()));

			return result;
		}

		protected string GenTagLog(string seperator, IList<int> tags)
		{
			// Each tag is prefixed with the separator. Tags 2 and 7 with "," give ",2,7", and an
			// empty list gives an empty string.
			return tags.Aggregate(string.Empty, (current, i) => current + (seperator + i));
		}
		/// <summary>
		/// Generate string value of a collection of IAddress objects
		/// Limitation: as flat IAddress values are passed to function
		/// </summary>
		/// <param name="seperator"></param>
		/// <param name="addresses"></param>
		/// <returns></returns>
		protected string GenAddressLog(string seperator, IList<IAddress> addresses)
		{
			// Writes thirteen separator-prefixed fields per address, so two addresses add
			// twenty-six fields, and an empty list adds nothing.
			string result = string.Empty;
			foreach (IAddress address in addresses)
			{
				result += seperator + IfEmptyOrNullReturnEmptry(address.Street);
				result += seperator + IfEmptyOrNullReturnEmptry(address.City);
				result += seperator + IfEmptyOrNullReturnEmptry(address.State);
				result += seperator + IfEmptyOrNullReturnEmptry(address.PostalCode);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Country);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Salutation);
				result += seperator + IfEmptyOrNullReturnEmptry(address.ContactName);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Email);
				result += seperator + IfEmptyOrNullReturnEmptry(address.WebAddress);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Fax);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Phone01);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Phone02);
				result += seperator + IfEmptyOrNullReturnEmptry(address.Phone03);
			}
			return result;
		}
		/// <summary>
		/// Auto log outlook contact item to log string
		/// </summary>
		/// <param name="contact"></param>
		/// <returns></returns>
		public string GenLogString(IExContactItem contact)
		{
			// The field order starts with CustomerID, follows the contact's business, home and
			// other groups, and ends with Birthday.
			string result = contact.CustomerID + "," + IfEmptyOrNullReturnEmptry(contact.LastName)
			+ "," + IfEmptyOrNullReturnEmptry(contact.FirstName)
			+ "," + IfEmptyOrNullReturnEmptry(contact.CompanyName)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Body)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Categories)
			+ "," + IfEmptyOrNullReturnEmptry(contact.User2)
			+ "," + IfEmptyOrNullReturnEmptry(contact.User1)
			+ "," + IfEmptyOrNullReturnEmptry(contact.User3)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessAddressStreet)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessAddressCity)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessAddressPostalCode)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessAddressState)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessAddressCountry)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessFaxNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessTelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Business2TelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.BusinessHomePage)
			+ "," + IfEmptyOrNullReturnEmptry(contact.CompanyMainTelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Email1Address)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeAddressStreet)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeAddressCity)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeAddressPostalCode)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeAddressState)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeAddressCountry)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeTelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.HomeFaxNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.MobileTelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.PrimaryTelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Email2Address)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherAddressStreet)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherAddressCity)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherAddressPostalCode)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherAddressState)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherAddressCountry)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherFaxNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.OtherTelephoneNumber)
			+ "," + IfEmptyOrNullReturnEmptry(contact.WebPage)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Email3Address)
			+ "," + IfEmptyOrNullReturnEmptry(contact.Birthday.ToString());

			return result;
		}
		/// <summary>
		/// Turns null into an empty string and returns any other value unchanged.
		/// </summary>
		private static string IfEmptyOrNullReturnEmptry(string str)
		{
			if (String.IsNullOrEmpty(str))
			{
				str = string.Empty;
			}
			return str;
		}
		#endregion PGEN
	}
}
