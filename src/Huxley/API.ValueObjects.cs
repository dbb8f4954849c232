namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// One address of a card with its contact details.
    /// </summary>
    public interface IAddress
    {
        string Street { get; }
        string City { get; }
        string State { get; }
        string PostalCode { get; }
        string Country { get; }
        string Phone01 { get; }
        string Phone02 { get; }
        string Phone03 { get; }
        string Fax { get; }
        string Email { get; }
        string WebAddress { get; }
        string ContactName { get; }
        string Salutation { get; }
    }
}
