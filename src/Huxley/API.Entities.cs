using System.Collections.Generic;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public enum CardType
    {
        Customer,
        Supplier,
        Employee,
        Person,
        GeneralCard
    }

    public enum Gender
    {
        Female,
        Male,
        NotSpecified
    }

    /// <summary>
    /// A business card: a customer, supplier, employee or personal contact.
    /// </summary>
    public interface ICard
    {
        int Id { get; }
        string Identifier { get; }
        /// <summary>
        /// Last name of an individual, or the card's name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// First name of an individual.
        /// </summary>
        string Name2 { get; }
        string CompanyName { get; }
        string Notes { get; }
        bool IsIndividual { get; }
        CardType Type { get; }
        /// <summary>
        /// Ids of the tags given to the card.
        /// </summary>
        IList<int> Tags { get; }
        /// <summary>
        /// Addresses in the card's order; the first is the main one.
        /// </summary>
        IDictionary<int, IAddress> Addresses { get; }
        IEnumerable<ICardCustomFieldValue> CustomFieldValues { get; }
    }

    public interface ICardCustomFieldValue
    {
        /// <summary>
        /// Zero-based number of the custom field.
        /// </summary>
        int Index { get; }
        string Value { get; }
    }

    public interface ITag
    {
        int Id { get; }
        string Name { get; }
        bool IsSystem { get; }
    }

    /// <summary>
    /// A user setting: its name and, in the derived interfaces, its value.
    /// </summary>
    public interface IUserProperty
    {
        string Name { get; }
    }

    public interface IUserPropertyString : IUserProperty
    {
        string Value { get; }
    }

    public interface IUserPropertyBool : IUserProperty
    {
        bool? Value { get; }
    }
}
