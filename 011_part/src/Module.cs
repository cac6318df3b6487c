/*
 * Connects native C++ strings, containers, variants, archives and an MFC application object to
 * managed code, and runs the module's load, unload and exit-callback bookkeeping. Native routines
 * are reached through extern declarations. The managed methods mostly read and write native
 * objects at fixed byte offsets that assume 4-byte pointers. File persistence copies a native file
 * name into a managed String and passes it to the Hex or Json readers and writers. Loading goes
 * through Initialize, which takes a reference on lq; on failure Cleanup releases it, and the
 * message held in a GCHandle-backed holder becomes the ModuleLoadException text. Exit callbacks
 * are appended to a growable table of encoded function pointers under a Monitor lock whose
 * references LockCount tracks.
 */
using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Resources;
using System.Threading;
using CrtImplementationDetails;

internal partial class Module
    {
        /// <summary>
        /// OnDomainUnload sets this to 1 with Interlocked.Exchange, so only the first unload
        /// notification after initialization runs the exit callbacks; ResetUninitialized puts it
        /// back to 0. FixedAddressValueType keeps each of these statics at a fixed address, so
        /// native code can hold pointers to them.
        /// </summary>
        [FixedAddressValueType]
        internal static Int32 Uninitialized;
        /// <summary>
        /// This progress field, like the other Progress.State fields here, is returned to
        /// Progress.State.NotStarted by its matching Reset method.
        /// </summary>
        [FixedAddressValueType]
        internal static Progress.State InitializedVtables;
        [FixedAddressValueType]
        internal static bool DefaultDomainFlag;
        [FixedAddressValueType]
        internal static Progress.State InitializedNative;
        /// <summary>
        /// OnDomainUnload does nothing while this is 0, whatever the state of Uninitialized.
        /// ResetInitialized returns it to 0.
        /// </summary>
        [FixedAddressValueType]
        internal static Int32 Initialized;
        [FixedAddressValueType]
        internal static Progress.State InitializedPerProcess;
        [FixedAddressValueType]
        internal static Progress.State InitializedPerAppDomain;
        /// <summary>
        /// Entry count of the app-domain exit table. _initatexit_app_domain sets it to 32, and
        /// _atexit_helper raises it in step with the table's byte size, at 4 bytes per entry.
        /// </summary>
        [FixedAddressValueType]
        internal static UInt32 __exit_list_size_app_domain;
        /// <summary>
        /// Start and end of the app-domain exit table, stored only in EncodePointer form. Equal
        /// values mean the table is empty. Every reader must pass them through DecodePointer before
        /// using them as addresses.
        /// </summary>
        [FixedAddressValueType]
        internal unsafe static delegate*<void>* __onexitbegin_app_domain;
        [FixedAddressValueType]
        internal unsafe static delegate*<void>* __onexitend_app_domain;
        /// <summary>
        /// Raw GCHandle value kept as a pointer. GetLockHandle turns it back into a GCHandle, and
        /// AddLockReference clears it before a new lock object is created.
        /// </summary>
        [FixedAddressValueType]
        internal unsafe static void* LockHandle;
        /// <summary>
        /// Counts InitializeLock calls not yet matched by ReleaseLock. It restarts at 0 when a new
        /// lock is created, and xj is called when it falls back to 0.
        /// </summary>
        [FixedAddressValueType]
        internal static Int32 LockCount;

        /// <summary>
        /// DecodePointer is paired with EncodePointer below. The exit-table pointers are stored
        /// only in encoded form, and every read in _atexit_helper decodes them first. A raw pointer
        /// written into those fields would not decode to the intended address.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = false)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        public unsafe static extern void* DecodePointer(void* Ptr);

        [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", PreserveSig = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = false)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        public unsafe static extern void* _encoded_null();

        [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = false)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        public unsafe static extern void* EncodePointer(void* Ptr);

        /// <summary>
        /// From here on native routines are declared with MethodImplOptions.Unmanaged. Those using
        /// CallingConvention.ThisCall receive the native object as their first argument, which is
        /// why most string, variant, archive and container wrappers take the object pointer as p0.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* AssignString(ATL._CString* p0, ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* AssignString(ATL._CString* p0, SByte* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* ConstructString(ATL._CString* p0, SByte* p1, 
            ATL.IAtlStringMgr* p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL.IAtlStringMgr* GetStringManager(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern std.exception* ConstructException(std.exception* p0, 
            std.exception* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern std.exception* ConstructException(std.exception* p0, 
            SByte** p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DestroyException(std.exception* p0);

        /// <summary>
        /// With StdCall this takes the exception object pointer and its throw descriptor as two
        /// separate arguments.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void* @new(UInt32 p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void ReleaseAnsiBuffer(SByte* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void OrphanAll(std._Container_base0* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 CompareString(ATL._CString* p0, Char* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* ConstructString(ATL._CString* p0, Char* p1);

        /// <summary>
        /// Like the C runtime function of this name, it parses a leading integer from a
        /// null-terminated wide string.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 _wtoi(Char* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* ConstructString(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 VariantClear(tagVARIANT* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern COleVariant* CopyVariant(COleVariant* p0, COleVariant* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DestroyString(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* ConstructString(ATL._CString* p0, ATL._CString* p1);

        /// <summary>
        /// Returns the character buffer of a native string. HexSave, JsonSave and JsonLoad copy
        /// from it into a managed String before the native string can change.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Char* GetString(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DeleteArray(void* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void delete(void* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static extern bool IsEmptyString(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* TrimString(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* MidString(ATL._CString* p0, ATL._CString* p1, Int32 p2, Int32 p3);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* ConstructString(ATL._CString* p0, Char* p1, Int32 p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 VarUdateFromDate(Double p0, UInt32 p1, 
            UDATE* p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 LoadResourceString(ATL._CString* p0, UInt32 p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* AppendString(ATL._CString* p0, Char* p1);

        /// <summary>
        /// GetBuffer, GetLength and ReleaseBuffer take the same string type as their first
        /// argument. A buffer obtained this way is normally finished with ReleaseBuffer before the
        /// string is used again.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Char* GetBuffer(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0, Int32 p1);

        /// <summary>
        /// Like the C runtime function of this name, it writes at most p1 wide characters,
        /// including the terminator, into p0 and returns the count written, or 0 when the result
        /// does not fit.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern UInt32 wcsftime(Char* p0, UInt32 p1, Char* p2, 
            tm* p3);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 GetLength(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void ReleaseBuffer(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0, Int32 p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern double _wtof(Char* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void AfxVariantInit(tagVARIANT* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* ConstructSimpleString(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0, 
            ATL.IAtlStringMgr* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL.IAtlStringMgr* AfxGetStringManager();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, 
            UInt16 p2, UInt16 p3);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void ChangeVariantType(COleVariant* p0, UInt16 p1, tagVARIANT* p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern COleVariant* AssignVariant(COleVariant* p0, ATL._CString* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void AfxThrowMemoryException();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void AfxThrowOleException(Int32 p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void EmptyString(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 BaseInitInstance(CWinApp* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DestroyWinApp(CWinApp* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern CWinApp* ConstructWinApp(CWinApp* p0, Char* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern UInt16 GetCharAt(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0, Int32 p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* AssignString(ATL._CString* p0, Char* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 ReplaceString(ATL._CString* p0, Char* p1, Char* p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 FindString(ATL._CString* p0, Char* p1, Int32 p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* MakeUpper(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* MakeLower(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* LeftString(ATL._CString* p0, ATL._CString* p1, 
            Int32 p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* RightString(ATL._CString* p0, ATL._CString* p1, 
            Int32 p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Char* AllocSysString(ATL._CString* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void ConcatenateStrings(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0, 
            Char* p1, Int32 p2, Char* p3, Int32 p4);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* ConstructString(ATL._CString* p0, 
            ATL.IAtlStringMgr* p1);

        /// <summary>
        /// Returns the number of bytes actually read. SerializeElements treats any count below the
        /// request as failure.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern UInt32 ArchiveRead(CArchive* p0, void* p1, UInt32 p2);

        /// <summary>
        /// SerializeElements calls this with cause 3 and a null file name when an archive read
        /// comes up short.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void AfxThrowArchiveException(Int32 p0, Char* p1);

        /// <summary>
        /// Takes a byte count, not an element count. SerializeElements multiplies its element
        /// chunks by 4 before calling it.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void ArchiveWrite(CArchive* p0, void* p1, UInt32 p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern CPlex* CreatePlex(CPlex** p0, UInt32 p1, UInt32 p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void FreePlexChain(CPlex* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern UInt32 ReadArchiveCount(CArchive* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void WriteArchiveCount(CArchive* p0, UInt32 p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void free(void* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 VarDateFromStr(Char* p0, UInt32 p1, UInt32 p2, 
            Double* p3);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void VariantInit(tagVARIANT* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 atoi(SByte* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void SetStringArrayAt(CStringArray* p0, Int32 p1, ATL._CString* p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DestroyStringArray(CStringArray* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern CStringArray* ConstructStringArray(CStringArray* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern COleVariant* AssignVariant(COleVariant* p0, COleVariant* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern __POSITION* AddStringToList(CStringList* p0, ATL._CString* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern __POSITION* FindListIndex(CStringList* p0, Int32 p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void DestroyStringList(CStringList* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern CStringList* ConstructStringList(CStringList* p0, Int32 p1);

        /// <summary>
        /// Like the Windows API of this name, it converts p3 wide characters from p2 into the code
        /// page p0 and returns the number of bytes written. With p5 at 0 it returns the size needed
        /// instead.
        /// </summary>
        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 WideCharToMultiByte(UInt32 p0, UInt32 p1, 
            Char* p2, Int32 p3, SByte* p4, Int32 p5, SByte* p6, Int32* p7);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern double strtod(SByte* p0, SByte** p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void SysFreeString(Char* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern ATL._CString* AppendString(ATL._CString* p0, ATL._CString* p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.ThisCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void AppendChar(ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___* p0, 
            Char p1);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void AfxThrowInvalidArgException();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 WideStringLength(Char* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void* NewArray(UInt32 p0);

        /// <summary>
        /// PostDllMainConstruct calls this with reason 1 and PostDllMainDestruct with reason 0,
        /// each time passing the instance handle stored in the PostDllMain object.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 InternalDllMain(HINSTANCE__* p0, UInt32 p1, void* p2);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern Int32 AfxIsModuleDll();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern HINSTANCE__* AfxGetInstanceHandleHelper();

        /// <summary>
        /// Always called with a null module handle: reason 1 from PostRawDllMainConstruct and
        /// RawDllMainAttach, reason 0 from RawDllMainDetach.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 RawDllMain(HINSTANCE__* p0, UInt32 p1, void* p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern void* _getFiberPtrId();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void _amsg_exit(Int32 p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void __security_init_cookie();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.StdCall,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Sleep(UInt32 p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void _cexit();

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal unsafe static extern Int32 __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

        [DllImport("", EntryPoint = "", PreserveSig = true, CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void terminate();

        internal unsafe static void HexLoad(CHexFilePersister* t, ATL._CString* fileName, IModuleType* pModuleType, IShaftAgent* pShaftAgent, 
            IGlobalVariableAgent* pGlobalVariableAgent)
        {
        }

        /// <summary>
        /// Saves the module to a hex file. mj first builds a device model from the module type,
        /// shaft agent and global-variable agent, then HexFileWriter writes that model to the path
        /// taken from fileName.
        /// </summary>
        internal unsafe static void HexSave(CHexFilePersister* t, ATL._CString* fileName, IModuleType* pModuleType, IShaftAgent* pShaftAgent, 
            IGlobalVariableAgent* pGlobalVariableAgent)
        {
            HexFilePersister.Model.DeviceModel model = mj(t, pModuleType, pShaftAgent, pGlobalVariableAgent);
            // new String(char*) copies characters up to the first zero, so fileName must hold a
            // null-terminated buffer. The managed copy no longer depends on the native string.
            String path = new String((Char*)GetString((ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___*)fileName));
            new HexFilePersister.HexFileWriter().Save(path, model);
        }

        /// <summary>
        /// Frees the vector's storage and leaves it empty. The first of three pointer slots is the
        /// storage start. After the optional free, all three slots are set to null, so a second
        /// call only rewrites the nulls.
        /// </summary>
        internal unsafe static void VectorTidy(std.vector* t)
        {
            // A null start means nothing was allocated, so both OrphanAll and delete are skipped.
            if (*(void**)t != null)
            {
                // OrphanAll runs on the container while its storage still exists; the delete comes
                // after it.
                OrphanAll((std._Container_base0*)t);
                delete(*(void**)t);
            }
            ((void**)t)[0] = null;
            ((void**)t)[1] = null;
            ((void**)t)[2] = null;
        }

        /// <summary>
        /// Deletes the head node whose pointer sits at byte offset 4 of the list. The pointer in
        /// the list is left unchanged, so the list must not be used through it afterwards.
        /// </summary>
        internal unsafe static void FreeHead(std.list* t)
        {
            delete(*(void**)((Byte*)t + 4));
        }

        /// <summary>
        /// Deletes exactly one node. The count argument is ignored, so this suits only single-node
        /// frees.
        /// </summary>
        internal unsafe static void FreeNode(std.allocator* t, std.tree._Node* _Ptr, UInt32 __unnamed001)
        {
            delete((void*)_Ptr);
        }

        /// <summary>
        /// These accessors fix the tree-node layout used here: left child at offset 0, parent at 4,
        /// right child at 8, a color byte at 20 and a nil flag byte at 21. EraseSubtree and
        /// RootNode read the same offsets directly, so any layout change must update them too.
        /// </summary>
        internal unsafe static SByte* NodeColor(std.tree._Node* _Pnode)
        {
            return (SByte*)((Byte*)_Pnode + 20);
        }

        /// <summary>
        /// A nonzero byte here marks the sentinel node. EraseSubtree stops when it reaches one.
        /// </summary>
        internal unsafe static SByte* NodeIsNil(std.tree._Node* _Pnode)
        {
            return (SByte*)((Byte*)_Pnode + 21);
        }

        internal unsafe static std.tree._Node** NodeLeft(std.tree._Node* _Pnode)
        {
            return (std.tree._Node**)_Pnode;
        }

        internal unsafe static std.tree._Node** NodeParent(std.tree._Node* _Pnode)
        {
            return (std.tree._Node**)((Byte*)_Pnode + 4);
        }

        internal unsafe static std.tree._Node** NodeRight(std.tree._Node* _Pnode)
        {
            return (std.tree._Node**)((Byte*)_Pnode + 8);
        }

        /// <summary>
        /// Deletes _Rootnode and everything below it. Each right subtree is handled by a recursive
        /// call, while the left chain is walked by the loop, so recursion depth grows with right
        /// links along a path rather than with subtree size. For a node with left child A and a nil
        /// right child, the recursive call on the nil right returns at once, the node is deleted,
        /// and the loop continues with A.
        /// </summary>
        internal unsafe static void EraseSubtree(std.tree_val* t, std.tree._Node* _Rootnode)
        {
            std.tree._Node* node = _Rootnode;
            // Stops on the nil flag byte, so the shared sentinel is never deleted, and passing the
            // sentinel itself deletes nothing.
            while (*((SByte*)node + 21) == 0)
            {
                // The right subtree is erased before its parent is freed, because its pointer
                // lives inside the parent's memory.
                EraseSubtree(t, *(std.tree._Node**)((Byte*)node + 8));
                // The left child is read before delete, since the node's memory cannot be read
                // after it is freed.
                std.tree._Node* next = *(std.tree._Node**)node;
                delete((void*)node);
                node = next;
            }
        }

        /// <summary>
        /// Reads the head node pointer at offset 4 of the tree value and returns the address of
        /// that head's parent slot (offset 4, as in NodeParent). Reading or writing through the
        /// result gets or replaces the root without walking the tree.
        /// </summary>
        internal unsafe static std.tree._Node** RootNode(std.tree_val* t)
        {
            return (std.tree._Node**)(*(Byte**)((Byte*)t + 4) + 4);
        }

        internal unsafe static void SwapChars(SByte* _Left, SByte* _Right)
        {
            SByte temp = *_Left;
            *_Left = *_Right;
            *_Right = temp;
        }

        /// <summary>
        /// Passes the COleVariant straight to VariantClear, which relies on the COleVariant
        /// beginning with its tagVARIANT. The HRESULT from VariantClear is discarded.
        /// </summary>
        internal unsafe static void ClearVariant(COleVariant* t)
        {
            VariantClear((tagVARIANT*)t);
        }

        /// <summary>
        /// Same flow as HexSave: pi builds the device from the three agents, and fileName is copied
        /// into a managed String before JsonFileWriter.Write receives it.
        /// </summary>
        internal unsafe static void JsonSave(CJsonFilePersister* t, ATL._CString* fileName, IModuleType* pModuleType, IShaftAgent* pShaftAgent, 
            IGlobalVariableAgent* pGlobalVariableAgent)
        {
            JsonFilePersister.Model.Device device = pi(t, pModuleType, pShaftAgent, pGlobalVariableAgent);
            JsonFilePersister.JsonFileWriter.Write(new String((Char*)GetString((ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___*)fileName)), device);
        }

        internal unsafe static void JsonLoad(CJsonFilePersister* t, ATL._CString* fileName, IModuleType* pModuleType, IShaftAgent* pShaftAgent, 
            IGlobalVariableAgent* pGlobalVariableAgent)
        {
            // Reads a device from the file named by fileName.
            JsonFilePersister.Model.Device device = JsonFilePersister.JsonFileReader.Read(new String((Char*)GetString((ATL._CStringT_char__StrTraitMFC_DLL__ATL__ChTraitsCRT_char___*)fileName)));
            // A null device skips everything, so the agents are left as they were when nothing
            // could be read.
            if ((Object)device != null)
            {
                // ow applies the loaded device to the module type, shaft agent and global-variable
                // agent before the device is released.
                ow(t, device, pModuleType, pShaftAgent, pGlobalVariableAgent);
                // Disposal happens only when the device implements IDisposable. It runs after ow
                // returns normally.
                IDisposable disposable = (Object)device as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null when no global-variable agent is given. Otherwise it creates a module whose
        /// Type is "Generic" and has pq fill it from the agent, passing 0 as the last argument.
        /// </summary>
        internal unsafe static JsonFilePersister.Model.Module CreateGenericModule(CJsonFilePersister* t, IGlobalVariableAgent* pGlobalVariableAgent)
        {
            if (pGlobalVariableAgent == null)
                return null;
            JsonFilePersister.Model.Module ar = new JsonFilePersister.Model.Module();
            ar.Type = "Generic";
            pq(t, ar, pGlobalVariableAgent, 0);
            return ar;
        }

        /// <summary>
        /// Turns a failing HRESULT into an MFC exception. One specific value goes to
        /// AfxThrowMemoryException, which throws before the OLE call is reached. Every other value
        /// goes to AfxThrowOleException with hr unchanged.
        /// </summary>
        internal static void ThrowOleError(int hr)
        {
            if (hr == unchecked((int)0x8007000E))
                AfxThrowMemoryException();
            AfxThrowOleException(hr);
        }

        internal unsafe static void DestroyApp(CParamFilePersiterWrapperApp* t)
        {
            DestroyWinApp((CWinApp*)t);
        }

        /// <summary>
        /// Runs the base CWinApp initialization but discards its result and always reports 1.
        /// </summary>
        internal unsafe static Int32 InitInstance(CParamFilePersiterWrapperApp* t)
        {
            BaseInitInstance((CWinApp*)t);
            return 1;
        }

        internal unsafe static UInt32 GetDefaultDelay(CWinApp* t)
        {
            return 5000;
        }

        internal unsafe static void* GetNullPointer(CWinApp* t)
        {
            return null;
        }

        internal unsafe static UInt32 GetZero(CWinApp* t)
        {
            return 0;
        }

        /// <summary>
        /// Each TestFlag method reads the same 32-bit field at byte offset 172 of the CWinApp
        /// object and masks one bit. It returns the bit's own value rather than 1. For example,
        /// with the field at 0x2C (44), TestFlag32 returns 32, TestFlag8 returns 8 and TestFlag4
        /// returns 4, while TestFlag16, TestFlag2 and TestFlag1 return 0. Callers should test for
        /// nonzero rather than compare with 1.
        /// </summary>
        internal unsafe static Int32 TestFlag32(CWinApp* t)
        {
            return *(Int32*)((Byte*)t + 172) & 32;
        }

        internal unsafe static Int32 TestFlag16(CWinApp* t)
        {
            return *(Int32*)((Byte*)t + 172) & 16;
        }

        internal unsafe static Int32 TestFlag8(CWinApp* t)
        {
            return *(Int32*)((Byte*)t + 172) & 8;
        }

        internal unsafe static Int32 TestFlag4(CWinApp* t)
        {
            return *(Int32*)((Byte*)t + 172) & 4;
        }

        internal unsafe static Int32 TestFlag2(CWinApp* t)
        {
            return *(Int32*)((Byte*)t + 172) & 2;
        }

        internal unsafe static Int32 TestFlag1(CWinApp* t)
        {
            return *(Int32*)((Byte*)t + 172) & 1;
        }

        internal unsafe static void Dump(CObject* t, CDumpContext* dc) { }

        internal unsafe static void AssertValid(CObject* t) { }

        internal unsafe static void Serialize(CObject* t, CArchive* ar) { }

        /// <summary>
        /// Compares the two 16-byte values byte by byte. It returns 0 at the first difference and 1
        /// only when all 16 bytes match, so passing the same pointer twice returns 1.
        /// </summary>
        internal unsafe static Int32 IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
        {
            Byte* left = (Byte*)rguid1;
            Byte* right = (Byte*)rguid2;
            for (UInt32 index = 0; index < 16; index++)
            {
                if (left[index] != right[index])
                    return 0;
            }
            return 1;
        }

        internal static int _AfxInitManaged()
        {
            return 0;
        }

        /// <summary>
        /// Hands ul to _atexit_m for later use. ul itself is not called here.
        /// </summary>
        internal unsafe static void RegisterExitCallback()
        {
            _atexit_m((delegate*<void>)&ul);
        }

        /// <summary>
        /// Maps one ASCII hex digit to its value, accepting '0' to '9', 'a' to 'f' and 'A' to 'F'.
        /// Any other character falls through every test and yields the initial 0.
        /// </summary>
        internal static Byte HexDigitValue(SByte ch1)
        {
            Byte result;

            result = 0;
            // Adding a byte offset wraps the wanted range so it starts at 0, letting one unsigned
            // comparison check both ends. '0' is 48, and 48 + 208 = 256 wraps to 0, so '0' to '9'
            // give 0 to 9. Anything below '0' wraps to a large value and fails the test.
            if ((Byte)((Byte)ch1 + 208) <= 9u)
            {
                result = (Byte)((Byte)ch1 - 48);
                return result;
            }
            // 'a' is 97, and 97 + 159 wraps to 0. For 'c' (99) the sum wraps to 2, which is within
            // 5, and 99 - 87 gives 12.
            if ((Byte)((Byte)ch1 + 159) <= 5u)
            {
                result = (Byte)((Byte)ch1 - 87);
                return result;
            }
            // Upper case uses 191 so that 'A' (65) wraps to 0. 'F' (70) gives 70 - 55 = 15, and
            // 'G' (71) wraps to 6, fails the test and returns 0.
            if ((Byte)((Byte)ch1 + 191) <= 5u)
                result = (Byte)((Byte)ch1 - 55);
            return result;
        }

        /// <summary>
        /// Stores dfData into the variant's value area at byte offset 8, converted to the type the
        /// variant already carries. The 16-bit type tag at offset 0 is never changed. A tag with no
        /// case leaves the value bytes untouched.
        /// </summary>
        internal unsafe static void SetVariantFromDouble(Double dfData, COleVariant* vData)
        {
            Byte* data = (Byte*)vData + 8;
            // Adding or subtracting 0.5 before a truncating cast rounds half away from zero. For
            // example, 2.5 becomes 3.0 and then 3, -2.5 becomes -3.0 and then -3, and 2.4 becomes
            // 2.9 and then 2. Only the cases that read rounded get this rounding; the others
            // truncate dfData.
            Double rounded = dfData >= 0.0 ? dfData + 0.5 : dfData - 0.5;

            // The 16-bit tag is widened to int before the subtraction, so tags 0 and 1 give
            // negative values and match no case. Case 0 is tag 2 (16-bit integer), case 1 is tag 3
            // (32-bit integer), and cases 2 and 3 are tags 4 and 5 (single and double). There are
            // no cases for tags 6 to 10, 12 to 15, or above 21.
            switch (*(UInt16*)vData - 2)
            {
                case 0:
                    *(Int16*)data = (Int16)(Int32)rounded;
                    break;
                case 1:
                    *(Int32*)data = (Int32)rounded;
                    break;
                case 2:
                    *(Single*)data = (Single)dfData;
                    break;
                case 3:
                    *(Double*)data = dfData;
                    break;
                // Tag 11 stores the truncated value as a 16-bit integer without rounding.
                // GetDoubleFromVariant reads this tag back only as 1.0 or 0.0, so 0.7 stores 0 and
                // reads back 0.0, while 2.0 stores 2 and reads back 1.0.
                case 9:
                    *(Int16*)data = (Int16)(Int32)dfData;
                    break;
                // Tag 16 truncates to a signed byte without rounding.
                case 14:
                    *(SByte*)data = (SByte)(Int32)dfData;
                    break;
                // Tag 17 keeps only the low 8 bits of the truncated value: 300.7 truncates to 300,
                // and 300 & 255 stores 44.
                case 15:
                    *(SByte*)data = (SByte)((Int32)(UInt32)dfData & 255);
                    break;
                // Tag 18 rounds first, then keeps the low 16 bits: 65536.4 rounds to 65536 and
                // stores 0, and 40000.5 rounds to 40001, which is stored as is.
                case 16:
                    *(Int16*)data = (Int16)((Int32)(UInt32)rounded & 65535);
                    break;
                // Tags 19, 20 and 21 round and then store a 32-bit unsigned, 64-bit signed and
                // 64-bit unsigned value respectively.
                case 17:
                    *(UInt32*)data = (UInt32)rounded;
                    break;
                case 18:
                    *(Int64*)data = (Int64)rounded;
                    break;
                case 19:
                    *(UInt64*)data = (UInt64)rounded;
                    break;
            }
        }

        /// <summary>
        /// Reads the value area at offset 8 as the type named by the tag, using the same tag
        /// numbering as SetVariantFromDouble, and widens it to double. Tags with no case return
        /// 0.0, so a result of 0.0 does not by itself show that the stored value is zero.
        /// </summary>
        internal unsafe static Double GetDoubleFromVariant(COleVariant* vData)
        {
            Byte* data = (Byte*)vData + 8;
            Double result;

            switch (*(UInt16*)vData - 2)
            {
                case 0:
                    result = *(Int16*)data;
                    break;
                case 1:
                    result = *(Int32*)data;
                    break;
                case 2:
                    result = *(Single*)data;
                    break;
                case 3:
                    result = *(Double*)data;
                    break;
                case 9:
                    // Any nonzero 16-bit value here yields 1.0, so the magnitude stored by
                    // SetVariantFromDouble for this tag is not returned.
                    result = *(Int16*)data != 0 ? 1.0 : 0.0;
                    break;
                case 14:
                    result = *(SByte*)data;
                    break;
                case 15:
                    // The byte is read unsigned here, while tag 16 (case 14) is read signed, so
                    // the same bit pattern 0xFF gives 255.0 here and -1.0 there.
                    result = *(Byte*)data;
                    break;
                case 16:
                    result = *(UInt16*)data;
                    break;
                case 17:
                    result = *(UInt32*)data;
                    break;
                case 18:
                    result = *(Int64*)data;
                    break;
                case 19:
                    result = *(Int64*)data;
                    break;
                default:
                    result = 0.0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the byte at lpData + index, or 0 when lpData is null. index is not
        /// range-checked, so callers must keep it inside the buffer. A 0 result can come either
        /// from a null pointer or from a stored zero byte.
        /// </summary>
        internal unsafe static Byte GetByteAt(void* lpData, Int32 index)
        {
            Byte result; 

            result = 0;
            if (lpData != null)
                result = *((Byte*)lpData + index);
        
            return result;
        }
        
        /// <summary>
        /// Moves nCount raw 4-byte element values between the array and the archive; the objects
        /// they point to are not serialized. Bit 0 of the 32-bit field at offset 24 of the archive
        /// picks the direction: clear means write, set means read into pElements.
        /// </summary>
        internal unsafe static void SerializeElements(CArchive* ar, CFindString** pElements, Int32 nCount)
        {
            // A null array is accepted only when nCount is 0; otherwise
            // AfxThrowInvalidArgException is raised before any data moves.
            if (nCount != 0 && pElements == null)
                AfxThrowInvalidArgException();
            // This bit selects the branch: clear writes pElements to the archive, set reads from
            // the archive into pElements.
            if ((*(Int32*)((Byte*)ar + 24) & 1) == 0)
            {
                // nCount is reinterpreted as unsigned, so 0 skips the loop and nothing is written.
                UInt32 remaining = (UInt32)nCount;
                Byte* current = (Byte*)pElements;
                while (remaining > 0)
                {
                    // A chunk holds at most 0x1FFFFFFF elements, so chunk * 4 stays within UInt32
                    // at 0x7FFFFFFC bytes. For nCount 3 there is a single chunk of 3 elements, or
                    // 12 bytes.
                    UInt32 chunk = remaining < 0x1FFFFFFF ? remaining : 0x1FFFFFFF;
                    ArchiveWrite(ar, current, chunk * 4);
                    remaining -= chunk;
                    // The cursor advances in bytes, matching the byte count just passed to
                    // ArchiveWrite.
                    current += chunk * 4;
                }
            }
            else
            {
                // The read branch uses the same chunking as the write branch, so the archive
                // always sees byte counts that are multiples of 4.
                UInt32 remaining = (UInt32)nCount;
                Byte* current = (Byte*)pElements;
                while (remaining > 0)
                {
                    UInt32 chunk = remaining < 0x1FFFFFFF ? remaining : 0x1FFFFFFF;
                    UInt32 byteCount = chunk * 4;
                    // A read that returns fewer bytes than requested is reported through
                    // AfxThrowArchiveException with cause 3. The return after it ends the method
                    // even if that call comes back.
                    if (ArchiveRead(ar, current, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(3, null);
                        return;
                    }
                    remaining -= chunk;
                    current += chunk * 4;
                }
            }
        }

        /// <summary>
        /// Stores in the first 32-bit field whether AfxIsModuleDll reports a DLL, and the instance
        /// handle at offset 4. It then calls InternalDllMain with reason 1 only in the DLL case.
        /// PostDllMainDestruct reads both fields back and sends reason 0 under the same condition,
        /// so each attach has a matching detach.
        /// </summary>
        internal unsafe static PostDllMain* PostDllMainConstruct(PostDllMain* t)
        {
            *(Int32*)t = 0;
            *(Int32*)t = AfxIsModuleDll();
            // The handle is stored even when the module is not a DLL, but PostDllMainDestruct uses
            // it only when the flag is nonzero.
            HINSTANCE__* instance = AfxGetInstanceHandleHelper();
            *(HINSTANCE__**)((Byte*)t + 4) = instance;
            if (*(Int32*)t != 0)
                InternalDllMain(instance, 1, null);
            return t;
        }

        internal unsafe static void PostDllMainDestruct(PostDllMain* t)
        {
            if (*(Int32*)t != 0)
                InternalDllMain(*(HINSTANCE__**)((Byte*)t + 4), 0, null);
        }

        /// <summary>
        /// Sends reason 1 to RawDllMain with a null handle and returns t unchanged. Unlike
        /// RawDllMainAttach, it registers no reason-0 call.
        /// </summary>
        internal unsafe static PostRawDllMain* PostRawDllMainConstruct(PostRawDllMain* t)
        {
            RawDllMain(null, 1, null);
            return t;
        }

        internal unsafe static void RawDllMainAttach()
        {
            RawDllMain(null, 1, null);
            // The detach call is queued with _atexit_m rather than made here, so each attach is
            // paired with a later reason-0 call.
            _atexit_m((delegate*<void>)&RawDllMainDetach);
        }

        internal unsafe static void RawDllMainDetach()
        {
            RawDllMain(null, 0, null);
        }

        /// <summary>
        /// Returns false only when the vcclrit reason still holds UInt32.MaxValue and the DllMain
        /// reason is 0 or 1. Both fields use UInt32.MaxValue as a special value. For example, a
        /// DllMain reason of 1 with the vcclrit reason at UInt32.MaxValue gives false, and a
        /// DllMain reason of 2 gives true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static Boolean IsSafeForManagedCode()
        {
            if (__native_dllmain_reason == UInt32.MaxValue)
                return true;
            if (__native_vcclrit_reason != UInt32.MaxValue)
                return true;
            return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
        }

        /// <summary>
        /// Always throws. The new exception keeps both the load failure and the exception raised
        /// while cleaning up after it. nestedException is null when the cleanup threw something
        /// that is not a System.Exception.
        /// </summary>
        internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
        {
            throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
        }

        /// <summary>
        /// Builds a System.Guid from the native 16-byte layout. A 32-bit field at offset 0 and two
        /// 16-bit fields at offsets 4 and 6 are followed by the bytes at offsets 8 to 15 in order,
        /// matching the argument order of the Guid constructor.
        /// </summary>
        [SecuritySafeCritical]
        internal unsafe static System.Guid ToManagedGuid(_GUID* guid)
        {
            System.Guid result = new System.Guid(*((Int32*)guid), (Int16)*((Int16*)guid + 2), (Int16)*((Int16*)guid + 3), *((Byte*)guid + 8), *((Byte*)guid + 9), *((Byte*)guid + 10), *((Byte*)guid + 11),*((Byte*)guid + 12), *((Byte*)guid + 13), *((Byte*)guid + 14), *((Byte*)guid + 15));
            return result; 
        }

        [SecuritySafeCritical]
        internal unsafe static Int32 KeepAliveCallback(void* cookie)
        {
            GC.KeepAlive(0x7FFFFFFF);
            return 0;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when wb() holds and ln is false,
        /// or when wc() holds, lp is false and native startup is still uninitialized.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static Boolean NeedsCleanup()
        {
            return (wb() && !ln || wc() && !lp && __native_startup_state == __enative_startup_state.__uninitialized) ? true : false;
        }

        /// <summary>
        /// Each Reset method returns one status field to its starting value: counters to 0, the
        /// default-domain flag to false, and progress fields to Progress.State.NotStarted.
        /// </summary>
        internal static void ResetInitialized()
        {
            Initialized = 0;
        }

        internal static void ResetUninitialized()
        {
            Uninitialized = 0;
        }

        internal static void ResetDefaultDomainFlag()
        {
            DefaultDomainFlag = false;
        }

        internal static void ResetInitializedPerProcess()
        {
            InitializedPerProcess = Progress.State.NotStarted;
        }

        internal static void ResetInitializedNative()
        {
            InitializedNative = Progress.State.NotStarted;
        }

        internal static void ResetInitializedPerAppDomain()
        {
            InitializedPerAppDomain = Progress.State.NotStarted;
        }

        internal static void ResetInitializedVtables()
        {
            InitializedVtables = Progress.State.NotStarted;
        }

        /// <summary>
        /// Sets the holder message before calling we. If we throws, the text GetHolderTarget
        /// returns afterwards is this default-appdomain message rather than an earlier one.
        /// </summary>
        [SecurityCritical]
        internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* t)
        {
            SetHolderTarget((GCHandleHolder*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
            we();
        }

        /// <summary>
        /// Stores its own failure text first, then subscribes OnDomainUnload through
        /// ModuleUninitializer. OnDomainUnload's once-only check then guards every unload
        /// notification it receives.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal unsafe static void RegisterUnloadEvents(LanguageSupport* t)
        {
            SetHolderTarget((GCHandleHolder*)t, "The C++ module failed to load during registration for the unload events.\n");
            EventHandler handler = new EventHandler(OnDomainUnload);
            ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
        }

        [SecurityCritical]
        internal static void InvokeAppExitCallback()
        {
            _app_exit_callback();
        }

        /// <summary>
        /// Runs _exit_callback, clears ln, and when lt is set also calls _cexit, returns native
        /// startup to uninitialized and clears lt. lp is cleared last. cookie is ignored and 0 is
        /// always returned. The flags and startup state changed here are the inputs NeedsCleanup
        /// reads.
        /// </summary>
        [SecurityCritical]
        internal unsafe static Int32 NativeExitCallback(void* cookie)
        {
            _exit_callback();
            ln = false;
            if (lt)
            {
                _cexit();
                // The startup state is reset only together with _cexit, so a later check of
                // __native_startup_state shows uninitialized only after the C runtime exit work
                // has run.
                __native_startup_state = __enative_startup_state.__uninitialized;
                lt = false;
            }
            lp = false;
            return 0;
        }

        /// <summary>
        /// Does nothing until Initialized is nonzero. Interlocked.Exchange then lets only the first
        /// caller that finds Uninitialized at 0 continue, so repeated unload events run the exit
        /// callbacks once. That caller drops one reference from lq, runs _app_exit_callback, and
        /// calls wv only if the count reached 0.
        /// </summary>
        [PrePrepareMethod]
        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static void OnDomainUnload(Object source, EventArgs arguments)
        {
            if (Initialized != 0 &&
                Interlocked.Exchange(ref Uninitialized, 1) == 0)
            {
                // lastReference comes from the value Decrement returns, not from a later read, so
                // among concurrent callers only one can see 0.
                Boolean lastReference = Interlocked.Decrement(ref lq) == 0;
                _app_exit_callback();
                if (lastReference)
                    wv();
            }
        }

        /// <summary>
        /// Undoes the reference Initialize took: it decrements lq, runs the app exit callback, and
        /// calls wv when this was the last reference. Anything thrown during that work becomes a
        /// ModuleLoadExceptionHandlerException holding both innerException and the new exception,
        /// so the original failure is kept.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal unsafe static void Cleanup(LanguageSupport* t, System.Exception innerException)
        {
            try
            {
                Boolean lastReference = Interlocked.Decrement(ref lq) == 0;
                InvokeAppExitCallback();
                if (lastReference)
                    wv();
            }
            catch (System.Exception nestedException)
            {
                ThrowNestedModuleLoadException(innerException, nestedException);
            }
            catch
            {
                // This handler catches exceptions that are not System.Exception, which have
                // nothing to pass, so null stands for the nested exception.
                ThrowNestedModuleLoadException(innerException, null);
            }
        }

        /// <summary>
        /// A LanguageSupport begins with a GCHandleHolder, so its construction and destruction are
        /// just the holder's. Construct it before any SetHolderTarget or GetHolderTarget call,
        /// since both rebuild a GCHandle from the stored slot.
        /// </summary>
        [SecurityCritical]
        internal unsafe static LanguageSupport* LanguageSupportConstruct(LanguageSupport* t)
        {
            HolderConstruct((GCHandleHolder*)t);
            return t;
        }

        [SecurityCritical]
        internal unsafe static void LanguageSupportDestruct(LanguageSupport* t)
        {
            HolderDestruct((GCHandleHolder*)t);
        }

        /// <summary>
        /// Loads the module's language support. It records a failure message, takes a reference on
        /// lq and runs ws. Any failure releases the reference through Cleanup if one was taken and
        /// is rethrown as ModuleLoadException, carrying whatever message the holder held at that
        /// moment.
        /// </summary>
        [DebuggerStepThrough]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        internal unsafe static void Initialize(LanguageSupport* t)
        {
            Boolean referenceTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The generic message is set first. Any later SetHolderTarget call replaces it, so
                // the exception text names the last stage that set one.
                SetHolderTarget((GCHandleHolder*)t, "The C++ module failed to load.\n");
                RuntimeHelpers.PrepareConstrainedRegions();
                // The increment and the flag sit in the finally of an empty try inside a
                // constrained region, so a thread abort cannot fall between them. referenceTaken
                // then tells both handlers whether Cleanup has a reference to release. A failure
                // before the increment skips Cleanup, so lq is not decremented without a matching
                // increment.
                try { }
                finally
                {
                    Interlocked.Increment(ref lq);
                    referenceTaken = true;
                }
                ws(t);
            }
            catch (System.Exception innerException)
            {
                if (referenceTaken)
                    Cleanup(t, innerException);
                // The holder's current message becomes the exception text, and the original
                // exception stays attached as the inner one.
                throw new ModuleLoadException(GetHolderTarget((GCHandleHolder*)t), innerException);
            }
            catch
            {
                if (referenceTaken)
                    Cleanup(t, null);
                // The second handler catches exceptions that are not System.Exception, so no inner
                // exception can be attached.
                throw new ModuleLoadException(GetHolderTarget((GCHandleHolder*)t), (System.Exception)null);
            }
        }

        /// <summary>
        /// Allocates a normal GCHandle with a null target and stores its IntPtr value in the
        /// holder's first pointer slot. SetHolderTarget, GetHolderTarget and HolderDestruct all
        /// rebuild the GCHandle from that slot.
        /// </summary>
        [DebuggerStepThrough]
        [SecuritySafeCritical]
        internal unsafe static GCHandleHolder* HolderConstruct(GCHandleHolder* t)
        {
            System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
            *(void**)t = handle.ToPointer();
            return t;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal unsafe static void HolderDestruct(GCHandleHolder* t)
        {
            // Frees the handle and then nulls the slot, so the holder no longer refers to a freed
            // handle. Holder methods must not be called after this.
            System.IntPtr handle = new System.IntPtr(*(void**)t);
            System.Runtime.InteropServices.GCHandle gchandle = (System.Runtime.InteropServices.GCHandle)handle;
            gchandle.Free();
            *(void**)t = null;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal unsafe static GCHandleHolder* SetHolderTarget(GCHandleHolder* ar, String t)
        {
            System.IntPtr handle = new System.IntPtr(*(void**)ar);
            System.Runtime.InteropServices.GCHandle gchandle = (System.Runtime.InteropServices.GCHandle)handle;
            // Replacing the target drops the previous message. Only the latest string is kept, and
            // the handle keeps it reachable.
            gchandle.Target = t;
            return ar;
        }

        /// <summary>
        /// Returns the last string stored by SetHolderTarget, or null if none was set since
        /// HolderConstruct.
        /// </summary>
        [SecuritySafeCritical]
        internal unsafe static String GetHolderTarget(GCHandleHolder* t)
        {
            IntPtr handle = new IntPtr(*(void**)t);
            GCHandle gchandle = (GCHandle)handle;

            return (String)gchandle.Target;
        }

        /// <summary>
        /// Rebuilds a GCHandle from the raw LockHandle value and returns it boxed, or returns null
        /// when LockHandle is null. Callers must unbox the result to GCHandle.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal unsafe static System.ValueType GetLockHandle()
        {
            if (LockHandle != null)
            {
                System.IntPtr handle = new System.IntPtr(LockHandle);
                return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
            }
            return null;
        }

        [DebuggerStepThrough]
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static Boolean IsLockInitialized()
        {
            // The lock counts as present whenever xi returns a non-null object. EnterLock,
            // ExitLock, AddLockReference and InitializeLock all rely on this test.
            Boolean initialized = xi() != null ? true : false;
            return initialized;
        }

        /// <summary>
        /// Creates the lock on first use. When none exists, it clears LockHandle, hands a new
        /// object to xh and restarts LockCount at 0; it then counts this reference. After the first
        /// call LockCount is 1, and each later call adds one without creating a new object.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal unsafe static void AddLockReference()
        {
            if (!IsLockInitialized())
            {
                LockHandle = null;
                xh(new System.Object());
                LockCount = 0;
            }
            ++LockCount;
        }

        /// <summary>
        /// Takes the Monitor on the lock object and returns true, or returns false without locking
        /// when there is no lock. Only a true result should be paired with ExitLock, as
        /// _atexit_helper does.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static Boolean EnterLock()
        {
            Boolean result; 
            result = false;
            if (IsLockInitialized())
            {
                System.Threading.Monitor.Enter((System.Object)xi());
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Releases the Monitor when a lock object exists. Monitor.Exit throws
        /// SynchronizationLockException if the current thread does not hold it.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static Boolean ExitLock()
        {
            Boolean result;
            result = false;
            if (IsLockInitialized())
            {
                System.Threading.Monitor.Exit(xi());
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Adds a reference and reports whether a lock object exists afterwards. _initatexit_m and
        /// _initatexit_app_domain use the result to decide whether to allocate their tables.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static Boolean InitializeLock()
        {
            AddLockReference();
            return IsLockInitialized();
        }

        /// <summary>
        /// Drops one reference and calls xj only when the count is exactly 0. Each call should
        /// match an earlier InitializeLock.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void ReleaseLock()
        {
            --LockCount;
            if (LockCount == 0)
                xj();
        }

        /// <summary>
        /// Appends func to an exit table described by encoded begin and end pointers plus an entry
        /// count, all passed by address, so one routine works on any table laid out this way, such
        /// as those _initatexit_m and _initatexit_app_domain create. It returns 0 after a
        /// successful append, and -1 when func is null, when no lock exists, or when no memory can
        /// be had.
        /// </summary>
        [SecurityCritical]
        internal unsafe static Int32 _atexit_helper(delegate*<void> func, UInt32* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
        {
            // registered stays null unless the append completes. The code after the finally uses
            // it to tell success from a swallowed OutOfMemoryException.
            delegate*<void> registered = null;
            if (func == null)
                return -1;
            if (EnterLock())
            {
                try
                {
                    try
                    {
                        // Both ends are decoded while the Monitor is held, so another append
                        // cannot move them between this read and the write-back.
                        delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*__ponexitbegin_e);
                        delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*__ponexitend_e);
                        // The used size is measured in bytes, and the shift by 2 below turns it
                        // into an entry count at 4 bytes per entry.
                        Int32 usedBytes = (Int32)((Byte*)end - (Byte*)begin);
                        // Grows when the entries in use reach the count. With a count of 32 and 32
                        // entries (128 bytes) in use, 31 < 32, so the table grows. At 31 entries,
                        // 31 < 31 is false and the new entry fits.
                        if (*__pexit_list_size - 1 < (UInt32)usedBytes >> 2)
                        {
                            try
                            {
                                // The block grows by its current byte size capped at 2048 bytes,
                                // while the count grows by itself capped at 512, keeping both in
                                // step at 4 bytes per entry. A count of 32 gives a 256-byte block
                                // and a count of 64. At a count of 1024 the block goes from 4096
                                // to 6144 bytes and the count to 1536.
                                UInt32 byteSize = *__pexit_list_size * 4;
                                UInt32 growth = byteSize < 2048 ? byteSize : 2048;
                                System.IntPtr block = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((Int32)(byteSize + growth)));
                                // end is rebuilt from the saved byte offset because ReAllocHGlobal
                                // may move the block, which would leave the old pointers invalid.
                                end = (delegate*<void>*)((Byte*)block.ToPointer() + usedBytes);
                                begin = (delegate*<void>*)block.ToPointer();
                                UInt32 size = *__pexit_list_size;
                                *__pexit_list_size = size + (512 < size ? 512 : size);
                            }
                            catch (System.OutOfMemoryException)
                            {
                                // If the larger request fails, retry with only 8 more bytes than
                                // the current table, and raise the count by the 2 entries they
                                // hold.
                                System.IntPtr block = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((Int32)(*__pexit_list_size * 4 + 8)));
                                // The same offset rebuild is needed here, since the smaller
                                // reallocation may also move the block.
                                end = (delegate*<void>*)((Byte*)block.ToPointer() + usedBytes);
                                begin = (delegate*<void>*)block.ToPointer();
                                *__pexit_list_size = *__pexit_list_size + 2;
                            }
                        }
                        *end = func;
                        // func has just been written at the old end, and end now moves past it.
                        // Both ends are re-encoded before being stored, so the fields stay in the
                        // form DecodePointer expects.
                        end++;
                        registered = func;
                        *__ponexitbegin_e = (delegate*<void>*)EncodePointer((void*)begin);
                        *__ponexitend_e = (delegate*<void>*)EncodePointer((void*)end);
                    }
                    catch (System.OutOfMemoryException)
                    {
                    }
                }
                finally
                {
                    // Released in the finally because the table code can throw. It runs only
                    // inside the branch where EnterLock returned true, so the Monitor is always
                    // held here.
                    ExitLock();
                }
                if (registered != null)
                    return 0;
            }
            // Reached when no lock exists, or when an OutOfMemoryException was swallowed before
            // registered was set.
            return -1;
        }

        /// <summary>
        /// Creates the exit table only when a lock exists. A 128-byte block from AllocHGlobal holds
        /// 32 four-byte entries. ly and lz both receive the same encoded start, which means an
        /// empty table, and lx receives 32. Returns 1 on success and 0 when no lock could be set
        /// up.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal unsafe static Int32 _initatexit_m()
        {
            Int32 result = 0;
            if (InitializeLock())
            {
                System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
                // The start is stored encoded, so _atexit_helper's DecodePointer calls recover the
                // real block address.
                ly = (delegate*<void>*)EncodePointer(block.ToPointer());
                lz = ly;
                lx = 32;
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Sets up the app-domain table the same way as _initatexit_m, but returns 1 even when
        /// InitializeLock reports no lock. In that case the three app-domain fields are left as
        /// they were.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal unsafe static Int32 _initatexit_app_domain()
        {
            if (InitializeLock())
            {
                System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
                __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
                __onexitend_app_domain = __onexitbegin_app_domain;
                // 32 matches the 128-byte block at 4 bytes per entry. _atexit_helper relies on
                // this count to decide when to grow.
                __exit_list_size_app_domain = 32;
            }
            return 1;
        }

        /// <summary>
        /// Takes the handle of the module that defines ThisModule, so tokens resolved through it
        /// refer to that module's metadata.
        /// </summary>
        [DebuggerStepThrough]
        internal static System.ModuleHandle GetThisModuleHandle()
        {
            return typeof(ThisModule).Module.ModuleHandle;
        }

        /// <summary>
        /// Treats the incoming pointer value as a 32-bit method metadata token, resolves it in this
        /// module, and returns the native entry point from GetFunctionPointer. The value must be a
        /// valid method token for this module, or ResolveMethodHandle throws.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
        {
            System.ModuleHandle moduleHandle = GetThisModuleHandle();
            // Only the low 32 bits of the pointer value are used as the token.
            System.RuntimeMethodHandle method = moduleHandle.ResolveMethodHandle((Int32)(void*)methodToken);
            System.IntPtr pointer = method.GetFunctionPointer();
            return (delegate*<void*>)pointer.ToPointer();
        }
    }
