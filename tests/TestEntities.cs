/*
 * Supplies plain implementations of the product interfaces that the sync tests build by hand. They
 * cover cards with their addresses, custom field values and tags, string and flag settings, a
 * profile holding a compliance region, and a payroll service backed by two dictionaries. Apart
 * from TagService's fixed list and PayrollService's lookups, these types only hold the values the
 * tests set.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.API.Services.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.MsOffice.Integration.Tests
{
    // The entities and services that the product hands to the library, kept as plain values.
    internal class Card : ICard
    {
        public int Id { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string CompanyName { get; set; }
        public string Notes { get; set; }
        public bool IsIndividual { get; set; }
        public CardType Type { get; set; }
        /// <summary>
        /// Collections start as empty instances because the tests use collection initializers such
        /// as Tags = { 1 }. Those add to the existing object and would throw NullReferenceException
        /// on null.
        /// </summary>
        public IList<int> Tags { get; set; } = new List<int>();
        /// <summary>
        /// The key is the address index: tests put the first address under 0 and a second under 1.
        /// </summary>
        public IDictionary<int, IAddress> Addresses { get; set; } = new Dictionary<int, IAddress>();
        public IEnumerable<ICardCustomFieldValue> CustomFieldValues { get; set; } = new List<ICardCustomFieldValue>();
    }

    internal class Address : IAddress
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

    internal class CustomFieldValue : ICardCustomFieldValue
    {
        /// <summary>
        /// Zero-based: Index 0 is the value the settings call Custom Field 1.
        /// </summary>
        public int Index { get; set; }
        public string Value { get; set; }
    }

    internal class Tag : ITag
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The tests expect only system tags to reach a contact's categories.
        /// </summary>
        public bool IsSystem { get; set; }
    }

    internal class TagService : ITagService
    {
        /// <summary>
        /// Returns a new array on each call, with one system tag and one non-system tag; an id
        /// outside these, such as 3, has no tag.
        /// </summary>
        public IEnumerable<ITag> GetAllItems()
        {
            return new[]
            {
                new Tag { Id = 1, Name = "VIP", IsSystem = true },
                new Tag { Id = 2, Name = "Local", IsSystem = false }
            };
        }
    }

    internal class Setting : IUserPropertyString
    {
        /// <summary>
        /// The name and value are fixed once the object is built.
        /// </summary>
        public Setting(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    internal class FlagSetting : IUserPropertyBool
    {
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a flag may hold no value.
        /// </summary>
        public bool? Value { get; set; }
    }

    internal class Profile : IUIProductProfile
    {
        public ComplianceRegion ComplianceRegion { get; set; }
    }

    internal class PayrollDetails : IEmployeePayrollDetails
    {
        public DateTime? DateOfBirth { get; set; }
        public Gender EmployeeGender { get; set; }
        public int? EmploymentClassificationId { get; set; }
    }

    internal class Classification : IEmploymentClassification
    {
        public string Description { get; set; }
    }

    internal class PayrollService : IIntEmployeePayrollDetailsService, IIntEmploymentClassificationService
    {
        /// <summary>
        /// Public so a test can replace an entry midway and have later lookups return the new
        /// object.
        /// </summary>
        public readonly Dictionary<int, IEmployeePayrollDetails> Employees = new Dictionary<int, IEmployeePayrollDetails>();
        public readonly Dictionary<int, IEmploymentClassification> Classifications = new Dictionary<int, IEmploymentClassification>();

        public IEmployeePayrollDetails GetEmployeePayrollDetailsByEmployee(int employeeId)
        {
            // A missing employee Id gives null rather than an exception, and so does a missing
            // classification id below.
            return Employees.TryGetValue(employeeId, out var details) ? details : null;
        }

        public IEmploymentClassification GetItemById(int id)
        {
            return Classifications.TryGetValue(id, out var classification) ? classification : null;
        }
    }
}
