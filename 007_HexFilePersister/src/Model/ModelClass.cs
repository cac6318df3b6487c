/*
 * Holds the serializable data model for one device configuration and its fault, version, menu,
 * mapping and controller entries. List entries derive from ItemModelData, and each list type
 * derives from CollectionModelData, which owns one list that is never replaced; subclasses add Add
 * methods that reject an entry whose key (an id, address or group id) is already present.
 * DeviceModule builds one instance of each sub-object and a list of function-code groups, and
 * FunctionCode describes a single parameter with string limits and defaults. Clone methods are
 * shallow MemberwiseClone copies, while the collection setters copy element by element. StaticData
 * supplies lazily built label lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HexFilePersister.Model
{
    #region ItemModelData
    /// <summary>
    /// Base type for every list entry. Clone is a MemberwiseClone, and every subclass in this file
    /// holds only string and int fields, so the copy can be edited without affecting the source;
    /// strings are shared but cannot be changed in place.
    /// </summary>
    [Serializable]
    public abstract class ItemModelData: ICloneable
    {
        #region Clone
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
    /// <summary>
    /// One fault entry. FaultInfo treats ErrorId as its key and refuses a second entry with an
    /// equal ErrorId.
    /// </summary>
    [Serializable]
    public class FaultItem : ItemModelData
    {
        #region 私有变量

        private string _errorId;
        private string _errorName;
        private string _errorReason;
        private string _errorSolution;
        private int _errorLevel;
        #endregion

        #region 构造函数
        /// <summary>
        /// Chains to the id constructor with an empty id, so two items built this way share ErrorId
        /// "" and the second is rejected by FaultInfo.AddFaultItem.
        /// </summary>
        public FaultItem()
            : this(string.Empty)
        {
        }

        public FaultItem(string id)
        {
            _errorId = id;
            _errorName = string.Empty;
            _errorReason = string.Empty;
            _errorSolution = string.Empty;
            // Level starts at 0; the other text fields start empty rather than null, so readers
            // can use them without null checks unless a setter later stores null.
            _errorLevel = 0;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// Uniqueness is checked only when an item is added, so changing ErrorId on an item already
        /// in a FaultInfo can leave two items with the same id.
        /// </summary>
        public string ErrorId
        {
            get
            {
                return _errorId;
            }
            set
            {
                _errorId = value;
            }
        }
        public string ErrorName
        {
            get
            {
                return _errorName;
            }
            set
            {
                _errorName = value;
            }
        }
        public string ErrorReason
        {
            get
            {
                return _errorReason;
            }
            set
            {
                _errorReason = value;
            }
        }
        public string ErrorSolution
        {
            get
            {
                return _errorSolution;
            }
            set
            {
                _errorSolution = value;
            }
        }
        public int ErrorLevel
        {
            get
            {
                return _errorLevel;
            }
            set
            {
                _errorLevel = value;
            }
        }
        #endregion
    }
    #endregion

    #region CollectionModelData
    /// <summary>
    /// Owns one list, created in the constructor and held in a readonly field. The setter replaces
    /// the contents, not the reference, so a list obtained earlier from the getter stays attached
    /// and sees the new contents.
    /// </summary>
    [Serializable]
    public abstract class CollectionModelData : ICloneable 
    {
        #region 私有变量
        private readonly IList<ItemModelData> _collection;
        #endregion

        #region 构造函数
        protected CollectionModelData()
        {
            _collection = new List<ItemModelData>();
        }
        #endregion

        #region 公共属性

        public IList<ItemModelData> Collection
        {
            get
            {
                return _collection;
            } 
            set
            {
                // The incoming sequence is snapshotted before Clear. Without this, x.Collection =
                // x.Collection would clear the source list first and leave it empty.
                List<ItemModelData> source = value != null ? value.ToList() : null;
                // Assigning null empties the list; the field itself never becomes null.
                _collection.Clear();
                if (source != null)
                {
                    foreach (ItemModelData item in source)
                    {
                        // Null entries are dropped, so Count can end lower than the source length;
                        // a source of three entries with one null gives Count 2.
                        if (item == null)
                        {
                            continue;
                        }
                        // Each entry is stored as a Clone, so later edits to the caller's items do
                        // not reach this list, and edits here do not reach them.
                        ItemModelData faultItem = item.Clone() as ItemModelData;
                        _collection.Add(faultItem);
                    }
                }
            }
        }
        #endregion

        #region 接口实现接口


        /// <summary>
        /// The copy shares the original's list, because MemberwiseClone copies the list reference.
        /// Adding to or assigning Collection on either object changes what both see.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region 成员方法

        /// <summary>
        /// Returns null instead of throwing for an index outside 0..Count-1; with Count 3, indexes
        /// -1 and 3 give null and 2 gives the last entry.
        /// </summary>
        public ItemModelData GetItem(int index)
        {
            if (_collection == null)
            {
                return null;
            }
            int count = _collection.Count;
            if (index < 0 || index >= count)
            {
                return null; 
            }
            return _collection[index];
        }

        #endregion

        /// <summary>
        /// Mirrors the list size, giving 0 in the null branch so callers can loop on Count without
        /// a null check.
        /// </summary>
        public int Count
        {
            get
            {
                if (_collection == null)
                {
                    return 0;
                }
                else
                {
                    return _collection.Count;
                }
            } 
        }
    }
    /// <summary>
    /// A fault group with an Address and a list of FaultItem entries, kept unique by ErrorId
    /// through the Add methods below.
    /// </summary>
    [Serializable]
    public class FaultInfo : CollectionModelData
    {
        #region 私有变量
        private string _address;
        #endregion

        #region 构造函数

        public FaultInfo()
        {
            _address = string.Empty;
        }
        #endregion

        #region 公共属性

        public string Address 
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }
        #endregion

        #region public Method

        /// <summary>
        /// Returns false for null or for an ErrorId already in the list. On success the passed
        /// instance itself is stored, not a copy, so later edits by the caller show in the list.
        /// </summary>
        public bool AddFaultItem(FaultItem faultItem)
        {
            if (faultItem == null)
            {
                return false;
            }
            if (FindFaultItem(faultItem.ErrorId))
            {
                return false;
            }
            if (Collection != null)
            {
                Collection.Add(faultItem);
            }
            return true;
        }

        /// <summary>
        /// Builds a FaultItem with only the id set and its name, reason and solution empty and
        /// level 0; returns false without adding when the id already exists.
        /// </summary>
        public bool AddFaultItem(string errorId)
        {
            if (FindFaultItem(errorId))
            {
                return false;
            }
            FaultItem faultItem = new FaultItem(errorId);
            if (Collection != null)
            {
                Collection.Add(faultItem);
            }
            return true;
        }
        #endregion


        #region Private Method

        /// <summary>
        /// Casts every entry to FaultItem, so all entries must be FaultItem; the Collection setter
        /// accepts any ItemModelData, and any other type makes the cast throw. String == is ordinal
        /// and case-sensitive, so "E01" and "e01" count as different ids.
        /// </summary>
        private bool FindFaultItem(string errorId)
        {
            if (Collection == null)
            {
                return false;
            }
            return Collection.Any(faultItem => ((FaultItem)(faultItem)).ErrorId == errorId);
        }
        #endregion
    }
    #endregion

    #region FaultInfoCollection
    /// <summary>
    /// A typed list of FaultInfo groups, unique by Address through AddFaultInfo. It does not derive
    /// from CollectionModelData, so GetItem returns FaultInfo without a cast.
    /// </summary>
    [Serializable]
    public class FaultInfoCollection
    {
        #region 私有变量

        private readonly IList<FaultInfo> _collection;
        #endregion

        #region 构造函数
        public FaultInfoCollection()
        {
            _collection = new List<FaultInfo>();
        }
        #endregion

        #region 公共属性

        public IList<FaultInfo> Collection
        {
            get
            {
                return _collection;
            }
            set
            {
                if (_collection != null)
                {
                    // Snapshot first so that assigning the collection its own list does not clear
                    // the source before copying.
                    List<FaultInfo> source = value != null ? value.ToList() : null;
                    _collection.Clear();
                    if (source != null)
                    {
                        foreach (FaultInfo faultInfo in source)
                        {
                            // FaultInfo.Clone is the inherited MemberwiseClone, so each stored
                            // copy has its own Address but shares its fault-item list with the
                            // source group; a FaultItem added through either group appears in
                            // both.
                            FaultInfo faultInfoItem = faultInfo.Clone() as FaultInfo;
                            _collection.Add(faultInfoItem);
                        }
                    }
                }
            }
        }
        #endregion

        #region 成员方法

        /// <summary>
        /// Same range rule as CollectionModelData.GetItem: an index outside 0..Count-1 yields null.
        /// </summary>
        public FaultInfo GetItem(int index)
        {
            if (_collection == null)
            {
                return null;
            }
            int count = _collection.Count;
            if (index < 0 || index >= count)
            {
                return null;
            }
            return _collection[index];
        }

        #endregion

        /// <summary>
        /// Returns the number of groups, or 0 in the null branch.
        /// </summary>
        public int Count
        {
            get
            {
                if (_collection == null)
                {
                    return 0;
                }
                else
                {
                    return _collection.Count;
                }
            }
        }
        #region 接口实现接口
        /// <summary>
        /// Shallow copy that shares the list of groups with the original. The class is not declared
        /// as ICloneable, so this is reachable only through the FaultInfoCollection type.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region public Method

        /// <summary>
        /// Rejects null and any group whose Address is already present; stores the given instance
        /// without copying it.
        /// </summary>
        public bool AddFaultInfo(FaultInfo faultInfo)
        {
            if (faultInfo == null)
            {
                return false;
            }
            if (FindFaultInfo(faultInfo.Address))
            {
                return false;
            }
            if (_collection != null)
            {
                _collection.Add(faultInfo);
            }
            return true;
        }

        /// <summary>
        /// Creates an empty group carrying only the address; returns false when that address is
        /// already listed.
        /// </summary>
        public bool AddFaultInfo(string address)
        {
            if (FindFaultInfo(address))
            {
                return false;
            }
            FaultInfo faultInfo = new FaultInfo { Address = address };
            if (_collection != null)
            {
                _collection.Add(faultInfo);
            }
            return true;
        }
        #endregion


        #region Private Method

        private bool FindFaultInfo(string address)
        {
            if (_collection == null)
            {
                return false;
            }
            // Ordinal, case-sensitive comparison; a null address matches a group whose Address is
            // null.
            return _collection.Any(faultInfo => faultInfo.Address == address);
        }
        #endregion


    }
    #endregion

    #region 软件版本
    /// <summary>
    /// 软件版本号
    /// </summary>
    [Serializable]
    public class SoftwareVersionData : ItemModelData
    {
        #region 私有变量
        /// <summary>
        /// Id is the key SoftwareVersion uses to reject duplicates; the parameterless constructor
        /// gives 0, so only one default-built entry can be added.
        /// </summary>
        private int _id;
        private string _functionCodeId;
        private string _description;
        #endregion

        #region 构造函数
        /// <summary>
        /// Chains with id 0 and leaves FunctionCodeId and Description empty.
        /// </summary>
        public SoftwareVersionData() : this(0)
        {
        }

        public SoftwareVersionData(int id)
        {
            _id = id;
            _functionCodeId = string.Empty;
            _description = string.Empty;
        }
        #endregion

        #region 公共属性
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string FunctionCodeId
        {
            get { return _functionCodeId; }
            set { _functionCodeId = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        #endregion
    }
    /// <summary>
    /// 软件版本 6612无此功能
    /// </summary>
    [Serializable]
    public class SoftwareVersion : CollectionModelData
    {
        #region public Method

        /// <summary>
        /// Returns false when an entry with the same Id exists; otherwise stores the given instance
        /// itself.
        /// </summary>
        public bool AddSoftwareVersionData(SoftwareVersionData softwareVersionData)
        {
            if (FindSoftwareVersionData(softwareVersionData.Id))
            {
                return false;
            }
            Collection.Add(softwareVersionData);
            return true;
        }

        /// <summary>
        /// Creates an entry holding only the id, with empty function code id and description.
        /// </summary>
        public bool AddSoftwareVersionData(int id)
        {
            if (FindSoftwareVersionData(id))
            {
                return false;
            }
            SoftwareVersionData softwareVersionData = new SoftwareVersionData(id);
            Collection.Add(softwareVersionData);
            return true;
        }

        #endregion


        #region Private Method

        private bool FindSoftwareVersionData(int id)
        {
            // Casts each entry to SoftwareVersionData, so the list must hold only that type for
            // the lookup to succeed.
            return Collection.Any(softwareVersionData => ((SoftwareVersionData)(softwareVersionData)).Id == id);
        }
        #endregion


    }

    #endregion

    #region 机型
    /// <summary>
    /// 机型 6612机型是DeviceModel
    /// </summary>
    [Serializable]
    public class DeviceModule : ICloneable
    {
        #region 私有变量

        /// <summary>
        /// Number passed to the constructor; the parameterless constructor gives 0.
        /// </summary>
        private int _moduleId;
        //机型功能码   6612机型DeviceType GD330
        //新界面IPanel名称 InvertPanel
        private string _deviceType;       
        //机型名称   5012机型
        private string _version;
        //是否是首选机器      
        private bool _standard;
        //最近修改时间
        private DateTime _modifiedTime;
        //机型参数采用语言
        private Language _language;
        //调试参数的标签
        private DeviceTag _deviceTag;

        //功能码组合集合
        private readonly IList<FunctionCodeGroup> _functionCodeGroupCollection;        
            //端子功能组
        private TerminalInfo _terminalInfo;
        //故障功能组
        private FaultInfo _faultInfo;
        //状态集合
        private StateInfo _stateInfo;
        //可监视通道 5012用
        private OscChannel _oscChannel;
        //控制命令 6612
        private ControllerCommand _controllerCommand;
        //软件版本号组
        private SoftwareVersion _softwareVersion;
        //地址映射集合 5012
        private AddressMapping _addressMapping;
        //快捷菜单栏
        private ShortCutMenu _shortCutMenu;
        //调试辅助菜单栏
        private DebuggerAssistant _debuggerAssistant;

        private SpecialFunctionality _specialFunctionality;
        #endregion

        #region 构造函数

        public DeviceModule() : this(0)
        {

        }

        /// <summary>
        /// Creates every sub-object and the group list, so each getter returns a usable object
        /// until a setter stores null. A new module is marked Standard and uses Language.Chinese.
        /// </summary>
        public DeviceModule(int moduleId)
        {
            _moduleId = moduleId;
            _deviceType = string.Empty;
            _version = string.Empty;
            _standard = true;
            // Set to local time when the object is built; no setter in this class updates it, so
            // callers must assign ModifiedTime themselves after a change.
            _modifiedTime = DateTime.Now;
            _language = Language.Chinese;

            _deviceTag = new DeviceTag();
            _functionCodeGroupCollection = new List<FunctionCodeGroup>();
            _terminalInfo = new TerminalInfo();
            _faultInfo = new FaultInfo();
            _controllerCommand = new ControllerCommand();
            _stateInfo = new StateInfo();
            _oscChannel = new OscChannel();
            _softwareVersion = new SoftwareVersion();
            _addressMapping = new AddressMapping();
            _shortCutMenu = new ShortCutMenu();
            _debuggerAssistant = new DebuggerAssistant();
            _specialFunctionality = new SpecialFunctionality();
        }

	    #endregion

        #region 公共属性

        public int ModuleId
        {
            get
            {
                return _moduleId;
            }
            set
            {
                _moduleId = value;
            }
        }
        public string DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;
            }
        }
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        public bool Standard
        {
            get
            {
                return _standard;
            }
            set
            {
                _standard = value;
            }
        }
        public DateTime ModifiedTime
        {
            get
            {
                return _modifiedTime;
            }
            set
            {
                _modifiedTime = value;
            }
        }
        public Language Language
        {
            get
            {
                return _language; 
            }
            set
            {
                _language= value;
            }
        }
        /// <summary>
        /// This and the other sub-object setters store the reference they are given without
        /// copying, unlike FunctionCodeGroupCollection, whose setter copies each group.
        /// </summary>
        public DeviceTag DeviceTag
        {
            get
            {
                return _deviceTag;
            }
            set
            {
                _deviceTag = value;
            }
        }
        public TerminalInfo TerminalInfo
        {
            get
            {
                return _terminalInfo;
            }
            set
            {
                _terminalInfo = value;
            }
        }
        public FaultInfo FaultInfo
        {
            get
            {
                return _faultInfo;
            }
            set
            {
                _faultInfo = value;
            }
        }
        public StateInfo StateInfo
        {
            get
            {
                return _stateInfo;
            }
            set
            {
                _stateInfo = value;
            }
        }
        public ControllerCommand ControllerCommand
        {
            get
            {
                return _controllerCommand; 
            }
            set
            {
                _controllerCommand = value;
            }
        }
        public OscChannel OscChannel
        {
            get
            {
                return _oscChannel;
            }
            set
            {
                _oscChannel = value;
            }
        }
        public SoftwareVersion SoftwareVersion
        {
            get
            {
                return _softwareVersion;
            }
            set
            {
                _softwareVersion = value;
            }
        }
        public AddressMapping AddressMapping
        {
            get
            {
                return _addressMapping;
            }
            set
            {
                _addressMapping = value;
            }
        }
        public ShortCutMenu ShortCutMenu
        {
            get
            {
                return _shortCutMenu;
            }
            set
            {
                _shortCutMenu = value;
            }
        }
        public DebuggerAssistant DebuggerAssistant
        {
            get
            {
                return _debuggerAssistant;
            }
            set
            {
                _debuggerAssistant = value;
            }
        }
        public SpecialFunctionality SpecialFunctionality
        {
            get
            {
                return _specialFunctionality;
            }
            set
            {
                _specialFunctionality = value;
            }
        }

        /// <summary>
        /// The getter returns the owned list itself; the setter refills that same list, so
        /// references taken from the getter stay valid.
        /// </summary>
        public IList<FunctionCodeGroup> FunctionCodeGroupCollection
        {
            get
            {
                return _functionCodeGroupCollection;
            }
            set
            {
                // Snapshot before Clear so that assigning the property its own list keeps the
                // groups instead of emptying them.
                List<FunctionCodeGroup> source = value != null ? value.ToList() : null;
                _functionCodeGroupCollection.Clear();
                if (source != null)
                {
                    foreach (FunctionCodeGroup item in source)
                    {
                        // Each group is stored as its own Clone result, detaching the list from
                        // the caller's group objects.
                        FunctionCodeGroup functionCodeGroup = item.Clone() as FunctionCodeGroup;
                        _functionCodeGroupCollection.Add(functionCodeGroup);
                    }
                }
            }
        }
        #endregion

        #region 成员方法

        /// <summary>
        /// Returns false when a group with the same Id is already present; otherwise the passed
        /// instance is stored as is.
        /// </summary>
        public bool AddFunctionCodeGroup(FunctionCodeGroup functionCodeGroup)
        {
            if (FindFunctionCodeGroup(functionCodeGroup.Id))
            {
                return false;
            }
            _functionCodeGroupCollection.Add(functionCodeGroup);
            return true;
        }

        /// <summary>
        /// Creates a group from the id alone and adds it unless that id already exists.
        /// </summary>
        public bool AddFunctionCodeGroup(string groupId)
        {
            if (FindFunctionCodeGroup(groupId))
            {
                return false;
            }
            FunctionCodeGroup functionCodeGroup = new FunctionCodeGroup(groupId);
            _functionCodeGroupCollection.Add(functionCodeGroup);
            return true;
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// Null-safe match on DeviceType: a null module gives false, otherwise ordinal string
        /// equality, so a module with DeviceType "" matches only an empty search string.
        /// </summary>
        public static bool Compare(DeviceModule deviceModel, string deviceType)
        {
            if (deviceModel == null)
            {
                return false;
            }
            return deviceModel.DeviceType == deviceType;
        }
        #endregion

        #region 接口实现方法

        /// <summary>
        /// Shallow copy: ModuleId, DeviceType and the other value fields are copied, but every
        /// sub-object and the function-code-group list are shared with the original. Setting
        /// FunctionCodeGroupCollection on the copy clears and refills the original's list too.
        /// </summary>
        public object Clone()
        {
            DeviceModule deviceModule = MemberwiseClone() as DeviceModule;
            return deviceModule;
        }
        #endregion

        #region Private 方法
        /// <summary>
        /// Ordinal, case-sensitive match on group Id.
        /// </summary>
        private bool FindFunctionCodeGroup(string groupid)
        {
            return _functionCodeGroupCollection.Any(functionCodeGroup => functionCodeGroup.Id == groupid);
        }
        #endregion
    }
    #endregion

    #region 功能码
    /// <summary>
    /// 功能码
    /// </summary>
    [Serializable]
    public class FunctionCode : ICloneable
    {
        #region 私有变量

        /// <summary>
        /// Id is the key that Compare matches on.
        /// </summary>
        private string _id;
        private string _name;
        private string _comment;
        private ModifiedType _modifiedType;
        private ValidityType _validityType;
        private string _minimum;
        private string _maximum;
        private string _defaultValue;
        private int _precision;
        private string _unit;
        private SignedType _signedType;
        private DataType _dataType;
        private EditorType _editorType;
        private int _bitLength;
        private PrivilegeType _privilegeTypeForPC;
        private PrivilegeType _privilegeTypeForIPanel;
        private int _privilegeTypeForDevice;
        private bool _motorPara;
        private string _option;
        private TerminalType _terminalType;
        #endregion

        #region 构造函数

        /// <summary>
        /// Chains with an empty Id, so a default-built code has Id "" and all the defaults set
        /// below.
        /// </summary>
        public FunctionCode() : this(string.Empty)
        {
        }

        /// <summary>
        /// Sets every field to a default, so no string field starts as null.
        /// </summary>
        public FunctionCode(string id)
        {
            _id = id;
            _name = string.Empty;
            _comment = string.Empty;
            _modifiedType = ModifiedType.Any;
            _validityType = ValidityType.None;
            // Limits and default are kept as text; parsing them is left to callers.
            _minimum = "0";
            // 65535 is 2^16 - 1, the top of the unsigned 16-bit range, which matches the defaults
            // BitLength 16 and SignedType.Unsigned set below.
            _maximum = "65535";
            _defaultValue = "0";
            _precision = 0;
            _unit = string.Empty;
            _signedType = SignedType.Unsigned;
            _dataType = DataType.Decimal;
            _editorType = EditorType.General;
            // Default width of 16 matches the first entry of StaticData.BitLengthList.
            _bitLength = 16;
            _privilegeTypeForPC = PrivilegeType.Normal;
            _privilegeTypeForIPanel = PrivilegeType.Normal;
            // Unlike the PC and IPanel privileges, the device privilege is a plain int that starts
            // at 0.
            _privilegeTypeForDevice = 0;
            _motorPara = false;
            _option = string.Empty;
            _terminalType = TerminalType.None;
        }

	    #endregion

        #region 公共属性

        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }
        public ModifiedType ModifiedType
        {
            get
            {
                return _modifiedType;
            }
            set
            {
                _modifiedType = value;
            }
        }
        public ValidityType ValidityType
        {
            get
            {
                return _validityType;
            }
            set
            {
                _validityType = value;
            }
        }
        public string Minimum
        {
            get
            {
                return _minimum;
            }
            set
            {
                _minimum = value;
            }
        }
        public string Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                _maximum = value;
            }
        }
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
            }
        }
        public int Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                _precision = value;
            }
        }
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }
        public SignedType SignedType
        {
            get
            {
                return _signedType;
            }
            set
            {
                _signedType = value;
            }
        }
        public DataType DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }
        public TerminalType TerminalType
        {
            get
            {
                return _terminalType;
            }
            set
            {
                _terminalType = value;
            }
        }
        public EditorType EditorType
        {
            get
            {
                return _editorType;
            }
            set
            {
                _editorType = value;
            }
        }
        public int BitLength
        {
            get
            {
                return _bitLength;
            }
            set
            {
                _bitLength = value;
            }
        }
        public PrivilegeType PrivilegeTypeForPC
        {
            get
            {
                return _privilegeTypeForPC;
            }
            set
            {
                _privilegeTypeForPC = value;
            }
        }
        public PrivilegeType PrivilegeTypeForIPanel
        {
            get
            {
                return _privilegeTypeForIPanel;
            }
            set
            {
                _privilegeTypeForIPanel = value;
            }
        }
        public int PrivilegeTypeForDevice
        {
            get
            {
                return _privilegeTypeForDevice;
            }
            set
            {
                _privilegeTypeForDevice = value;
            }
        }
        public bool MotorPara
        {
            get
            {
                return _motorPara;
            }
            set
            {
                _motorPara = value;
            }
        }
        public string Option
        {
            get
            {
                return _option;
            } 
            set
            {
                _option = value;
            }
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// Null-safe match on Id: a null code gives false, otherwise ordinal string equality.
        /// </summary>
        public static bool Compare(FunctionCode functionCode,string id)
        {
            if (functionCode == null)
            {
                return false;
            } 
            return functionCode.Id == id;
        }
        #endregion

        #region 接口实现方法
        /// <summary>
        /// MemberwiseClone copy with each field copied over; string fields are shared, but strings
        /// cannot be changed in place.
        /// </summary>
        public object Clone()
        {
            FunctionCode functionCode = MemberwiseClone() as FunctionCode;
            return functionCode;
        }
        #endregion
    }
    #endregion

    #region StaticData
    /// <summary>
    /// type枚举，转换为实际内容
    /// </summary>
    public static class StaticData
    {
        #region 私有变量
        /// <summary>
        /// Each list below is built on first read of its property and kept, so every caller gets
        /// the same instance; a caller that adds to or edits a list changes it for all later
        /// readers.
        /// </summary>
        private static IList<string> _terminalTypeList; 
        private static IList<string> _editorTypeList;
        private static IList<string> _signedTypeList;
        private static IList<string> _motorParaList;
        private static IList<string> _privilegeTypeList;
        private static IList<string> _modifiedTypeTokenList;
        private static IList<string> _precisionList;
        private static IList<string> _validityTypeList;
        private static IList<string> _bitLengthList;
        private static IList<string> _fiveSegmentKeyList;
        private static IList<string> _dataTypeList;
        private static IList<string> _languageList;
        private static IList<string> _parserOrderList;
        private static IDictionary<Language, string> _languageSuffixCollection;
        #endregion

        #region 公共属性
        /// <summary>
        /// Maps each of 15 languages to a three-letter suffix; a Language value without an entry
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static IDictionary<Language, string> LanguageSuffixCollection
        {
            get
            {
                if (_languageSuffixCollection == null)
                {
                    _languageSuffixCollection = new Dictionary<Language, string>
                                                    {
                                                        {Language.Chinese,"Chs"},
                                                        {Language.English, "Eng"},
                                                        {Language.Russian, "Run"},
                                                        {Language.French, "Fre"},
                                                        {Language.German, "Ger"},
                                                        {Language.Spanish,"Spa"},
                                                        {Language.Portuguese,"Por"},
                                                        {Language.Arabic, "Ara"},
                                                        {Language.Japanese, "Jap"},
                                                        {Language.Korean,"Kor"},
                                                        {Language.Italian, "Ita"},
                                                        {Language.Malaysian,"Mal"},
                                                        {Language.Hindi,"Hin"},
                                                        {Language.Thai,"Tha"},
                                                        {Language.Vietnamese,"Vie"}
                                                    };
                }
                return _languageSuffixCollection;
            }
        }
        public static IList<string> MotorParaList
        {
            get
            {
                if (_motorParaList == null)
                {
                    // Two labels: index 0 for a non-motor parameter, index 1 for a motor
                    // parameter.
                    _motorParaList = new List<string> { "非电机参数", "电机参数" };
                }
                return _motorParaList;
            }
        }
        public static IList<string> EditorTypeList
        {
            get
            {
                if (_editorTypeList == null)
                {
                    // Seven editor labels, covering plain, drop-down and bit editors and their
                    // five-segment variants.
                    _editorTypeList = new List<string> { "一般参数", "下拉框", "Bit位", "Bit位下拉框", "五段码下拉框", "五段码Bit位", "五段码Bit位下拉框" };
                }
                return _editorTypeList;
            }
        }
        public static IList<string> SignedTypeList
        {
            get
            {
                if (_signedTypeList == null)
                {
                    // Three labels: unsigned, signed and single-precision float.
                    _signedTypeList = new List<string> { "无正负号", "有正负号", "单精度浮点数" };
                }
                return _signedTypeList;
            }
        }
        public static IList<string> FiveSegmentKeyList
        {
            get
            {
                if (_fiveSegmentKeyList == null)
                {
                    // Five digit places, from index 0 for the ones place up to index 4 for the
                    // ten-thousands place.
                    _fiveSegmentKeyList = new List<string> { "个位", "十位", "百位", "千位", "万位" };
                }
                return _fiveSegmentKeyList;
            }
        }
        public static IList<string> PrivilegeTypeList
        {
            get
            {
                if (_privilegeTypeList == null)
                {
                    // Three privilege levels, in order of increasing access: ordinary user,
                    // maintenance staff, developer.
                    _privilegeTypeList = new List<string> { "普通用户", "维护人员", "研发人员" };
                }
                return _privilegeTypeList;
            }
        }
        public static IList<string> ParserOrderList
        {
            get
            {
                if (_parserOrderList == null)
                {
                    // Eight bit ranges of 16 each; index i covers 16i to 16i+15, so index 3 is
                    // "48~63" and the last, index 7, is "112~127".
                    _parserOrderList = new List<string> { "0~15", "16~31", "32~47", "48~63", "64~79", "80~95", "96~111", "112~127" };
                }
                return _parserOrderList;
            }
        }
        public static IList<string> DataTypeList
        {
            get
            {
                if (_dataTypeList == null)
                {
                    // Two labels: decimal at index 0 and hexadecimal at index 1.
                    _dataTypeList = new List<string> { "十进制", "十六进制" };
                }
                return _dataTypeList;
            }
        }
        public static IList<string> ModifiedTypeTokenList
        {
            get
            {
                if (_modifiedTypeTokenList == null)
                {
                    // Three marker symbols for modification status.
                    _modifiedTypeTokenList = new List<string>{"☆","★","●"};
                }
                return _modifiedTypeTokenList;
            }
        }
        public static IList<string> TerminalTypeList
        {
            get
            {
                if (_terminalTypeList == null)
                {
                    // Nine labels; index 0 marks a non-terminal and the rest name input and output
                    // terminal kinds.
                    _terminalTypeList = new List<string>
                                            {
                                                "非端子",
                                                "主控板输入端子",
                                                "主控板输出端子",
                                                "PLC输入端子",
                                                "PLC输出端子",
                                                "模拟量输入端子",
                                                "模拟量输出端子",
                                                "虚拟DI端子",
                                                "虚拟DO端子"
                                            };
                }
                return _terminalTypeList;
            }
        }
        public static IList<string> PrecisionList
        {
            get
            {
                if (_precisionList == null)
                {
                    // Index i holds 10^-i as decimal text, from "1" at index 0 to "0.000001" at
                    // index 6; index 2 gives "0.01".
                    _precisionList = new List<string>{"1","0.1","0.01","0.001","0.0001","0.00001","0.000001"};
                }
                return _precisionList;
            }
        }
        public static IList<string> ValidityTypeList
        {
            get
            {
                if (_validityTypeList == null)
                {
                    // Four labels; index 0 means none, and the rest name when a change takes
                    // effect: immediately, after power cycle, or on stop.
                    _validityTypeList = new List<string> {"无","立即生效","再次通电","停机生效"};
                }
                return _validityTypeList;
            }
        }
        public static IList<string> LanguageList
        {
            get
            {
                if (_languageList == null)
                {
                    // Fifteen display names, in the same order as the keys of
                    // LanguageSuffixCollection, so index 2 names the language whose suffix is
                    // "Run".
                    _languageList = new List<string>
                                        {
                                            "中文",
                                            "英文",
                                            "俄语",
                                            "法语",
                                            "德语",
                                            "西班牙语",
                                            "葡萄牙语",
                                            "沙特语",
                                            "日语",
                                            "韩语",
                                            "意大利语",
                                            "马来西亚语",
                                            "印度语",
                                            "泰语",
                                            "越南语"
                                        };
                }
                return _languageList;
            }
        }
        public static IList<string> BitLengthList
        {
            get
            {
                if (_bitLengthList == null)
                {
                    // Two widths, 16-bit and 32-bit.
                    _bitLengthList = new List<string> {"16位","32位"};
                }
                return _bitLengthList;
            }
        }
        #endregion
    }
    #endregion

    #region 调试辅助菜单栏
    /// <summary>
    /// 调试辅助菜单栏命令
    /// </summary>
    [Serializable]
    public class DebuggerAssistantItem : ItemModelData
    {
        #region 私有变量

        /// <summary>
        /// Id is the key DebuggerAssistant uses to reject duplicates; default construction gives 0.
        /// </summary>
        private int _id;
        private string _name;
        private string _address;
        private string _unit;
        private string _comment;
        #endregion

        #region 构造函数

        public DebuggerAssistantItem() : this(0)
        {
        }
        public DebuggerAssistantItem(int id)
        {
            _id = id;
            _name = string.Empty;
            _address = string.Empty;
            _unit = string.Empty;
            _comment = string.Empty;
        }
        #endregion

        #region 公共属性

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        #endregion
    }
    /// <summary>
    /// 调试辅助菜单栏
    /// </summary>
    [Serializable]
    public class DebuggerAssistant : CollectionModelData
    {
        #region public Method

        /// <summary>
        /// Returns false when an item with the same Id is already present; otherwise stores the
        /// given instance itself.
        /// </summary>
        public bool AddDebuggerAssistantItem(DebuggerAssistantItem item)
        {
            if (FindDebuggerAssistantItem(item.Id))
            {
                return false;
            }
            if (Collection != null)
            {
                Collection.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Creates an item holding only the id, with empty name, address, unit and comment.
        /// </summary>
        public bool AddDebuggerAssistantItem(int id)
        {
            if (FindDebuggerAssistantItem(id))
            {
                return false;
            }
            DebuggerAssistantItem item = new DebuggerAssistantItem(id);
            if (Collection != null)
            {
                Collection.Add(item);
            }
            return true;
        }
        #endregion


        #region Private Method

        private bool FindDebuggerAssistantItem(int id)
        {
            if (Collection == null)
            {
                return false;
            }
            // Casts every entry to DebuggerAssistantItem, so the list must hold only that type.
            return Collection.Any(item => ((DebuggerAssistantItem)(item)).Id == id);
        }
        #endregion
    }
    #endregion

    #region shortCutMenu
    /// <summary>
    /// 快捷菜单栏命令
    /// </summary>
    [Serializable]
    public class ShortCutCommand : ItemModelData
    {
        #region 私有变量

        /// <summary>
        /// Id is the key ShortCutMenu uses to reject duplicates; default construction gives 0.
        /// </summary>
        private int _id;
        private string _name;
        private string _address;
        private string _unit;
        private string _comment;
        #endregion

        #region 构造函数

        public ShortCutCommand() : this(0)
        {
        }
        public ShortCutCommand(int id)
        {
            _id = id;
            _name = string.Empty;
            _address = string.Empty;
            _unit = string.Empty;
            _comment = string.Empty;
        }
        #endregion

        #region 公共属性

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
	    #endregion
    }
    /// <summary>
    /// 快捷菜单栏命令 6612无此功能
    /// </summary>
    [Serializable]
    public class ShortCutMenu : CollectionModelData
    {

        #region public Method

        /// <summary>
        /// Adds the given command unless its Id is already listed; the instance is stored without
        /// copying.
        /// </summary>
        public bool AddShortCutCommand(ShortCutCommand command)
        {
            if (FindShortCutCommand(command.Id))
            {
                return false;
            }
            Collection.Add(command);
            return true;
        }

        /// <summary>
        /// Creates a command holding only the id and adds it unless that id exists.
        /// </summary>
        public bool AddShortCutCommand(int id)
        {
            if (FindShortCutCommand(id))
            {
                return false;
            }
            ShortCutCommand shortCutCommand = new ShortCutCommand(id);
            Collection.Add(shortCutCommand);
            return true;
        }

        #endregion

        #region Private Method

        private bool FindShortCutCommand(int id)
        {
            // Casts every entry to ShortCutCommand, so the list must hold only that type.
            return Collection.Any(faultItem => ((ShortCutCommand)(faultItem)).Id == id);
        }

        #endregion
    }

    #endregion

    #region Shaft

    [Serializable]
    public class ShaftItem : ItemModelData
    {
        #region 私有变量

        /// <summary>
        /// Id is the key Shaft uses to reject duplicates; OffsetAddress starts at 0.
        /// </summary>
        private int _id;
        private string _name;
        private string _comment;
        private int _offsetAddress;
        #endregion

        #region 构造函数

        public ShaftItem() : this(0)
        {
        }

        public ShaftItem(int id)
		{
            _id = id;
            _name = string.Empty;
            _comment = string.Empty;
            _offsetAddress = 0;
		}
	    #endregion

        #region 公共属性

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        public int OffsetAddress
        {
            get { return _offsetAddress; }
            set { _offsetAddress = value; }
        }
	    #endregion
    }
    /// <summary>
    /// 挡位切换指令 6612无此功能
    /// </summary>
    [Serializable]
    public class Shaft : CollectionModelData
    {
        #region public Method

        /// <summary>
        /// Adds the given item unless its Id is already listed, storing the instance itself.
        /// </summary>
        public bool AddShaftItem(ShaftItem item)
        {
            if (FindShaftItem(item.Id))
            {
                return false;
            }
            Collection.Add(item);
            return true;
        }

        /// <summary>
        /// Creates an item with the id and empty name and comment, unless that id exists.
        /// </summary>
        public bool AddShaftItem(int id)
        {
            if (FindShaftItem(id))
            {
                return false;
            }
            ShaftItem shaftItem = new ShaftItem(id);
            Collection.Add(shaftItem);
            return true;
        }
        #endregion


        #region Private Method

        private bool FindShaftItem(int id)
        {
            // Casts every entry to ShaftItem, so the list must hold only that type.
            return Collection.Any(item => ((ShaftItem)(item)).Id == id);
        }
        #endregion
    }
    #endregion

    #region AddressMapping

    [Serializable]
    public class AddressMappingItem : ItemModelData
    {
        #region 私有变量

        /// <summary>
        /// FunctionCodeGroupId is the key AddressMapping uses to reject duplicates; Address starts
        /// empty.
        /// </summary>
        private string _functionCodeGroupId;
        private string _address;
        #endregion

        #region 构造函数

        public AddressMappingItem() : this(string.Empty)
        {
        }

        public AddressMappingItem(string functionCodeGroupId)
        {
            _functionCodeGroupId = functionCodeGroupId;
            _address = string.Empty;
        }
        #endregion

        #region 公共属性

        public string FunctionCodeGroupId
        {
            get { return _functionCodeGroupId; }
            set { _functionCodeGroupId = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        #endregion
    }
    /// <summary>
    /// 地址映射表 5012
    /// </summary>
    [Serializable]
    public class AddressMapping : CollectionModelData
    {
        #region public Method

        /// <summary>
        /// Rejects null and any item whose group id is already mapped, so each function-code group
        /// has at most one address entry.
        /// </summary>
        public bool AddAddressMappingItem(AddressMappingItem item)
        {
            if (item == null)
            {
                return false;
            }
            if (FindFunctionCodeAddressMappingItem(item.FunctionCodeGroupId))
            {
                return false;
            }
            if (Collection != null)
            {
                Collection.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Creates a mapping for the group id with an empty address, unless that group is already
        /// mapped.
        /// </summary>
        public bool AddAddressMappingItem(string functionCodeGrouId)
        {
            if (FindFunctionCodeAddressMappingItem(functionCodeGrouId))
            {
                return false;
            }
            AddressMappingItem item = new AddressMappingItem(functionCodeGrouId);
            if (Collection != null)
            {
                Collection.Add(item);
            }
            return true;
        }
        #endregion


        #region Private Method

        private bool FindFunctionCodeAddressMappingItem(string functionCodeGrouId)
        {
            if (Collection == null)
            {
                return false;
            }
            // Casts every entry to AddressMappingItem; the group-id comparison is ordinal and
            // case-sensitive.
            return Collection.Any(item => ((AddressMappingItem)(item)).FunctionCodeGroupId == functionCodeGrouId);
        }
        #endregion
    }

    #endregion

    #region Controller
    /// <summary>
    /// 控制命令 6612
    /// </summary>
    [Serializable]
    public class ControllerItem : ItemModelData
    {
        #region 私有变量

        private string _comment;
        private int _value;
        private string _name;
        #endregion

        #region 构造函数

        /// <summary>
        /// A default-built item has Value -1 rather than 0.
        /// </summary>
        public ControllerItem() : this(-1)
        {

        }

        /// <summary>
        /// Sets only Value; Name and Comment start empty.
        /// </summary>
        public ControllerItem(int value)
        {
            _value = value;
            _name = string.Empty;
            _comment = string.Empty;
        }
	    #endregion

        #region 公共属性

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
	    #endregion
    }
    /// <summary>
    /// 控制命令
    /// </summary>
    [Serializable]
    public class ControllerCommand : CollectionModelData  
    {
        #region 私有变量
        private string _address;
        private string _name;

        #endregion

        #region 公共属性
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion

        #region public Method

        /// <summary>
        /// Adds without any duplicate check, so the same Value can appear more than once; this
        /// overload and the next always return true.
        /// </summary>
        public bool AddControllerItem(ControllerItem controllerItem)
        {
            if (Collection != null)
            {
                Collection.Add(controllerItem);
            }
            return true;
        }

        /// <summary>
        /// Creates an item from the value alone and appends it, whether or not that value is
        /// already listed.
        /// </summary>
        public bool AddControllerItem(int value)
        {
            ControllerItem controllerItem = new ControllerItem(value);
            if (Collection != null)
            {
                Collection.Add(controllerItem);
            }
            return true;
        }
        #endregion


        #region Private Method

        private bool FindControllerItem(int value)
        {
            if (Collection == null)
            {
                return false;
            }
            return Collection.Any(item => ((ControllerItem)(item)).Value == value);
        }
        #endregion
    }
    #endregion
}
