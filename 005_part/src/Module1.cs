/*
 * Helpers that read and write native objects through fixed byte offsets. They cover a download
 * task, task-pool parameters, a window handle, a growable array of 16-byte SYSTEMTIME records, a
 * node-based container keyed by ATL strings, a small-buffer byte string, a CStringArray and the
 * MD5 step functions. Each helper takes the object pointer as its first argument h, and helpers
 * share state only through the fields at those offsets, so a layout change must reach every helper
 * that reads the same offset. Pointers are stored and rebuilt as 32-bit values, so the code relies
 * on addresses fitting in 32 bits.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// On the first call this creates an InoCommunication built around a callback made from the
    /// interface at h+16. It holds the object in a GCHandle and stores the handle's value in the
    /// 32-bit slot at h+24. Later calls find the slot nonzero and reuse the same object. The model
    /// from axd is passed to DownLoad, and the result is turned into 1 for true and 0 for false.
    /// </summary>
    internal unsafe static int axc(CDownloadTask* h)
    {
        object model;
        IntPtr ptr;
        GCHandle handle;
        InoCommunicationEx.InoCommunication obj;
        int res;

        if ((long)0 == (long)(*(uint*)((byte*)h + 24)))
        {
            IntPtr intptr = GCHandle.ToIntPtr(GCHandle.Alloc(new InoCommunicationEx.InoCommunication(new InoCommunicationEx.DownLoadMessageCallback((IDownLoadCallback*)((byte*)h + 16)))));
            *(uint*)((byte*)h + 24) = (uint)intptr.ToPointer();
        }
        // The stored uint is turned back into the GCHandle to reach the same object instance, so
        // the handle value must survive the round trip through 32 bits.
        ptr = new IntPtr(*(uint*)((byte*)h + 24));
        handle = GCHandle.FromIntPtr(ptr);
        obj = (InoCommunicationEx.InoCommunication)handle.Target;
        model = axd(h);
        res = obj.DownLoad(model) ? 1 : 0;
        return res;
    }

    /// <summary>
    /// Assigns the output directory to the string field at h+20 through cbu.
    /// </summary>
    internal unsafe static void axh(CDownloadTask* h, ATL.af* strOutputDir)
    {
        cbu((ATL.af*)((byte*)h + 20), strOutputDir);
    }

    /// <summary>
    /// Returns the window handle field at offset 32, or a null handle when the window pointer
    /// itself is null, so callers may pass an absent window.
    /// </summary>
    internal unsafe static HWND__* axk(CWnd* h)
    {
        uint res;

        if (h == null)
        {
            res = 0;
        }
        else
        {
            res = *(uint*)((byte*)h + 32);
        }
        return (HWND__*)res;
    }

    /// <summary>
    /// CTaskPoolParam layout, as read by ayc, axr, axl, bfz and bga: the pool type is at offset 0,
    /// a string at 4 and a window pointer at 8.
    /// </summary>
    internal unsafe static CWnd* axl(CTaskPoolParam* h)
    {
        return (CWnd*)(*(uint*)((byte*)h + 8));
    }

    internal unsafe static void axr(CTaskPoolParam* h)
    {
        cbx((ATL.af*)((byte*)h + 4));
    }

    internal unsafe static TaskPoolType ayc(CTaskPoolParam* h)
    {
        return (TaskPoolType)(*(uint*)h);
    }

    internal unsafe static void ayj(std.ct* h)
    {
        ayx((std.cu*)h);
    }

    internal unsafe static void ayr(CFunctionUsageUploadTask* h, ATL.af* message)
    {
        // Shows the message text in a message box; the task pointer h is not read.
        AfxMessageBox(cbw((ATL.ch*)message), 0u, 0u);
    }

    internal unsafe static void ayt(CFunctionUsageUploadTask* h, ATL.af* fileName)
    {
        cbu((ATL.af*)((byte*)h + 20), fileName);
    }

    /// <summary>
    /// Delegates to azk on the underlying container and returns h, so the call can be chained like
    /// an assignment.
    /// </summary>
    internal unsafe static std.ct* ayv(std.ct* h, std.ct* _Right)
    {
        azk((std.cu*)h, (std.cu*)_Right);
        return h;
    }

    /// <summary>
    /// Writes the head pointer from offset 4 into iterator n, giving the position one past the last
    /// element.
    /// </summary>
    internal unsafe static std.cv* ayz(std.cu* h, std.cv* n)
    {
        *(uint*)n = *(uint*)((byte*)h + 4);
        return n;
    }

    /// <summary>
    /// Array layout: first element at offset 0, last (one past the final element) at 4 and end of
    /// storage at 8. All three at zero read as size 0 and capacity 0 in bap and bao.
    /// </summary>
    internal unsafe static std.cw* aza(std.cw* h)
    {
        *(uint*)h = 0;
        *(uint*)((byte*)h + 4) = 0;
        *(uint*)((byte*)h + 8) = 0;
        return h;
    }

    /// <summary>
    /// Frees the storage only when first is nonzero, then zeroes all three pointers so that a
    /// second call finds nothing to free.
    /// </summary>
    internal unsafe static void azb(std.cw* h)
    {
        if ((long)0 != (long)(*(uint*)h))
        {
            ccc((std._Container_base0*)h);
            delete((void*)(*(uint*)h));
        }
        *(uint*)h = 0;
        *(uint*)((byte*)h + 4) = 0;
        *(uint*)((byte*)h + 8) = 0;
    }

    /// <summary>
    /// Returns the address of element _Pos, with each element 16 bytes; for example _Pos 3 gives
    /// first+48. There is no range check, so callers must keep _Pos below bap(h).
    /// </summary>
    internal unsafe static _SYSTEMTIME* azc(std.cw* h, uint _Pos)
    {
        return (_SYSTEMTIME*)(_Pos * 16 + *(uint*)h);
    }

    /// <summary>
    /// Appends a copy of *_Val. If _Val points into this same array, it is first turned into an
    /// index, because azt may reallocate and move the data. The source is then re-read from the new
    /// storage. For example, _Val at first+32 gives index 2, and after growth the copy comes from
    /// the new first+32.
    /// </summary>
    internal unsafe static void azd(std.cw* h, _SYSTEMTIME* _Val)
    {
        uint _Oldlast;
        bool tmp;
        uint index;

        _Oldlast = *(uint*)((byte*)h + 4);
        // The value is inside the array when first <= _Val < last, which is the same test azs
        // makes.
        if ((ulong)(_Val) < (ulong)(_Oldlast) && (ulong)(*(uint*)h) <= (ulong)(_Val))
        {
            tmp = true;
        }
        else
        {
            tmp = false;
        }
        if (tmp)
        {
            index = (uint)((_SYSTEMTIME*)(((byte*)_Val) - *(uint*)h)) / 16;
            // When last has reached end of storage there is no free slot, so azt grows the storage
            // by at least one element before the copy.
            if (_Oldlast == *(uint*)((byte*)h + 8))
            {
                azt(h, 1);
            }
            bbu((std.da*)((byte*)h + 12), (_SYSTEMTIME*)(*(uint*)((byte*)h + 4)), (_SYSTEMTIME*)(index * 16 + *(uint*)h));
            *(uint*)((byte*)h + 4) = *(uint*)((byte*)h + 4) + 16;
        }
        else
        {
            if (_Oldlast == *(uint*)((byte*)h + 8))
            {
                azt(h, 1);
            }
            // A value outside the array keeps a valid address across growth, so it is copied
            // straight into the slot at last.
            bbv((std.da*)((byte*)h + 12), (_SYSTEMTIME*)(*(uint*)((byte*)h + 4)), _Val);
            *(uint*)((byte*)h + 4) = *(uint*)((byte*)h + 4) + 16;
        }
    }

    internal unsafe static std.cv* aze(std.cv* h)
    {
        *(uint*)h = 0;
        return h;
    }

    internal unsafe static std.cz* azf(std.cv* h)
    {
        // Returns the address of the value stored 12 bytes into the node the iterator points to.
        return (std.cz*)(*(uint*)h + 12);
    }

    /// <summary>
    /// Two iterators differ when their node pointers differ; bab is the inverse test.
    /// </summary>
    internal unsafe static bool azh(std.cr* h, std.cr* _Right)
    {
        bool res;

        if (*(uint**)h == *(uint**)_Right)
        {
            res = false;
        }
        else
        {
            res = true;
        }
        return res;
    }

    /// <summary>
    /// Looks up _Keyval with bai and stores the resulting node pointer in iterator n.
    /// </summary>
    internal unsafe static std.cv* azl(std.cu* h, std.cv* n, ATL.af* _Keyval)
    {
        *(uint*)n = (uint)bai(h, _Keyval);
        return n;
    }

    internal unsafe static std.dh._Node** azm(std.cu* h)
    {
        return (std.dh._Node**)(*(uint*)((byte*)h + 4));
    }

    /// <summary>
    /// Frees the node whose pointer sits at offset 4, the same slot that azm reads.
    /// </summary>
    internal unsafe static void azo(std.di* h)
    {
        delete((void*)(*(uint*)((byte*)h + 4)));
    }

    internal unsafe static ATL.af* azp(std.dh._Node* _Pnode)
    {
        return (ATL.af*)(((byte*)_Pnode) + 12);
    }

    internal unsafe static std.de* azq(std.de* h)
    {
        return h;
    }

    /// <summary>
    /// True only when ccj ranks _Left strictly before _Right; the comparator object h is not read.
    /// </summary>
    internal unsafe static bool azr(std.cs* h, ATL.af* _Left, ATL.af* _Right)
    {
        return ccj(_Left, cbw((ATL.ch*)_Right)) < 0;
    }

    internal unsafe static bool azs(std.cw* h, _SYSTEMTIME* _Ptr)
    {
        bool res;

        if ((ulong)(_Ptr) < (ulong)(*(uint*)((byte*)h + 4)) && (ulong)(*(uint*)h) <= (ulong)(_Ptr))
        {
            res = true;
        }
        else
        {
            res = false;
        }
        return res;
    }

    /// <summary>
    /// Same release sequence as azb: storage is freed only when first is nonzero, and all three
    /// pointers are reset.
    /// </summary>
    internal unsafe static void azu(std.cw* h)
    {
        if ((long)0 != (long)(*(uint*)h))
        {
            ccc((std._Container_base0*)h);
            delete((void*)(*(uint*)h));
        }
        *(uint*)h = 0;
        *(uint*)((byte*)h + 4) = 0;
        *(uint*)((byte*)h + 8) = 0;
    }

    internal unsafe static void azv(std.cw* h, _SYSTEMTIME* n, _SYSTEMTIME* s)
    {
    }

    internal unsafe static std.dj* azw(std.dj* h, std.da* _Al)
    {
        *(uint*)h = 0;
        *(uint*)((byte*)h + 4) = 0;
        *(uint*)((byte*)h + 8) = 0;
        return h;
    }

    internal unsafe static void azx(std.dj* h)
    {
    }

    internal unsafe static std.da* azy(std.da* h)
    {
        return h;
    }

    internal unsafe static std.da* azy(std.da* h, std.da* n)
    {
        return h;
    }

    /// <summary>
    /// Builds an iterator from a node pointer; the owning list _Plist is not recorded.
    /// </summary>
    internal unsafe static std.cv* aze(std.cv* h, std.dh._Node* _Pnode, std.di* _Plist)
    {
        *(uint*)h = (uint)_Pnode;
        return h;
    }

    internal unsafe static std.cz* azz(std.cv* h)
    {
        return (std.cz*)(*(uint*)h + 12);
    }

    /// <summary>
    /// Advances the iterator in place through bbn and returns it, as a pre-increment would.
    /// </summary>
    internal unsafe static std.cv* azg(std.cv* h)
    {
        bbn((std.dk*)h);
        return h;
    }

    internal unsafe static std.cr* baa(std.cr* h)
    {
        *(uint*)h = 0;
        return h;
    }

    internal unsafe static bool bab(std.cr* h, std.cr* _Right)
    {
        bool res;

        if (*(uint**)h == *(uint**)_Right)
        {
            res = true;
        }
        else
        {
            res = false;
        }
        return res;
    }

    internal unsafe static std.dh._Node* bac(std.dk* h)
    {
        return (std.dh._Node*)(*(uint*)h);
    }

    internal unsafe static bool bae(ATL.af* str1, ATL.af* str2)
    {
        return ccj(str1, cbw((ATL.ch*)str2)) < 0;
    }

    internal unsafe static std.cs* baf(std.cu* h, std.cs* n)
    {
        return n;
    }

    internal unsafe static std.dh._Node** bak(std.dh._Node* _Pnode)
    {
        return (std.dh._Node**)_Pnode;
    }

    /// <summary>
    /// Node layout used by these helpers: link pointers at offsets 0, 4 and 8, the stored value at
    /// 12, and one-byte flags at 20 and 21.
    /// </summary>
    internal unsafe static std.cz* bal(std.dh._Node* _Pnode)
    {
        return (std.cz*)(((byte*)_Pnode) + 12);
    }

    internal unsafe static std.de* azq(std.de* h, std.de* n)
    {
        return h;
    }

    internal unsafe static void bam(std.dl* h, std.dh._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Capacity in elements is (end - first) / 16; for example, 160 bytes of storage gives 10.
    /// </summary>
    internal unsafe static uint bao(std.cw* h)
    {
        return (*(uint*)((byte*)h + 8) - *(uint*)h) / 16;
    }

    internal unsafe static uint bap(std.cw* h)
    {
        // Size in elements is (last - first) / 16, using the last pointer instead of the end of
        // storage.
        return (*(uint*)((byte*)h + 4) - *(uint*)h) / 16;
    }

    /// <summary>
    /// Fixed upper bound on the element count of the array; bas uses the same bound to cap growth.
    /// </summary>
    internal unsafe static uint baq(std.cw* h)
    {
        return 268435455;
    }

    internal unsafe static void bar(std.cw* h, _SYSTEMTIME* _First, _SYSTEMTIME* _Last)
    {
    }

    /// <summary>
    /// Computes the next capacity as the current capacity plus half of it, or _Count if that is
    /// larger. For example, capacity 10 gives 10 + 5 = 15, and with _Count 20 the result is 20. If
    /// adding the half would pass 268435455, growth drops to 0 and _Count alone decides. The
    /// variable named _Size actually holds the capacity, because it is read from end of storage.
    /// </summary>
    internal unsafe static uint bas(std.cw* h, uint _Count)
    {
        uint _Size;
        uint _Capacity;
        uint _Newcapacity;

        _Size = (*(uint*)((byte*)h + 8) - *(uint*)h) / 16;
        _Capacity = _Size >> 1;
        if ((268435455 - _Capacity) < _Size)
        {
            _Newcapacity = 0;
        }
        else
        {
            _Newcapacity = _Capacity + _Size;
        }
        if (_Newcapacity < _Count)
        {
            _Newcapacity = _Count;
        }
        return _Newcapacity;
    }

    internal unsafe static void bau(std.da* h, _SYSTEMTIME* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static std.cr* baa(std.cr* h, std.dh._Node* _Pnode, std.di* _Plist)
    {
        *(uint*)h = (uint)_Pnode;
        return h;
    }

    internal unsafe static std.cz* bav(std.cr* h)
    {
        return (std.cz*)(*(uint*)h + 12);
    }

    internal unsafe static std.cr* baw(std.cr* h)
    {
        bbn((std.dk*)h);
        return h;
    }

    internal unsafe static std.dk* bax(std.dk* h)
    {
        *(uint*)h = 0;
        return h;
    }

    /// <summary>
    /// Element count stored at offset 8 of the container.
    /// </summary>
    internal unsafe static uint baz(std.cu* h)
    {
        return *(uint*)((byte*)h + 8);
    }

    /// <summary>
    /// Address of the head node's link at offset 8; bbc gives the link at offset 4, and azm gives
    /// the head itself.
    /// </summary>
    internal unsafe static std.dh._Node** bbb(std.cu* h)
    {
        return (std.dh._Node**)(*(uint*)((byte*)h + 4) + 8);
    }

    internal unsafe static std.dh._Node** bbc(std.cu* h)
    {
        return (std.dh._Node**)(*(uint*)((byte*)h + 4) + 4);
    }

    internal unsafe static sbyte* bbd(std.dh._Node* _Pnode)
    {
        return (sbyte*)(((byte*)_Pnode) + 20);
    }

    internal unsafe static sbyte* bbe(std.dh._Node* _Pnode)
    {
        return (sbyte*)(((byte*)_Pnode) + 21);
    }

    internal unsafe static std.dh._Node** bbf(std.dh._Node* _Pnode)
    {
        return (std.dh._Node**)(((byte*)_Pnode) + 4);
    }

    internal unsafe static std.dh._Node** bbg(std.dh._Node* _Pnode)
    {
        return (std.dh._Node**)(((byte*)_Pnode) + 8);
    }

    internal unsafe static std.dh* bbj(std.dh* h, std.cs* _Parg, std.de* _Al)
    {
        std.cs _Par = *_Parg;

        return h;
    }

    internal unsafe static std.dh._Node* bbk(std.dl* h, uint _Count)
    {
        return bcf(_Count, null);
    }

    internal unsafe static _SYSTEMTIME* bbl(std.da* h, uint _Count)
    {
        return bcg(_Count, null);
    }

    internal unsafe static uint bbm(std.da* h)
    {
        return 268435455;
    }

    internal unsafe static std.dk* bax(std.dk* h, std.dh._Node* _Pnode, std.di* _Plist)
    {
        *(uint*)h = (uint)_Pnode;
        return h;
    }

    /// <summary>
    /// Releases a whole subtree. The loop walks the chain of offset-0 links and recurses only into
    /// each offset-8 subtree, so recursion depth grows only along those sides. A node whose byte at
    /// offset 21 is nonzero ends the walk and is never freed here, so passing such a node does
    /// nothing.
    /// </summary>
    internal unsafe static void bbo(std.cu* h, std.dh._Node* _Rootnode)
    {
        std.dh._Node* _Node;
        std.cu* _Alnode;

        _Node = _Rootnode;
        if ((long)0 == (long)(*(sbyte*)((byte*)_Rootnode + 21)))
        {
            _Alnode = (std.cu*)(((byte*)h) + 13);
            do
            {
                // The offset-8 subtree is emptied first, and the offset-0 link is read before the
                // node is deleted, because the node's memory is gone after delete.
                bbo(h, (std.dh._Node*)(*(uint*)((byte*)_Node + 8)));
                _Node = (std.dh._Node*)(*(uint*)_Node);
                // The stored value at offset 12 is released through bcc before the node memory
                // itself is deleted.
                bcc((std.de*)_Alnode, (std.cz*)(((byte*)_Rootnode) + 12));
                delete((void*)_Rootnode);
                _Rootnode = _Node;
            } while ((long)0 == (long)(*(sbyte*)((byte*)_Node + 21)));
        }
    }

    internal unsafe static std.dm* bbr(std.dm* h, std.cs _Parg)
    {
        return h;
    }

    /// <summary>
    /// Creates a node holding *_Val with bcu, then passes it to bch to insert it near the hint
    /// _Where. The resulting iterator is written to n.
    /// </summary>
    internal unsafe static std.cv* bbs(std.cu* h, std.cv* n, std.cr _Where, std.cz* _Val)
    {
        std.dh._Node* _Insnode;

        _Insnode = bcu((std.di*)h, _Val);
        bch(h, n, _Where, _Insnode);
        return n;
    }

    internal unsafe static _SYSTEMTIME* bbt(_SYSTEMTIME* _Val)
    {
        return _Val;
    }

    internal unsafe static ATL.af* bbw(std.cz* _Val)
    {
        return (ATL.af*)_Val;
    }

    internal unsafe static ATL.af* bbx(ATL.af* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the range [_First, _Last) into storage at _Ptr through bdl, using the allocator at
    /// offset 12 of the array.
    /// </summary>
    internal unsafe static _SYSTEMTIME* bby(std.cw* h, _SYSTEMTIME* _First, _SYSTEMTIME* _Last, _SYSTEMTIME* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);

        return bdl(_First, _Last, _Ptr, (std.da*)(((byte*)h) + 12), 0, tag);
    }

    internal unsafe static void bbz(_SYSTEMTIME* _First, _SYSTEMTIME* _Last, std.da* _Al)
    {
    }

    /// <summary>
    /// Swaps two bytes through a temporary.
    /// </summary>
    internal unsafe static void bca(sbyte* _Left, sbyte* _Right)
    {
        sbyte _Tmp;

        _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    internal unsafe static std.cz* bcb(std.cz* _Val)
    {
        return _Val;
    }

    internal unsafe static std.dl* bce(std.dl* h, std.de* n)
    {
        return h;
    }

    internal unsafe static std.cr* bcm(std.cr* h)
    {
        bcp((std.dk*)h);
        return h;
    }

    internal unsafe static uint bcn(std.cu* h)
    {
        return 536870911;
    }

    internal unsafe static std.cv* bco(std.cv* h)
    {
        bcp((std.dk*)h);
        return h;
    }

    internal unsafe static uint bcr(std.de* h)
    {
        return 536870911;
    }

    internal unsafe static std.cz* bct(std.cz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static _SYSTEMTIME* bcv(_SYSTEMTIME* _Arg)
    {
        return _Arg;
    }

    internal unsafe static _SYSTEMTIME* bcx(_SYSTEMTIME* _Arg)
    {
        return _Arg;
    }

    internal unsafe static _SYSTEMTIME* bcy(_SYSTEMTIME* _First, _SYSTEMTIME* _Last, _SYSTEMTIME* _Dest, std.da* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);

        return bdl(_First, _Last, _Dest, _Al, 0, tag);
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag bcz(_SYSTEMTIME* h, _SYSTEMTIME* n)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal unsafe static void bbz(_SYSTEMTIME* _First, _SYSTEMTIME* _Last, std.da* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
    }

    internal unsafe static sbyte* bda(sbyte* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.cz* bdb(std.cz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.cv* bdg(std.cv* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bool* bdh(bool* _Arg)
    {
        return _Arg;
    }

    internal unsafe static _SYSTEMTIME* bdk(_SYSTEMTIME* h)
    {
        return null;
    }

    internal unsafe static void bdm(std.da* _Alval, _SYSTEMTIME* _Pdest)
    {
    }

    internal unsafe static std.cv* bdo(std.cv* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bool* bdp(bool* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void bds(std.da* h, _SYSTEMTIME* _Ptr)
    {
    }

    internal unsafe static void bdv(_SYSTEMTIME* _Ptr)
    {
    }

    internal unsafe static _SYSTEMTIME* bdw(_SYSTEMTIME* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ATL.af* bdy(ATL.af* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ATL.af* bdz(ATL.af* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ATL.af* bea(ATL.af* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ATL.af* beb(ATL.af* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ATL.af* bec(ATL.af* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void delete(void* h, void* n)
    {
    }

    internal unsafe static void* @new(uint size, void* _Where)
    {
        return _Where;
    }

    internal unsafe static void bee(std._Iterator_base0* h, void* n)
    {
    }

    internal unsafe static uint beg(std.dr* h)
    {
        return *(uint*)((byte*)h + 16);
    }

    /// <summary>
    /// memmove is used, so the source and destination ranges may overlap.
    /// </summary>
    internal unsafe static sbyte* bei(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
    }

    internal unsafe static uint bel(std.dt* h)
    {
        return uint.MaxValue;
    }

    internal unsafe static uint bem(std.dr* h)
    {
        return 4294967294u;
    }

    /// <summary>
    /// Assigns the whole of _Right: position 0 with count uint.MaxValue lets the four-argument bev
    /// take every character.
    /// </summary>
    internal unsafe static std.dr* bev(std.dr* h, std.dr* _Right)
    {
        return bev(h, _Right, 0u, uint.MaxValue);
    }

    internal unsafe static std.dr* bew(std.dr* h, std.dr* _Right)
    {
        return bev(h, _Right, 0u, uint.MaxValue);
    }

    internal unsafe static bool bex(ATL.af* str1, char* psz2)
    {
        return ccj(str1, psz2) == 0;
    }

    internal unsafe static long bey(ATL.CTime* h)
    {
        return *(long*)h;
    }

    internal unsafe static ATL.CTime* bez(ATL.CTime* h, long time)
    {
        *(long*)h = time;
        return h;
    }

    /// <summary>
    /// Bounds-checked element access. The data pointer is at offset 4 and the count at 8, with
    /// 4-byte elements, so index 2 gives data+8. An index below 0, or at or past the count, throws
    /// through AfxThrowInvalidArgException instead of returning.
    /// </summary>
    internal unsafe static ATL.af* bfe(CStringArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)h + 8))
        {
            return (ATL.af*)(nIndex * 4 + *(int*)((byte*)h + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static ATL.af* bff(CStringArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)h + 8))
        {
            return (ATL.af*)(nIndex * 4 + *(int*)((byte*)h + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static int bfg(CStringArray* h)
    {
        return *(int*)((byte*)h + 8);
    }

    /// <summary>
    /// Appends by storing at the index equal to the current count through ccm, and returns that
    /// index; with 3 elements, the new one goes to index 3.
    /// </summary>
    internal unsafe static int bfh(CStringArray* h, ATL.af* newElement)
    {
        int index;

        index = *(int*)((byte*)h + 8);
        ccm(h, index, newElement);
        return index;
    }

    internal unsafe static int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    /// <summary>
    /// Frees the heap buffer when capacity is 16 or more, because shorter text lives in the inline
    /// buffer at offset 0. It then resets the string to the empty inline state: capacity 15, length
    /// 0 and a zero first byte.
    /// </summary>
    internal unsafe static void bfj(std.dr* h)
    {
        if (16u <= *(uint*)((byte*)h + 20))
        {
            delete((void*)(*(uint*)h));
        }
        *(uint*)((byte*)h + 20) = 15;
        *(uint*)((byte*)h + 16) = 0;
        *(sbyte*)h = 0;
    }

    internal unsafe static std.dt* bfk(std.dt* h, std.dt* n)
    {
        return h;
    }

    internal unsafe static std.dx* bfl(std.dx* h, std.dt* _Al)
    {
        return h;
    }

    internal unsafe static std.dt* bfk(std.dt* h)
    {
        return h;
    }

    internal unsafe static void bfm(std.dx* h)
    {
    }

    internal unsafe static void bfo(std.dt* h, sbyte* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static void bfp(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Sets the same empty inline state that bfj leaves, but frees nothing, so it must only be
    /// applied to fresh storage; a heap buffer already held would not be released.
    /// </summary>
    internal unsafe static std.dr* bfs(std.dr* h)
    {
        *(uint*)((byte*)h + 20) = 15;
        *(uint*)((byte*)h + 16) = 0;
        *(sbyte*)h = 0;
        return h;
    }

    internal unsafe static uint GetPrivateProfileString(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName)
    {
        return GetPrivateProfileStringW(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
    }

    /// <summary>
    /// Turns a failing result code into an MFC exception: the single value tested here raises a
    /// memory exception, and any other code raises an OLE exception carrying hr.
    /// </summary>
    internal static void bft(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal unsafe static CFileUploader* bfu(CFileUploader* h)
    {
        cct((CStringArray*)h);
        return h;
    }

    internal unsafe static void bfv(CFileUploader* h)
    {
        ccs((CStringArray*)h);
    }

    /// <summary>
    /// Copies a task-pool parameter field by field: the type and the window pointer as raw 32-bit
    /// values, and the string at offset 4 through cbu.
    /// </summary>
    internal unsafe static void bfz(CTaskPoolParam* h, CTaskPoolParam* other)
    {
        *(uint*)h = *(uint*)other;
        cbu((ATL.af*)((byte*)h + 4), (ATL.af*)((byte*)other + 4));
        *(uint*)((byte*)h + 8) = *(uint*)((byte*)other + 8);
    }

    /// <summary>
    /// Performs the same field-by-field copy as bfz, into the parameter embedded at offset 4 of the
    /// subtask.
    /// </summary>
    internal unsafe static void bga(ISubTask* h, CTaskPoolParam* param)
    {
        CTaskPoolParam* target;

        target = (CTaskPoolParam*)((byte*)h + 4);
        *(uint*)target = *(uint*)param;
        cbu((ATL.af*)((byte*)target + 4), (ATL.af*)((byte*)param + 4));
        *(uint*)((byte*)target + 8) = *(uint*)((byte*)param + 8);
    }

    internal unsafe static ATL.af* bgb(CStringArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)h + 8))
        {
            return (ATL.af*)(nIndex * 4 + *(int*)((byte*)h + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static void bgc(CTaskPoolParam* h, TaskPoolType type)
    {
        *(int*)h = (int)type;
    }

    internal unsafe static void bge(CStringArray* h)
    {
        cdc(h, 0, -1);
    }

    internal unsafe static ATL.IAtlStringMgr* bgg()
    {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Reads a registry value into value. On input, size gives the buffer length in bytes, and on
    /// return it receives the stored byte count. The value type is not requested.
    /// </summary>
    internal unsafe static int bgh(HKEY__* hKey, char* name, char* value, int* size)
    {
        return RegQueryValueExW(hKey, name, null, null, (byte*)value, (uint*)size);
    }

    /// <summary>
    /// True when ccj reports the strings as different, the inverse of bex's equality test.
    /// </summary>
    internal unsafe static bool bgp(ATL.af* str1, ATL.af* str2)
    {
        bool res;

        if (ccj(str1, cbw((ATL.ch*)str2)) == 0)
        {
            res = false;
        }
        else
        {
            res = true;
        }
        return res;
    }

    /// <summary>
    /// Measures the zero-terminated text up to its first zero byte and assigns that many bytes
    /// through bev. The terminator is not counted, so "abc" passes length 3.
    /// </summary>
    internal unsafe static std.dr* bew(std.dr* h, sbyte* _Ptr)
    {
        sbyte* end;
        int length;

        end = _Ptr;
        while (*end != 0)
        {
            end++;
        }
        length = (int)(end - _Ptr);
        return bev(h, _Ptr, (uint)length);
    }

    internal unsafe static std.eg* bgr(std.eg* h, std.eg* n)
    {
        return h;
    }

    /// <summary>
    /// Counts 16-bit characters before the first zero; an empty string gives 0.
    /// </summary>
    internal unsafe static uint bgs(char* _First)
    {
        char* end;

        end = _First;
        while (*(short*)end != 0)
        {
            end++;
        }
        return (uint)(end - _First);
    }

    /// <summary>
    /// Copies the implementation pointer from _Right into h and then passes it to cdn, so both
    /// locales hold the same pointer.
    /// </summary>
    internal unsafe static std.locale* bgt(std.locale* h, std.locale* _Right)
    {
        int impl;

        impl = *(int*)_Right;
        *(int*)h = impl;
        cdn(impl);
        return h;
    }

    internal unsafe static std.dt* bgu(std.dt* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bool bgv(std.dt* h, std.dt* n)
    {
        return true;
    }

    internal unsafe static bool bgw(std.dt* _Left, std.dt* _Right)
    {
        return false;
    }

    internal unsafe static std.dt* bgx(std.dr* h, std.dt* n)
    {
        return n;
    }

    /// <summary>
    /// Moves _Right into h, and does nothing when both are the same object. h is emptied first,
    /// freeing any heap buffer. A short source (capacity under 16) has its length plus one bytes
    /// copied inline, which includes the terminator. A long source hands over its heap pointer, and
    /// its own slot is zeroed. Afterwards the source's length and capacity are set to 0.
    /// </summary>
    internal unsafe static std.dr* chw(std.dr* h, std.dr* _Right)
    {
        if (h != _Right)
        {
            if (16u <= *(uint*)((byte*)h + 20))
            {
                delete((void*)(*(uint*)h));
            }
            *(uint*)((byte*)h + 20) = 15;
            *(uint*)((byte*)h + 16) = 0;
            *(sbyte*)h = 0;
            if (*(uint*)((byte*)_Right + 20) < 16u)
            {
                memmove((void*)h, (void*)_Right, *(uint*)((byte*)_Right + 16) + 1);
            }
            else
            {
                *(uint*)h = *(uint*)_Right;
                *(uint*)_Right = 0;
            }
            *(uint*)((byte*)h + 16) = *(uint*)((byte*)_Right + 16);
            *(uint*)((byte*)h + 20) = *(uint*)((byte*)_Right + 20);
            *(uint*)((byte*)_Right + 16) = 0;
            *(uint*)((byte*)_Right + 20) = 0;
        }
        return h;
    }

    internal unsafe static std.dr* bgy(std.dr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Starts h as an empty inline string, then moves _Right into it with chw.
    /// </summary>
    internal unsafe static std.dr* bfs(std.dr* h, std.dr* _Right)
    {
        *(uint*)((byte*)h + 20) = 15;
        *(uint*)((byte*)h + 16) = 0;
        *(sbyte*)h = 0;
        chw(h, _Right);
        return h;
    }

    /// <summary>
    /// Reports whether _Ptr points into the string's current text: at or after its start and before
    /// start plus length. The text is inline when capacity is under 16 and at the heap pointer
    /// otherwise. A null _Ptr gives false.
    /// </summary>
    internal unsafe static bool bgz(std.dr* h, sbyte* _Ptr)
    {
        if (_Ptr != null)
        {
            sbyte* data;

            if (16u <= *(uint*)((byte*)h + 20))
            {
                data = (sbyte*)(*(uint*)h);
            }
            else
            {
                data = (sbyte*)h;
            }
            if (_Ptr >= data && data + *(uint*)((byte*)h + 16) > _Ptr)
            {
                return true;
            }
        }
        return false;
    }

    internal unsafe static uint bha(sbyte* _First)
    {
        sbyte* end;

        end = _First;
        while (*end != 0)
        {
            end++;
        }
        return (uint)(end - _First);
    }

    internal unsafe static std.dr* bev(std.dr* h, sbyte* _Ptr)
    {
        sbyte* end;
        int length;

        end = _Ptr;
        while (*end != 0)
        {
            end++;
        }
        length = (int)(end - _Ptr);
        return bev(h, _Ptr, (uint)length);
    }

    /// <summary>
    /// Constructs a string from zero-terminated text: the empty state is set first, then the text's
    /// length is measured and bev assigns it.
    /// </summary>
    internal unsafe static std.dr* bfs(std.dr* h, sbyte* _Ptr)
    {
        sbyte* end;
        int length;

        *(uint*)((byte*)h + 20) = 15;
        *(uint*)((byte*)h + 16) = 0;
        *(sbyte*)h = 0;
        end = _Ptr;
        while (*end != 0)
        {
            end++;
        }
        length = (int)(end - _Ptr);
        bev(h, _Ptr, (uint)length);
        return h;
    }

    internal static uint bhb()
    {
        return 3u;
    }

    internal unsafe static void bhi(std._Bool_struct* h)
    {
    }

    internal unsafe static bool bhk(ushort* _Left, ushort* _Right)
    {
        return *_Left == *_Right;
    }

    internal static ushort bhl()
    {
        return 65535;
    }

    internal unsafe static void bhm(std.ios_base.failure* h)
    {
        cch((std.exception*)h);
    }

    internal unsafe static void bhp(std.system_error* h)
    {
        cch((std.exception*)h);
    }

    internal unsafe static void bhs(std.runtime_error* h)
    {
        cch((std.exception*)h);
    }

    /// <summary>
    /// Rotates x left by n bits; for example, x = 0x80000001 with n = 1 gives 0x00000003.
    /// </summary>
    internal unsafe static uint bhy(CMD5Checksum* h, uint x, int n)
    {
        return (x >> (32 - n)) | (x << n);
    }

    /// <summary>
    /// MD5 round-one step: A gets F(B,C,D) + X + T added, is rotated left by S, and then has B
    /// added. F takes bits of C where B is set and bits of D elsewhere. The functions bia, bib and
    /// bic differ only in the mixing function.
    /// </summary>
    internal unsafe static void bhz(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        uint value;

        *A = *A + (((~B & D) | (B & C)) + X + T);
        value = *A;
        *A = ((value >> (int)(32 - S)) | (value << (int)S)) + B;
    }

    internal unsafe static void bia(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        uint value;

        *A = *A + (((~D & C) | (B & D)) + X + T);
        value = *A;
        *A = ((value >> (int)(32 - S)) | (value << (int)S)) + B;
    }

    internal unsafe static void bib(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        uint value;

        *A = *A + ((B ^ C ^ D) + X + T);
        value = *A;
        *A = ((value >> (int)(32 - S)) | (value << (int)S)) + B;
    }

    internal unsafe static void bic(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        uint value;

        *A = *A + (((~D | B) ^ C) + X + T);
        value = *A;
        *A = ((value >> (int)(32 - S)) | (value << (int)S)) + B;
    }

    /// <summary>
    /// Packs input bytes into 32-bit words with the least significant byte first, so bytes 01 02 03
    /// 04 become 0x04030201. The word count is nLength / 4 rounded up: nLength 64 gives 16 words.
    /// nLength 5 gives 2 words and reads 8 bytes, so the input must be readable up to a multiple of
    /// 4. A length of zero writes nothing.
    /// </summary>
    internal unsafe static void bid(CMD5Checksum* h, uint* Output, byte* Input, uint nLength)
    {
        if (0u < nLength)
        {
            byte* source;
            uint* target;
            uint count;

            source = Input;
            target = Output;
            count = ((nLength - 1u) >> 2) + 1u;
            do
            {
                *target = (uint)(source[0] | (source[1] << 8) | (source[2] << 16) | (source[3] << 24));
                target++;
                source += 4;
                count--;
            } while (count > 0u);
        }
    }
}
