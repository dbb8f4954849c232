/*
 * Four values; their declared order fixes their integers at 0 to 3.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookSync
{
    public enum OutlookFolder
    {
        CUSTTYPE,
        VENDTYPE,
        EMPTYPE,
        PERSTYPE
    }
}
