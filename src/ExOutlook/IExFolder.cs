/*
 * Contract for one Outlook folder: a read-write name and a snapshot of its contact items.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public interface IExFolder
    {
        string Name { get; set; }
        ExItems ExItems { get; }     
    }   
}
