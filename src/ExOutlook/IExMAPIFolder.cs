/*
 * Contract for a root folder, exposing its subfolders and its contact items.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public interface IExMAPIFolder
    {
        ExFolders ExFolders { get; }
        ExItems ExItems { get; }  
    }   
}
