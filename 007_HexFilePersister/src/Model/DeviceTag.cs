/*
 * Holds a device tag: a set of identification and version fields for a device, each kept as a raw
 * integer, plus a block of reserved 16-bit words. Parse builds a tag from a hex string. It skips
 * the first two characters, reads fixed-width fields in a fixed order, and passes the trailing
 * reserved part to Helper.ConvertHexStringToDecimalUShortArray. The parameterless constructor sets
 * every field to zero and fills the reserved block with seven 0xFFFF words. Parse then overwrites
 * all of these through the property setters.
 */
namespace HexFilePersister.Model
{
	using System;
	using System.Windows.Forms;
	using HexFilePersister.Utility;

    /// <summary>
    /// Marked serializable so that the whole object, including the reserved array, can go through
    /// .NET runtime serialization.
    /// </summary>
    [Serializable]
    public class DeviceTag
    {
        #region field members

        private short _manufacturer;
        private short _productSeries;
        private byte _productType;
        private byte _productSubType;
        private short _productVersion;
        private short _communicationInterfaceVersion;
        private short _bootVersion;
        private short _chipType;
        private short _softwareType;
        private short _functionCodeVersion;
        /// <summary>
        /// The constructor creates seven reserved words, but Parse and the setter can store an
        /// array of any length.
        /// </summary>
        private UInt16[] _reserved;

        #endregion

        #region Constructors

        public DeviceTag()
        {
            _manufacturer = 0; // _manufacturer标志
            _productSeries = 0; // _productSeries标志

            _productType = 0; // _productType标志
            _productSubType = 0; // _productSubType标志

            _productVersion = 0; // 产品程序版本
            _communicationInterfaceVersion = 0; // 通讯程序版本

            _bootVersion = 0; // Boot程序版本
            _chipType = 0; // 芯片类型

            _softwareType = 0; // 节点类型(针对Boot标签中为软件类型) 0x5147表示QG, 0x585A表示XZ
            _functionCodeVersion = 0;

            _functionCodeVersion = 0;

            // Unused reserved words default to all bits set (0xFFFF each) rather than to zero.
            _reserved = new ushort[7]
            {
                0xffff, 0xffff, 0xffff, 0xffff, 
                0xffff, 0xffff, 0xffff
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// 制造商代码
        /// </summary>
        public short Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        /// <summary>
        /// 产品系列, 1表示H3, 2表示HD67
        /// </summary>
        public short ProductSeries
        {
            get { return _productSeries; }
            set { _productSeries = value; }
        }

        /// <summary>
        /// 产品类型, 例如H322-1
        /// </summary>
        public byte ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        /// <summary>
        /// 产品子类型, 0表示基本型, 1表示手轮型
        /// </summary>
        public byte ProductSubType
        {
            get { return _productSubType; }
            set { _productSubType = value; }
        }

        /// <summary>
        /// 产品程序版本, hhll表示0.00
        /// </summary>
        public short ProductVersion
        {
            get { return _productVersion; }
            set { _productVersion = value; }
        }

        /// <summary>
        /// 通讯程序版本
        /// </summary>
        public short CommunicationInterfaceVersion
        {
            get { return _communicationInterfaceVersion; }
            set { _communicationInterfaceVersion = value; }
        }

        /// <summary>
        /// Boot程序版本, hhll表示0.00
        /// </summary>
        public short BootVersion
        {
            get { return _bootVersion; }
            set { _bootVersion = value; }
        }

        /// <summary>
        /// 芯片类型, 1表示28335
        /// </summary>
        public short ChipType
        {
            get { return _chipType; }
            set { _chipType = value; }
        }

        /// <summary>
        /// 节点类型(针对Boot标签中为软件类型), 0x5147表示QG, 0x585A表示XZ
        /// </summary>
        public short SoftwareType
        {
            get { return _softwareType; }
            set { _softwareType = value; }
        }

        /// <summary>
        /// 功能码版本, hhll表示0.00
        /// </summary>
        public short FunctionCodeVersion
        {
            get { return _functionCodeVersion; }
            set { _functionCodeVersion = value; }
        }

        /// <summary>
        /// 预留
        /// </summary>
        public UInt16[] Reserved
        {
            get { return _reserved; }
            // Stores the caller's array reference itself, so later changes to that array are
            // visible through this property.
            set { _reserved = value; }
        }

        #endregion

        /// <summary>
        /// 解析设备标签字符串
        /// </summary>
        /// <param name="deviceTagString">设备标签字符串</param>
        /// <returns>DeviceTag</returns>
        public static DeviceTag Parse(string deviceTagString)
        {
            // A null input returns null instead of a DeviceTag. An empty or too short string is
            // not checked here, so Substring throws ArgumentOutOfRangeException.
            if (deviceTagString == null) { return null; }

            // After the two skipped characters, fields are read back to back with widths 4, 4, 2,
            // 2, 4, 4, 4, 4, 4 and 4, so the fixed part ends at index 38.
            int index = 2;
            int length = 4;

            short manufacturer = 0;
            // Four hex digits are read as a 16-bit pattern, so "0102" gives 258 and "FFFF" gives
            // -1. A field containing non-hex characters silently becomes 0 because the TryParse
            // result is ignored.
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out manufacturer);

            index += length;
            length = 4;

            short productSeries = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out productSeries);

            index += length;
            length = 2;

            byte productType = 0;
            // Byte fields take two hex digits; for example, "1A" gives 26.
            Byte.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out productType);

            index += length;
            length = 2;

            byte productSubType = 0;
            Byte.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out productSubType);

            index += length;
            length = 4;

            short productVersion = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out productVersion);

            index += length;
            length = 4;

            short communicationInterfaceVersion = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out communicationInterfaceVersion);

            index += length;
            length = 4;

            short bootVersion = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out bootVersion);

            index += length;
            length = 4;

            short chipType = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out chipType);

            index += length;
            length = 4;

            short softwareType = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out softwareType);

            index += length;
            length = 4;

            short functionCodeVersion = 0;
            Int16.TryParse(deviceTagString.Substring(index, length), System.Globalization.NumberStyles.HexNumber, null, out functionCodeVersion);

            index += length;
            // Up to 28 characters of reserved data follow the fixed part.
            length = 28;

            int deviceTagLength = deviceTagString.Length;

            // Clips the reserved length to the characters that remain. A 50-character string
            // leaves 50 - 38 = 12, so 12 are taken; a 70-character string leaves 32, which is
            // capped at 28, and the extra characters are ignored.
            length =
                (deviceTagLength - index) > length ?
                length : (deviceTagLength - index);

            // The number of words returned depends on the helper and on the clipped length, so
            // Reserved may not have seven entries after parsing.
            ushort[] reserved = 
                Helper.ConvertHexStringToDecimalUShortArray(
                deviceTagString.Substring(index, length));

            // The object initializer runs after the constructor, so the parsed values replace
            // every default, including the 0xFFFF reserved block.
            DeviceTag deviceTag = new DeviceTag()
            {
                Manufacturer = manufacturer,
                ProductSeries = productSeries,
                ProductType = productType,
                ProductSubType = productSubType,
                ProductVersion = productVersion,
                CommunicationInterfaceVersion = communicationInterfaceVersion,
                BootVersion = bootVersion,
                ChipType = chipType,
                SoftwareType = softwareType,
                FunctionCodeVersion = functionCodeVersion,
                Reserved = reserved
            };

            return deviceTag;
        }
	}
}
