/*
 * Declares the Outlook Attachments COM interface locally. ComImport together with the Guid and
 * TypeIdentifier attributes lets the runtime treat this interface as equivalent to the COM
 * interface with the same GUID. DefaultMember marks Item as the default member. Only Add is
 * declared. Its arguments are marshalled as VARIANTs, and all but Source are optional.
 */
namespace Microsoft.Office.Interop.Outlook
{
    [System.Reflection.DefaultMember("Item")]
    [System.Runtime.InteropServices.Guid("0006303C-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.ComImport()]
    public interface Attachments : System.Collections.IEnumerable
    {
        /// <summary>
        /// Add is bound by its dispatch ID. InternalCall means the runtime supplies the call, so
        /// the method has no C# body. The result comes back as an Attachment interface, and callers
        /// may omit Type, Position and DisplayName.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(
                        System.Runtime.InteropServices.UnmanagedType.Interface)]
        Attachment Add(
            [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(
                        System.Runtime.InteropServices.UnmanagedType.Struct)]
                object Source,
            [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(
                        System.Runtime.InteropServices.UnmanagedType.Struct)]
                object Type,
            [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(
                        System.Runtime.InteropServices.UnmanagedType.Struct)]
                object Position,
            [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(
                        System.Runtime.InteropServices.UnmanagedType.Struct)]
                object DisplayName);
    }
} 
