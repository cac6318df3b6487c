/*
 * Writes a DeviceModel to a binary file made of a header, a series of index sections, a series of
 * data sections, and a final patching pass. Wherever the header or an index entry must point at
 * something written later, it writes a 4-byte zero placeholder and stores that placeholder's file
 * position in _mapRelatedAddressCollection under a string key. When the pointed-to section or
 * block is written, its writer passes the same key and its current offset to RestRelatedAddress.
 * ResetRelatedAddress then seeks back to every stored placeholder and overwrites it with that
 * offset. Each Serialize method tallies the bytes it writes into a ref start address, which must
 * always equal the stream position for positions and targets to be right.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HexFilePersister.Model;
using HexFilePersister.Utility;
using ShaftItem = HexFilePersister.Model.ShaftItem;

namespace HexFilePersister
{
    /// <summary>
    /// Its only state between calls is the placeholder map, which Save clears on entry. Two
    /// overlapping Save calls on one instance would share that map.
    /// </summary>
    public class HexFileWriter
    {
        /// <summary>
        /// Copied into the header as a 2-byte value; its initial value equals Version_20170615.
        /// </summary>
        private short IPanelVersion = 435;

        private const short Version_20170615 = 435;
        /// <summary>
        /// These Chinese-named constants serve only as dictionary keys. The header registers a
        /// placeholder under each one, and the matching index writer points it at its own section
        /// start. The text never reaches the file, so it can change freely as long as both sides
        /// keep using the constant.
        /// </summary>
        private const string OffsetSection_ShortCutMenuIndex = "快捷显示索引区偏移地址";
        private const string OffsetSection_DebuggerAssistantIndex = "快捷调试助手索引区偏移地址";
        private const string OffsetSection_SpecialFunctionalityIndex = "特殊功能地址索引区偏移地址";
        private const string OffsetSection_FunctionCodeGroupIndex = "功能码组索引区偏移地址";
        private const string OffsetSection_ControllerCommandIndex = "控制命令索引区偏移地址";
        private const string OffsetSection_StateInfoIndex = "运行状态索引区偏移地址";
        private const string OffsetSection_FaultInfoIndex = "故障码索引区偏移地址";
        private const string OffsetSection_FaultInfoCollectionIndex = "故障码集合索引区偏移地址";
        private const string OffsetSection_AddressMappingIndex = "特殊功能码组索引地址";
        private const string OffsetSection_OscChannelIndex = "示波器通道索引区偏移地址";
        private const string OffsetSection_ShaftIndex = "轴索引区偏移地址";
        /// <summary>
        /// Two-byte marker written after each entry, and twice at the end of the header and of
        /// every section. BinaryWriter stores it little-endian, so it appears in the file as the
        /// bytes AA 55.
        /// </summary>
        private const short CheckCharacter = 0x55AA;

        /// <summary>
        /// Maps a key to the placeholders that share one target offset. Every list built in this
        /// class holds a single RelatedAddress. Assigning a key a second time replaces its list, so
        /// under a duplicated key only the latest placeholder is patched and the earlier one keeps
        /// zero.
        /// </summary>
        private readonly IDictionary<string, IList<RelatedAddress>> _mapRelatedAddressCollection;

        public HexFileWriter()
        {
            _mapRelatedAddressCollection = new Dictionary<string, IList<RelatedAddress>>();
        }

        /// <summary>
        /// Calls Dispose(false), which does nothing in this class; Dispose() suppresses this
        /// finalizer once it has been called.
        /// </summary>
        ~HexFileWriter()
        {
            Dispose(false);
        }

        /// <summary>
        /// A null model returns before the file is touched. Otherwise any existing file is removed
        /// and recreated, the sections are written in the fixed order below, and placeholders are
        /// patched last. Exceptions from writing or patching are shown in a message box and not
        /// rethrown, so the caller gets no signal that the file is incomplete.
        /// </summary>
        public void Save(string filePath, DeviceModel deviceModel)
        {
            if (null == deviceModel)
            {
                return;
            }

            // Drops keys from an earlier call, so placeholder positions belonging to another file
            // are never patched into this one.
            _mapRelatedAddressCollection.Clear();
            try
            {
                #region 打开文件

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                using (BinaryWriter writer =
                    new BinaryWriter(File.Open(filePath, FileMode.Create)))
                {
                    // Absolute byte offset from the start of the file. Each call adds the bytes it
                    // wrote, so after every call it should equal writer.BaseStream.Position. Both
                    // placeholder positions and target offsets are expressed in this space.
                    int startAddress = 0;
                    // The header goes first and registers the section-level placeholders. The
                    // index writers below resolve them by calling RestRelatedAddress with the same
                    // constants.
                    SerializeHeader(writer, deviceModel, ref startAddress);
                    SerializeShaftIndex(writer, deviceModel, ref startAddress);
                    // The group index registers per-group "Index" keys, and the function-code
                    // index immediately after it resolves them to the first code entry of each
                    // group.
                    SerializeFunctionCodeGroupIndex(writer, deviceModel.FunctionCodeGroupCollection, ref startAddress);
                    SerializeFunctionCodeIndex(writer, deviceModel.FunctionCodeGroupCollection, ref startAddress);
                    // Only the first FaultInfo gets a block in this run. The whole collection,
                    // including that first item, is written again at the end by
                    // SerializeFaultInfoCollectionData.
                    SerializeFirstFaultInfoIndex(writer, deviceModel.FaultInfoCollection, ref startAddress);
                    SerializeControllerCommandIndex(writer, deviceModel.ControllerCommand, ref startAddress);
                    SerializeStateInfoIndex(writer, deviceModel.StateInfo, ref startAddress);
                    SerializeShortCutMenuIndex(writer, deviceModel.ShortCutMenu, ref startAddress);
                    SerializeDebuggerAssistantIndex(writer, deviceModel.DebuggerAssistant, ref startAddress);
                    SerializeSpecialFunctionalityIndex(writer, deviceModel.SpecialFunctionality, ref startAddress);
                    // Address mappings have no data section: their index entries carry the mapped
                    // address inline and register no placeholders.
                    SerializeAddressMappingIndex(writer, deviceModel.AddressMapping, ref startAddress);
                    SerializeOscChannelIndex(writer, deviceModel.OscChannel, ref startAddress);
                    // Data sections come after all index sections. Each one resolves keys that its
                    // matching index writer registered. If the index call did not run first,
                    // RestRelatedAddress would find no key and the placeholder would stay zero.
                    SerializeShaftData(writer, deviceModel, ref startAddress);
                    SerializeFunctionCodeGroupData(writer, deviceModel.FunctionCodeGroupCollection, ref startAddress);
                    SerializeFunctionCodeData(writer, deviceModel, ref startAddress);
                    SerializeFirstFaultInfoData(writer, deviceModel.FaultInfoCollection, ref startAddress);
                    SerializeControllerCommandData(writer, deviceModel.ControllerCommand, ref startAddress);
                    SerializeStateInfoData(writer, deviceModel.StateInfo, ref startAddress);
                    SerializeShortCutMenuData(writer, deviceModel.ShortCutMenu, ref startAddress);
                    SerializeDebuggerAssistantData(writer, deviceModel.DebuggerAssistant, ref startAddress);
                    SerializeSpecialFunctionalityData(writer, deviceModel.SpecialFunctionality, ref startAddress);
                    SerializeOscChannelData(writer, deviceModel.OscChannel, ref startAddress);
                    // The collection index and the per-FaultInfo blocks that follow it sit at the
                    // end of the file, after every other data section.
                    SerializeFaultInfoCollectionIndex(writer, deviceModel.FaultInfoCollection, ref startAddress);
                    SerializeFaultInfoCollectionData(writer, deviceModel.FaultInfoCollection, ref startAddress);
                    // Must run last and while the writer is still open. It seeks back into the
                    // file, so any write after it would land right after the last patched
                    // placeholder instead of at the end.
                    ResetRelatedAddress(writer);
                }

                #endregion

            }
            catch (Exception exception)
            {
                // Only the message is shown. The partly written file stays on disk, because the
                // using block has already closed it by this point.
                MessageBox.Show(exception.Message);
            }
            finally
            {
                // Dispose releases nothing here; the BinaryWriter was already closed by its using
                // block.
                Dispose();
            }

        }

        #region SerializeHeader
        /// <summary>
        /// Writes the header in this order: a leading byte, the 40-byte device type, a language
        /// byte, and the device tag. Then, for each section, a 4-byte offset placeholder followed
        /// by that section's item count. Then the version fields, zero padding, and two check
        /// characters. A null collection is counted as zero. The header's length is not constant,
        /// because it depends on the device tag's Reserved array and on the parsed version array.
        /// </summary>
        private void SerializeHeader(BinaryWriter writer, DeviceModel deviceModel, ref int startAddress)
        {
            if (null == deviceModel)
            {
                return;
            }
            // Byte tally for the header alone. It is added to startAddress at the end, and
            // startAddress is 0 when Save calls this, so every position recorded here is a file
            // offset.
            int addressOffset = 0;
            
            writer.Write((byte)5);
            addressOffset++;

            // The tally counts exactly 40 bytes, so the converter's result must be 40 bytes long.
            // A null result is replaced with 40 zero bytes to keep the layout.
            byte[] deviceTypeBuffer = Helper.ConvertGbkStringToByteArray(deviceModel.DeviceType, 40) ?? new byte[40];
            writer.Write(deviceTypeBuffer);

            addressOffset += 40;

            // The language enum is narrowed to one byte; an underlying value above 255 keeps only
            // its low byte.
            byte language = (byte)deviceModel.Language;
            writer.Write(language);

            addressOffset++;

            // addressOffset is passed by ref so the tag's bytes join the header tally. A null tag
            // writes nothing, and every later header field moves up accordingly.
            SerializeDeviceTag(writer, deviceModel.DeviceTag, ref addressOffset);

            // Records where the 4-byte zero below sits; SerializeFunctionCodeGroupIndex later
            // points it at its section start. Example: with a null device tag this placeholder is
            // at offset 1 + 40 + 1 = 42.
            var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            var listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_FunctionCodeGroupIndex] = listAddress;
            // writer.Write(0) writes an int, so the placeholder is exactly 4 bytes, the same size
            // ResetRelatedAddress writes over it.
            writer.Write(0);
            addressOffset += 4;

            // The group count is stored in a single byte, so 300 groups would be stored as 44 (300
            // - 256).
            byte functionCodeGroupCount = 0;
            if (null != deviceModel.FunctionCodeGroupCollection)
            {
                functionCodeGroupCount = (byte)deviceModel.FunctionCodeGroupCollection.Count;
            }
            writer.Write(functionCodeGroupCount);
            addressOffset ++;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_FaultInfoIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            // This is the item count of the first FaultInfo only, not the size of the collection.
            // It stays 0 when the collection is null or empty, or when its first item is null.
            short faultInfoLen = 0;
            FaultInfo firstFaultInfo;
            if (null != deviceModel.FaultInfoCollection && deviceModel.FaultInfoCollection.Count > 0)
            {
                 firstFaultInfo = deviceModel.FaultInfoCollection.GetItem(0);
                 if (null != firstFaultInfo)
                 {
                     faultInfoLen = (short)firstFaultInfo.Count;
                 }
            }
            writer.Write(faultInfoLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_ControllerCommandIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            // The counts below are cast to 2 bytes. Signed ones turn negative above 32767;
            // unsigned ones wrap above 65535.
            short controllerCommandLen = 0;
            if (null != deviceModel.ControllerCommand)
            {
                controllerCommandLen = (short)deviceModel.ControllerCommand.Count;
            }
            writer.Write(controllerCommandLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_StateInfoIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            short stateInfoLen = 0;
            if (null != deviceModel.StateInfo)
            {
                stateInfoLen = (short)deviceModel.StateInfo.Count;
            }
            writer.Write(stateInfoLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_ShortCutMenuIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            short shortcutCommandLen = 0;
            if (null != deviceModel.ShortCutMenu)
            {
                shortcutCommandLen = (short)deviceModel.ShortCutMenu.Count;
            }
            writer.Write(shortcutCommandLen);
            addressOffset += 2;

            // Sits between the shortcut count and the address-mapping placeholder; the reader sees
            // it at whatever offset this order gives it.
            short iPanelVersion = IPanelVersion;
            writer.Write(iPanelVersion);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_AddressMappingIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            ushort addressMappingLen = 0;
            if (null != deviceModel.AddressMapping)
            {
                addressMappingLen = (ushort)deviceModel.AddressMapping.Count;
            }
            writer.Write(addressMappingLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_DebuggerAssistantIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            ushort debuggerAssistantLen = 0;
            if (null != deviceModel.DebuggerAssistant)
            {
                debuggerAssistantLen = (ushort)deviceModel.DebuggerAssistant.Count;
            }
            writer.Write(debuggerAssistantLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_SpecialFunctionalityIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            ushort specialFunctionalityLen = 0;
            if (null != deviceModel.SpecialFunctionality)
            {
                specialFunctionalityLen = (ushort)deviceModel.SpecialFunctionality.Count;
            }
            writer.Write(specialFunctionalityLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_OscChannelIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            short oscChannelLen = 0;
            if (null != deviceModel.OscChannel)
            {
                oscChannelLen = (short)deviceModel.OscChannel.Count;
            }
            writer.Write(oscChannelLen);
            addressOffset += 2;

            // Writes every element of the parsed version, then elements 0 and 1 again, then two
            // literal shorts. A three-part version therefore writes 3 × 2 + 8 = 14 bytes. A null
            // result skips the whole block, and later header fields move up by that amount.
            ushort[] version = Helper.ConvertStringToVersion(deviceModel.Version);
            if (null != version)
            {
                foreach (var value in version)
                {
                    writer.Write(value);
                    addressOffset += 2;
                }
                writer.Write(version[0]);
                addressOffset += 2;
                writer.Write(version[1]);
                addressOffset += 2;
                writer.Write((short)434);
                addressOffset += 2;
				writer.Write((short)0);
				addressOffset += 2;
			}

            #region 指定上位机版本
            // Uses the product major and minor parts of the running assembly's file version,
            // followed by a zero ushort, 6 bytes in all.
            Assembly assembly = Assembly.GetExecutingAssembly();
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            ushort pcVersionHigh = (ushort)fileVersionInfo.ProductMajorPart;
            writer.Write(pcVersionHigh);
            addressOffset += 2;
            ushort pcVersionLow = (ushort)fileVersionInfo.ProductMinorPart;
            writer.Write(pcVersionLow);
            addressOffset += 2;
            writer.Write((ushort)0);
            addressOffset += 2;
            #endregion

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            // Resolved by SerializeShaftIndex to the start of the shaft index section.
            _mapRelatedAddressCollection[OffsetSection_ShaftIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            short shaftLen = 0;
            if (null != deviceModel.Shaft)
            {
                shaftLen = (short)deviceModel.Shaft.Count;
            }
            writer.Write(shaftLen);
            addressOffset += 2;

            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
            listAddress = new List<RelatedAddress> { relatedAddress };
            _mapRelatedAddressCollection[OffsetSection_FaultInfoCollectionIndex] = listAddress;
            writer.Write(0);
            addressOffset += 4;
            // Counts FaultInfo items in the collection, so it matches the number of
            // collection-index entries only while none of them is null.
            short faultInfoCollectionLen = 0;
            if (null != deviceModel.FaultInfoCollection)
            {
                faultInfoCollectionLen = (short)deviceModel.FaultInfoCollection.Count;
            }
            writer.Write(faultInfoCollectionLen);
            addressOffset += 2;

            //预留256-哨兵-长度
            byte[] buffer = new byte[256 - 219];
            // Adds 37 (256 - 219) zero bytes before the closing check characters.
            writer.Write(buffer, 0, 256 - 219);
            addressOffset += (256 - 219);

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            // Moves the caller's offset past the whole header, so the shaft index starts exactly
            // here.
            startAddress += addressOffset;
        }

        /// <summary>
        /// Writes the tag's fields in a fixed order. Each field is tallied as 2 bytes and each
        /// Reserved element as 2 bytes, so the tally matches the stream only while those members
        /// are 16-bit values. A null tag writes and counts nothing.
        /// </summary>
        private void SerializeDeviceTag(BinaryWriter writer, DeviceTag deviceTag, ref int startAddress)
        {
            if (null == deviceTag)
            {
                return;
            }

            int addressOffset = 0;

            var manufacturer = deviceTag.Manufacturer;
            writer.Write(manufacturer);
            addressOffset += 2;

            var productSeries = deviceTag.ProductSeries;
            writer.Write(productSeries);
            addressOffset += 2;

            var productType = deviceTag.ProductType;
            var productSubType = deviceTag.ProductSubType;
            // Sub-type is written before type. The pair is tallied as 2 bytes together, which
            // holds only if each one is a single byte.
            writer.Write(productSubType);
            writer.Write(productType);
            addressOffset += 2;

            writer.Write(deviceTag.ProductVersion);
            addressOffset += 2;

            writer.Write(deviceTag.CommunicationInterfaceVersion);
            addressOffset += 2;

            writer.Write(deviceTag.BootVersion);
            addressOffset += 2;

            writer.Write(deviceTag.ChipType);
            addressOffset += 2;

            writer.Write(deviceTag.SoftwareType);
            addressOffset += 2;

            writer.Write(deviceTag.FunctionCodeVersion);
            addressOffset += 2;

            // Reserved must be non-null here. Its length decides how far the rest of the header
            // moves.
            for (int iIndex = 0; iIndex < deviceTag.Reserved.Length; iIndex++)
            {
                writer.Write(deviceTag.Reserved[iIndex]);
                addressOffset += 2;
            }

            startAddress += addressOffset;
        }
        #endregion

        #region SerializeItemIndex
        /// <summary>
        /// Points the header's shaft placeholder at this section's start. Then, for each shaft,
        /// writes its id, a placeholder for its data block, its offset address as a short, and a
        /// check character: 10 bytes per entry. A null Shaft returns right after resolving, so that
        /// section has no closing check characters.
        /// </summary>
        private void SerializeShaftIndex(BinaryWriter writer, DeviceModel deviceModel, ref int startAddress)
        {
            if (null == deviceModel)
            {
                return;
            }
            int addressOffset = 0;
            //遍历整个轴区，设置所有轴数据的相对地址
            RestRelatedAddress(OffsetSection_ShaftIndex, startAddress + addressOffset);

            var shaft = deviceModel.Shaft;
            if (null == shaft)
            {
                return;
            }
            foreach (var item in shaft.Collection)
            {
                // Hard cast through object: a non-null element of another type throws
                // InvalidCastException, which ends Save via its catch. SerializeShaftData uses
                // "as" and skips such elements instead.
                var shaftItem = (ShaftItem)(object)item;
                if (null != shaftItem)
                {
                    short id = (short)shaftItem.Id;
                    writer.Write(id);
                    addressOffset += 2;
                    var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                    var listAddress = new List<RelatedAddress> { relatedAddress };
                    // The key formats the id after the short cast, the same value
                    // SerializeShaftData formats. Two shafts with equal ids share a key, and only
                    // the later placeholder is patched.
                    string key = string.Format("ShaftData_{0}", id);
                    _mapRelatedAddressCollection[key] = listAddress;
                    writer.Write(0);//该轴数据的相对地址
                    addressOffset += 4;
                    short addressOffset1 = (short)shaftItem.OffsetAddress;
                    writer.Write(addressOffset1);
                    addressOffset += 2;
                    writer.Write(CheckCharacter);
                    addressOffset += 2;
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Points the header's group placeholder at this section's start. Then, for each group,
        /// writes the id bytes, a placeholder for the group's data block, a placeholder for the
        /// group's first function-code index entry, and a check character. The first placeholder is
        /// keyed by the raw group id, the second by the "groupId\codeId" + "Index" key.
        /// </summary>
        private void SerializeFunctionCodeGroupIndex(
            BinaryWriter writer, 
            IList<FunctionCodeGroup> functionCodeGroupCollection, 
            ref int startAddress)
        {
            if (null == functionCodeGroupCollection)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_FunctionCodeGroupIndex, startAddress + addressOffset);
            foreach (var item in functionCodeGroupCollection)
            {
                if (null != item)
                {
                    string id = item.Id;
                    // The id is shortened by Helper.SubRightString(id, 2) before ASCII conversion.
                    // An entry's size follows the resulting buffer's length, so entries need not
                    // all be the same size.
                    byte[] idBuffer = Helper.ConvertAsciiStringToByteArray(Helper.SubRightString(id, 2), -1);
                    if (null != idBuffer)
                    {
                        writer.Write(idBuffer, 0, idBuffer.Length);
                        addressOffset += idBuffer.Length;
                    }
                    var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                    var listAddress = new List<RelatedAddress> { relatedAddress };
                    // The full group id is the key, which SerializeFunctionCodeGroupData resolves.
                    // Two groups with the same id leave the earlier placeholder at zero.
                    _mapRelatedAddressCollection[item.Id] = listAddress;
                    writer.Write(0);//该功能码组的相对地址
                    addressOffset += 4;
                    //设置该功能码String的相对地址。
                    if (item.FunctionCodeCollection != null && item.FunctionCodeCollection.Count > 0)
                    {
                        // The second key is registered only when the group has a non-null first
                        // code. Otherwise its 4 bytes are still written and stay zero.
                        var functionCode = item.FunctionCodeCollection[0];
                        if (null != functionCode)
                        {
                            string key = item.Id + @"\" + functionCode.Id + "Index";
                            relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                            listAddress = new List<RelatedAddress> { relatedAddress };
                            _mapRelatedAddressCollection[key] = listAddress;
                        }
                    }
                    writer.Write(0); //先设置功能码StringCollection为0 稍后重置。
                    addressOffset += 4;
                }
                // Written even for a null group, so a null element still takes 2 bytes in the
                // section.
                writer.Write(CheckCharacter);
                addressOffset += 2;
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// One section for all groups: for each group, one entry per function code, ending in two
        /// check characters. Before a group's entries, the group's "Index" key is pointed at its
        /// first entry, which links each group-index entry to where that group's codes begin. Each
        /// entry is the id bytes, a placeholder for the code's data block, and a check character.
        /// </summary>
        private void SerializeFunctionCodeIndex(
            BinaryWriter writer,
            IList<FunctionCodeGroup> functionCodeGroupCollection,
            ref int startAddress)
        {
            if (null == functionCodeGroupCollection)
            {
                return;
            }
            int addressOffset = 0;


            foreach (var item in functionCodeGroupCollection)
            {
                if(null != item && null!=item.FunctionCodeCollection)
                {
                    if (item.FunctionCodeCollection.Count > 0)
                    {
                        var functionCode = item.FunctionCodeCollection[0];
                        if(null != functionCode)
                        {
                            string key = item.Id + @"\" + functionCode.Id + "Index";
                            // The target is taken before any of this group's bytes are written, so
                            // it is the first byte of its first entry.
                            RestRelatedAddress(key, startAddress + addressOffset);
                        }

                    }

                    foreach (var functionCode in item.FunctionCodeCollection)
                    {
                        if (null != functionCode)
                        {
                            string id = functionCode.Id;
                            // Written bytes come from the id shortened to five by SubRightString.
                            byte[] idBuffer = Helper.ConvertAsciiStringToByteArray(Helper.SubRightString(id, 5), -1);
                            if (null != idBuffer)
                            {
                                writer.Write(idBuffer, 0, idBuffer.Length);
                                addressOffset += idBuffer.Length;
                            }
                            var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                            var listAddress = new List<RelatedAddress> { relatedAddress };
                            // The key uses the full ids even though only the shortened one is
                            // written. SerializeFunctionCodeData forms the same key from the full
                            // ids.
                            string key = item.Id + @"\" + id;
                            _mapRelatedAddressCollection[key] = listAddress;
                            writer.Write(0);
                            addressOffset += 4;
                        }
                        // Written even for a null code, so null entries still occupy 2 bytes.
                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }

                    
                }
                
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// A null or empty collection writes nothing, so the header's FaultInfo placeholder keeps
        /// zero.
        /// </summary>
        private void SerializeFirstFaultInfoIndex(			
            BinaryWriter writer,
            FaultInfoCollection faultInfoCollection,
            ref int startAddress)
        {
            if (null == faultInfoCollection)
            {
                return;
            }
            if (faultInfoCollection.Count <= 0)
            {
                return;
            }
            FaultInfo faultInfo = faultInfoCollection.GetItem(0);
            SerializeFaultInfoIndex(writer, faultInfo, true, ref startAddress);
        }

        /// <summary>
        /// Writes one index block for a FaultInfo: a length field, the address as a 4-byte int, and
        /// a check character. Then, for each FaultItem, its error id, a placeholder for its data
        /// block, and a check character. In first mode the block is reached from the header
        /// constant and items are keyed "FaultCode_{ErrorId}". Otherwise it is reached from
        /// "FaultInfo_{Address}" and item keys include the address, so equal error ids in different
        /// blocks do not collide.
        /// </summary>
        private void SerializeFaultInfoIndex(			
            BinaryWriter writer,
            FaultInfo faultInfo,
            bool first,
            ref int startAddress)
        {
            if (null == faultInfo)
            {
                return;
            }
            int addressOffset = 0;
            
            string offsetSection = null;
            if (first)
            {
                offsetSection = OffsetSection_FaultInfoIndex;
            }
            else
            {
                offsetSection = string.Format("FaultInfo_{0}", faultInfo.Address);
            }
            // Points whichever placeholder leads here at this block's first byte.
            RestRelatedAddress(offsetSection, startAddress + addressOffset);

            writer.Write((short)0x0080); //Length=128
            addressOffset += 2;

            // Address text is parsed as hex and stored as a 4-byte int, wider than the 2-byte
            // addresses in data blocks.
            var address = (int)Helper.ConvertHexStringToDecimalValue(faultInfo.Address);
            writer.Write(address);
            addressOffset += 4;
            writer.Write(CheckCharacter);
            addressOffset += 2;
            // A null Collection still yields a complete block with no item entries.
            if (null != faultInfo.Collection)
            {
                foreach (var item in faultInfo.Collection)
                {
                    FaultItem faultItem = item as FaultItem;
                    if (null != faultItem)
                    {
                        short errorId = 0;
                        // Ids that Helper.IsHexString accepts are read as hex. Anything else is
                        // parsed as a decimal short, and a failed parse writes 0 because TryParse
                        // sets its output to 0.
                        if (Helper.IsHexString(faultItem.ErrorId))
                        {
                            errorId = (short)Helper.ConvertHexStringToDecimalValue(faultItem.ErrorId);
                        }
                        else
                        {
                            short.TryParse(faultItem.ErrorId, out errorId);
                        }
                        writer.Write(errorId);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        // Keys use the ErrorId text, not the parsed number, and must match the
                        // format in SerializeFaultInfoData exactly. Two items with the same text
                        // in one block share a key.
                        string key = null;
                        if (first)
                        {
                            key = string.Format("FaultCode_{0}", faultItem.ErrorId);
                        }
                        else
                        {
                            key = string.Format("FaultCode_{0}_{1}", faultInfo.Address, faultItem.ErrorId);
                        }
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该故障码的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Points the header's collection placeholder at this section's start. Then, for each
        /// FaultInfo, writes its position in the collection, a placeholder for its block, its
        /// Count, and a check character. The placeholder is keyed "FaultInfo_{Address}". Two
        /// FaultInfos with the same address share a key, so only the later placeholder is patched.
        /// </summary>
        private void SerializeFaultInfoCollectionIndex(
            BinaryWriter writer,
            FaultInfoCollection faultInfoCollection,
            ref int startAddress)
        {
            if (null == faultInfoCollection)
            {
                return;
            }
            int addressOffset = 0;

            //遍历整个故障码集合区，设置所有故障码那数据的相对地址
            RestRelatedAddress(OffsetSection_FaultInfoCollectionIndex, startAddress + addressOffset);

            // Counts every element, null ones included, so positions stay tied to the collection:
            // [A, null, B] writes positions 0 and 2.
            short faultCodeId = 0;
            foreach (var item in faultInfoCollection.Collection)
            {
                if (null != item)
                {
                    writer.Write(faultCodeId);
                    addressOffset += 2;
                    var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                    var listAddress = new List<RelatedAddress> { relatedAddress };
                    string key = string.Format("FaultInfo_{0}", item.Address);
                    _mapRelatedAddressCollection[key] = listAddress;
                    writer.Write(0);//该故障码的相对地址
                    addressOffset += 4;
                    // Taken from the FaultInfo's Count. It equals the number of entries in its
                    // block only while every item is a FaultItem.
                    short length = (short)item.Count;
                    writer.Write(length);
                    addressOffset += 2;
                    writer.Write(CheckCharacter);
                    addressOffset += 2;
                }
                faultCodeId++;
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// For each non-null FaultInfo, writes a non-first index block followed by its data block.
        /// The index call resolves "FaultInfo_{Address}" to the block start and registers item
        /// keys, which the data call resolves right away, so the two calls must stay in this order.
        /// The element at position 0 is written here too, even though it already has a block
        /// reached from the header.
        /// </summary>
        private void SerializeFaultInfoCollectionData(
            BinaryWriter writer,
            FaultInfoCollection faultInfoCollection,
            ref int startAddress)
        {
            if (null == faultInfoCollection)
            {
                return;
            }
            // Works on a copy and assigns it back, which has the same net effect as passing
            // startAddress directly.
            var tmp = startAddress;
            foreach (var item in faultInfoCollection.Collection)
            {
                if (null != item)
                {
                    SerializeFaultInfoIndex(writer, item, false, ref tmp);
                    SerializeFaultInfoData(writer, item, false, ref tmp);
                }
            }
            startAddress = tmp;
        }

        /// <summary>
        /// Same shape as a FaultInfo block: a length field, the address as a 4-byte int, and a
        /// check character. Then, for each ControllerItem, its value as a short, a placeholder
        /// keyed "ControllerParameter_{Value}", and a check character, 8 bytes per item. Items with
        /// equal values share a key, so only the later placeholder gets patched.
        /// </summary>
        private void SerializeControllerCommandIndex(
            BinaryWriter writer,
            ControllerCommand controllerCommand,
            ref int startAddress)
        {
            if (null == controllerCommand)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_ControllerCommandIndex, startAddress + addressOffset);

            writer.Write((short)0x0020); //Length=32

            addressOffset += 2;

            var address = (int)Helper.ConvertHexStringToDecimalValue(controllerCommand.Address);
            writer.Write(address);
            addressOffset += 4;
            writer.Write(CheckCharacter);
            addressOffset += 2; 

            if (null != controllerCommand.Collection)
            {
                foreach (var item in controllerCommand.Collection)
                {
                    var parameter = item as ControllerItem;
                    if (null != parameter)
                    {
                        // The short cast affects only the written value. The key below formats the
                        // uncast Value, as SerializeControllerCommandData does.
                        var value = (short)parameter.Value;

                        writer.Write(value);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        string key = string.Format("ControllerParameter_{0}", parameter.Value);
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该控制参数的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Mirrors the controller index with StateItem entries and "StateParameter_{Value}" keys;
        /// only the length field's value differs.
        /// </summary>
        private void SerializeStateInfoIndex(
            BinaryWriter writer,
            StateInfo stateInfo,
            ref int startAddress)
        {
            if (null == stateInfo)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_StateInfoIndex, startAddress + addressOffset);

            writer.Write((short)0x0030); //Length=48

            addressOffset += 2;

            var address = (int)Helper.ConvertHexStringToDecimalValue(stateInfo.Address);
            writer.Write(address);
            addressOffset += 4;
            writer.Write(CheckCharacter);
            addressOffset += 2;

            if (null != stateInfo.Collection)
            {
                foreach (var item in stateInfo.Collection)
                {
                    var parameter = item as StateItem;
                    if (null != parameter)
                    {
                        var value = (short)parameter.Value;

                        writer.Write(value);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        string key = string.Format("StateParameter_{0}", parameter.Value);
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该运行状态的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Unlike the controller and state indexes, this section has no length, address or
        /// check-character prefix, so entries begin at the section start. Each entry is an id, a
        /// placeholder keyed "ShortCutCommand_{Id}", and a check character, 8 bytes each.
        /// </summary>
        private void SerializeShortCutMenuIndex(
            BinaryWriter writer,
            ShortCutMenu shortCutMenu,
            ref int startAddress)
        {
            if (null == shortCutMenu)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_ShortCutMenuIndex, startAddress + addressOffset);

            if (null != shortCutMenu.Collection)
            {
                foreach (var item in shortCutMenu.Collection)
                {
                    var command = item as ShortCutCommand;
                    if (null != command)
                    {
                        var id = (short)command.Id;

                        writer.Write(id);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        string key = string.Format("ShortCutCommand_{0}", command.Id);
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该命令数据的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Same layout as the shortcut index, keyed "DebuggerAssistantItem_{Id}".
        /// </summary>
        private void SerializeDebuggerAssistantIndex(
            BinaryWriter writer,
            DebuggerAssistant debuggerAssistant,
            ref int startAddress)
        {
            if (null == debuggerAssistant)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_DebuggerAssistantIndex, startAddress + addressOffset);

            if (null != debuggerAssistant.Collection)
            {
                foreach (var item in debuggerAssistant.Collection)
                {
                    var command = item as DebuggerAssistantItem;
                    if (null != command)
                    {
                        var id = (short)command.Id;

                        writer.Write(id);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        string key = string.Format("DebuggerAssistantItem_{0}", command.Id);
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该命令数据的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Same layout as the shortcut index, keyed "SpecialFunctionalityItem_{Id}".
        /// </summary>
        private void SerializeSpecialFunctionalityIndex(
            BinaryWriter writer,
            SpecialFunctionality specialFunctionality,
            ref int startAddress)
        {
            if (null == specialFunctionality)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_SpecialFunctionalityIndex, startAddress + addressOffset);

            if (null != specialFunctionality.Collection)
            {
                foreach (var item in specialFunctionality.Collection)
                {
                    var command = item as SpecialFunctionalityItem;
                    if (null != command)
                    {
                        var id = (short)command.Id;

                        writer.Write(id);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        string key = string.Format("SpecialFunctionalityItem_{0}", command.Id);
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该命令数据的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }
        /// <summary>
        /// Entries here are complete in themselves: the group id as ASCII, the mapped address as a
        /// 2-byte value, and a check character. No placeholders are registered, so there is no
        /// matching data section; only the header placeholder points here.
        /// </summary>
        private void SerializeAddressMappingIndex(
            BinaryWriter writer,
            AddressMapping addressMapping,
            ref int startAddress)
        {
            if (null == addressMapping)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_AddressMappingIndex, startAddress + addressOffset);

            if (null != addressMapping.Collection)
            {
                foreach (var item in addressMapping.Collection)
                {
                    var mapping = item as AddressMappingItem;
                    if (null != mapping)
                    {
                        var functionCodeGroupId = mapping.FunctionCodeGroupId;
                        // The group id is written whole, not shortened as in the group index, so
                        // each entry's size follows its id's length.
                        var functionCodeGroupIdBuffer = Helper.ConvertAsciiStringToByteArray(functionCodeGroupId, -1);
                        if (null != functionCodeGroupIdBuffer)
                        {
                            writer.Write(functionCodeGroupIdBuffer, 0, functionCodeGroupIdBuffer.Length);
                            addressOffset += functionCodeGroupIdBuffer.Length;
                        }

                        var startAddress1 = (ushort)Helper.ConvertHexStringToDecimalValue(mapping.Address);

                        writer.Write(startAddress1);
                        addressOffset += 2;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Same layout as the shortcut index. Keys format the id after the short cast,
        /// "OscChannelItem_{id}", matching SerializeOscChannelData.
        /// </summary>
        private void SerializeOscChannelIndex(
            BinaryWriter writer,
            OscChannel oscChannel,
            ref int startAddress)
        {
            if (null == oscChannel)
            {
                return;
            }
            int addressOffset = 0;
            RestRelatedAddress(OffsetSection_OscChannelIndex, startAddress + addressOffset);

            if (null != oscChannel.Collection)
            {
                foreach (var item in oscChannel.Collection)
                {
                    var command = item as OscChannelData;
                    if (null != command)
                    {
                        var id = (short)command.Id;

                        writer.Write(id);
                        addressOffset += 2;

                        var relatedAddress = new RelatedAddress(startAddress + addressOffset, 0);
                        var listAddress = new List<RelatedAddress> { relatedAddress };
                        string key = string.Format("OscChannelItem_{0}", id);
                        _mapRelatedAddressCollection[key] = listAddress;
                        writer.Write(0); //该命令数据的相对地址
                        addressOffset += 4;

                        writer.Write(CheckCharacter);
                        addressOffset += 2;
                    }
                }
            }

            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }
        #endregion

        #region SerializeData

        /// <summary>
        /// For each ShaftItem, points its "ShaftData_{id}" placeholder at the current position and
        /// appends its block through the overload below. Elements that are not ShaftItem are
        /// skipped. The section ends with two check characters.
        /// </summary>
        private void SerializeShaftData(BinaryWriter writer, DeviceModel deviceModel, ref int startAddress)
        {
            if (null == deviceModel)
            {
                return;
            }
            var shaft = deviceModel.Shaft;
            if (null == shaft)
            {
                return;
            }
            int addressOffset = 0;
            foreach (var item in shaft.Collection)
            {
                var shaftItem = item as ShaftItem;
                if (null != shaftItem)
                {
                    var id = (short)shaftItem.Id;
                    var key = string.Format("ShaftData_{0}", id);
                    // The target is set before writing, so it is the block's first byte, which
                    // holds the id.
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeShaftData(writer, shaftItem, deviceModel, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the id, then name and comment as strings with 2-byte length prefixes, then
        /// a check character. With a null or empty name and comment the block is 2 + 2 + 2 + 2 = 8
        /// bytes.
        /// </summary>
        private void SerializeShaftData(
            BinaryWriter writer, 
            ShaftItem shaftItem, 
            DeviceModel deviceModel, 
            ref int startAddress)
        {
            if (null == shaftItem || null == deviceModel)
            {
                return;
            }
            int addressOffset = 0;

            var id = (short)shaftItem.Id;
            writer.Write(id);
            addressOffset += 2;

            //轴名称大小
            SerializeGbkString(writer, shaftItem.Name, ValueType1.ShortType, ref addressOffset);
            //轴注释大小
            SerializeGbkString(writer, shaftItem.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;

            startAddress += addressOffset;
        }

        /// <summary>
        /// For each group, points its id key at the current position and appends the group block.
        /// All groups share one section ending in two check characters.
        /// </summary>
        private void SerializeFunctionCodeGroupData(
            BinaryWriter writer, 
            IList<FunctionCodeGroup> functionCodeGroupCollection, 
            ref int startAddress)
        {
            if (null == functionCodeGroupCollection)
            {
                return;
            }

            int addressOffset = 0;
            foreach (var item in functionCodeGroupCollection)
            {
                if (null != item)
                {
                    // The key is the full group id, as registered by
                    // SerializeFunctionCodeGroupIndex.
                    RestRelatedAddress(item.Id, startAddress + addressOffset);
                    SerializeFunctionCodeGroupData(writer, item, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the shortened group id as ASCII, the name, a 2-byte count of function
        /// codes, the comment, and a check character.
        /// </summary>
        private void SerializeFunctionCodeGroupData(
            BinaryWriter writer, 
            FunctionCodeGroup functionCodeGroup, 
            ref int startAddress)
        {
            if (null == functionCodeGroup)
            {
                return;
            }

            int addressOffset = 0;
            //功能码组系统功能码序
            var groupIdBuffer = Helper.ConvertAsciiStringToByteArray(Helper.SubRightString(functionCodeGroup.Id,2), -1);
            if (null != groupIdBuffer)
            {
                writer.Write(groupIdBuffer, 0, groupIdBuffer.Length);
                addressOffset += groupIdBuffer.Length;
            }
            //功能码组名称大小
            SerializeGbkString(writer, functionCodeGroup.Name, ValueType1.ShortType, ref addressOffset);
            //功能码组中的功能码个数
            var functionCodeMaximumNumber = (ushort)functionCodeGroup.FunctionCodeCollection.Count;
            writer.Write(functionCodeMaximumNumber);
            addressOffset += 2;
            //功能码组注释
            SerializeGbkString(writer, functionCodeGroup.Comment, ValueType1.ShortType, ref addressOffset);
            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Returns the largest number after the dash in ids of the form "text-number": ids "A-3"
        /// and "A-12" give 12. Null entries, ids without a dash and ids with more than one dash are
        /// skipped, and a null list returns 0. A non-numeric part after the dash makes
        /// Convert.ToUInt16 throw FormatException.
        /// </summary>
        private ushort GetFunctionCodeMaximumNumber(IList<FunctionCode> functionCodeCollection)
        {
            if (null == functionCodeCollection)
            {
                return 0;
            }
            ushort maximumNumber = 0;
            foreach (var item in functionCodeCollection)
            {
                if (null != item)
                {
                    string idString = item.Id;
                    if (idString.Contains("-"))
                    {
                        char[] separator = { '-' };
                        string[] idStrings = idString.Split(separator);
                        if (idStrings.Length == 2)
                        {
                            var number = Convert.ToUInt16(idStrings[1]);
                            if (number > maximumNumber)
                            {
                                maximumNumber = number;
                            }
                        }
                    }
                }

            }
            return maximumNumber;
        }

        /// <summary>
        /// Walks groups and codes in the same order as SerializeFunctionCodeIndex. Before writing
        /// each code's block, it points the "groupId\codeId" key at that block. All codes of all
        /// groups form one section ending in two check characters.
        /// </summary>
        private void SerializeFunctionCodeData(
            BinaryWriter writer, 
            DeviceModel deviceModel, 
            ref int startAddress)
        {
            if (null == deviceModel)
            {
                return;
            }

            int addressOffset = 0;
            if (null != deviceModel.FunctionCodeGroupCollection)
            {
                foreach (var item in deviceModel.FunctionCodeGroupCollection)
                {
                    if (null != item)
                    {
                        if (null != item.FunctionCodeCollection)
                        {
                            foreach (var functionCode in item.FunctionCodeCollection)
                            {
                                if (null != functionCode)
                                {
                                    string key = item.Id + @"\" + functionCode.Id;
                                    // Same key format as the index writer: full group id, a
                                    // backslash, full code id.
                                    RestRelatedAddress(key, startAddress + addressOffset);
                                    SerializeFunctionCodeData(writer, functionCode, deviceModel.AddressMapping, ref addressOffset);
                                }
                            }
                        }
                    }
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the shortened id as ASCII, a 2-byte address, name, unit, one editor-type
        /// byte, the option count followed by each option string, the comment, and a check
        /// character. The block's size varies with every string in it.
        /// </summary>
        private void SerializeFunctionCodeData(
            BinaryWriter writer, 
            FunctionCode functionCode,
            AddressMapping addressMapping,  
            ref int startAddress)
        {
            if (null == functionCode)
            {
                return;
            }

            int addressOffset = 0;
            //功能码ID
            var idBuffer = Helper.ConvertAsciiStringToByteArray(Helper.SubRightString(functionCode.Id, 5), -1);
            if (null != idBuffer)
            {
                writer.Write(idBuffer, 0, idBuffer.Length);
                addressOffset += idBuffer.Length;
            }

            //功能码地址
            string functionCodeId = functionCode.Id;
            // The address is looked up from the shortened id and the mapping table by
            // Helper.GetFunctionCodeAddress, then written as 2 bytes.
            var address = (ushort)Helper.GetFunctionCodeAddress(Helper.SubRightString(functionCodeId,5), addressMapping);
            writer.Write(address);
            addressOffset += 2;

            //功能码名称大小
            SerializeGbkString(writer, functionCode.Name, ValueType1.ShortType, ref addressOffset);
            //功能码单位大小
            SerializeGbkString(writer, functionCode.Unit, ValueType1.ShortType, ref addressOffset);

            //功能码编辑类型
            byte editorType = (byte)functionCode.EditorType;
            // The editor type is narrowed to one byte.
            writer.Write(editorType);
            addressOffset += 1;

            //功能码枚举值个数
            string optionString = functionCode.Option;
            ushort optionNumber = 0;
            IList<string> optionCollection = new List<string>();
            if (!string.IsNullOrEmpty(optionString))
            {
                char[] separator = { '\n' };
                // Full-width colons become ASCII colons, then the text is split on line feeds:
                // "0：Off\n1：On" gives two options, "0:Off" and "1:On". A trailing line feed adds
                // an empty last option, written as a bare zero prefix. CRLF text keeps a "\r" at
                // the end of every option except the last.
                optionCollection = optionString.Replace("：", ":").Split(separator).ToList();
                optionNumber = (ushort)optionCollection.Count;
            }
            writer.Write(optionNumber);
            addressOffset += 2;
            if (optionNumber > 0)
            {
                foreach (var option in optionCollection)
                {
                    SerializeGbkString(writer, option, ValueType1.ShortType, ref addressOffset);
                }
            }



            //功能码注释
            SerializeGbkString(writer, functionCode.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Writes data blocks for the first FaultInfo's items, resolving the "FaultCode_{ErrorId}"
        /// keys that SerializeFirstFaultInfoIndex registered. A null or empty collection writes
        /// nothing.
        /// </summary>
        private void SerializeFirstFaultInfoData(
            BinaryWriter writer,
            FaultInfoCollection faultInfoCollection,
            ref int startAddress)
        {
            if (null == faultInfoCollection)
            {
                return;
            }
            if (faultInfoCollection.Count <= 0)
            {
                return;
            }
            FaultInfo faultInfo = faultInfoCollection.GetItem(0);
            SerializeFaultInfoData(writer, faultInfo, true, ref startAddress);
        }

        /// <summary>
        /// For each FaultItem, points its key at the current position and appends its block. The
        /// key format must match SerializeFaultInfoIndex for the same first flag.
        /// faultInfo.Collection must be non-null here. The section ends with two check characters.
        /// </summary>
        private void SerializeFaultInfoData(
            BinaryWriter writer,
            FaultInfo faultInfo,
            bool first,
            ref int startAddress)
        {
            if (null == faultInfo)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in faultInfo.Collection)
            {
                FaultItem faultItem = item as FaultItem;
                if (null != faultItem)
                {

                    string key = null;
                    if (first)
                    {
                        key = string.Format("FaultCode_{0}", faultItem.ErrorId);
                    }
                    else
                    {
                        key = string.Format("FaultCode_{0}_{1}", faultInfo.Address, faultItem.ErrorId);
                    }
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeFaultItemData(writer, faultItem, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the error id (parsed the same way as in the index), the name, the combined
        /// reason and solution text, and a check character.
        /// </summary>
        private void SerializeFaultItemData(
            BinaryWriter writer,
            FaultItem faultItem,
            ref int startAddress)
        {
            if (null == faultItem)
            {
                return;
            }
            int addressOffset = 0;

            short errorId = 0;
            if (Helper.IsHexString(faultItem.ErrorId))
            {
                errorId = (short)Helper.ConvertHexStringToDecimalValue(faultItem.ErrorId);
            }
            else
            {
                short.TryParse(faultItem.ErrorId, out errorId);
            }
            writer.Write(errorId);
            addressOffset += 2;

            //故障码名称
            SerializeGbkString(writer, faultItem.ErrorName, ValueType1.ShortType, ref addressOffset);

            // If the reason is empty, the solution is used alone, and an empty solution then
            // writes a bare zero prefix. If both are present, the text is "reason\nsolution". If
            // only the reason is present, it is used alone.
            string errorMessage = faultItem.ErrorReason;
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = faultItem.ErrorSolution;
            }
            else if (!string.IsNullOrEmpty(faultItem.ErrorSolution))
            {
                errorMessage = faultItem.ErrorReason + "\n" + faultItem.ErrorSolution;
            }
            //故障原因和故障排除之间使用一个换行符分隔
            SerializeGbkString(writer, errorMessage, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// For each ControllerItem, points "ControllerParameter_{Value}" at the current position
        /// and appends its block. Collection must be non-null here.
        /// </summary>
        private void SerializeControllerCommandData(
            BinaryWriter writer,
            ControllerCommand controllerCommand,
            ref int startAddress)
        {
            if (null == controllerCommand)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in controllerCommand.Collection)
            {
                var parameter = item as ControllerItem;
                if (null != parameter)
                {
                    string key = string.Format("ControllerParameter_{0}", parameter.Value);
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeControllerItemData(writer, parameter, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the value as a short, name and comment with 2-byte prefixes, and a check
        /// character.
        /// </summary>
        private void SerializeControllerItemData(
          BinaryWriter writer,
          ControllerItem controllerItem,
          ref int startAddress)
        {
            if (null == controllerItem)
            {
                return;
            }
            int addressOffset = 0;

            var value = (short)controllerItem.Value;
            writer.Write(value);
            addressOffset += 2;

            SerializeGbkString(writer, controllerItem.Name, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, controllerItem.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// For each StateItem, points "StateParameter_{Value}" at the current position and appends
        /// its block. Collection must be non-null here.
        /// </summary>
        private void SerializeStateInfoData(
            BinaryWriter writer,
            StateInfo stateInfo,
            ref int startAddress)
        {
            if (null == stateInfo)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in stateInfo.Collection)
            {
                var parameter = item as StateItem;
                if (null != parameter)
                {
                    string key = string.Format("StateParameter_{0}", parameter.Value);
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeStateItemData(writer, parameter, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the value as a short, name and comment with 2-byte prefixes, and a check
        /// character.
        /// </summary>
        private void SerializeStateItemData(
            BinaryWriter writer,
            StateItem stateItem,
            ref int startAddress)
        {
            if (null == stateItem)
            {
                return;
            }
            int addressOffset = 0;

            var value = (short)stateItem.Value;
            writer.Write(value);
            addressOffset += 2;

            SerializeGbkString(writer, stateItem.Name, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, stateItem.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// For each ShortCutCommand, points "ShortCutCommand_{Id}" at the current position and
        /// appends its block. Collection must be non-null here.
        /// </summary>
        private void SerializeShortCutMenuData(
            BinaryWriter writer,
            ShortCutMenu shortCutMenu,
            ref int startAddress)
        {
            if (null == shortCutMenu)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in shortCutMenu.Collection)
            {
                var command = item as ShortCutCommand;
                if (null != command)
                {
                    string key = string.Format("ShortCutCommand_{0}", command.Id);
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeShortCutCommandData(writer, command, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the id, the address as 2 bytes, then name, unit and comment with 2-byte
        /// prefixes, and a check character.
        /// </summary>
        private void SerializeShortCutCommandData(
            BinaryWriter writer,
            ShortCutCommand command,
            ref int startAddress)
        {
            if (null == command)
            {
                return;
            }
            int addressOffset = 0;

            var id = (short)command.Id;
            writer.Write(id);
            addressOffset += 2;

            // Address text is parsed as hex and written as 2 bytes. The debugger-assistant and
            // special-function blocks below do the same.
            var address = (ushort)Helper.ConvertHexStringToDecimalValue(command.Address);
            writer.Write(address);
            addressOffset += 2;

            SerializeGbkString(writer, command.Name, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, command.Unit, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, command.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// For each DebuggerAssistantItem, points its key at the current position and appends a
        /// block laid out like the shortcut block.
        /// </summary>
        private void SerializeDebuggerAssistantData(
            BinaryWriter writer,
            DebuggerAssistant debuggerAssistant,
            ref int startAddress)
        {
            if (null == debuggerAssistant)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in debuggerAssistant.Collection)
            {
                var command = item as DebuggerAssistantItem;
                if (null != command)
                {
                    string key = string.Format("DebuggerAssistantItem_{0}", command.Id);
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeDebuggerAssistantItemData(writer, command, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the id, the address, name, unit, comment, and a check character, the same
        /// as a shortcut command block.
        /// </summary>
        private void SerializeDebuggerAssistantItemData(
            BinaryWriter writer,
            DebuggerAssistantItem debuggerAssistantItem,
            ref int startAddress)
        {
            if (null == debuggerAssistantItem)
            {
                return;
            }
            int addressOffset = 0;

            var id = (short)debuggerAssistantItem.Id;
            writer.Write(id);
            addressOffset += 2;

            var address = (ushort)Helper.ConvertHexStringToDecimalValue(debuggerAssistantItem.Address);
            writer.Write(address);
            addressOffset += 2;

            SerializeGbkString(writer, debuggerAssistantItem.Name, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, debuggerAssistantItem.Unit, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, debuggerAssistantItem.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// For each SpecialFunctionalityItem, points its key at the current position and appends a
        /// block laid out like the shortcut block.
        /// </summary>
        private void SerializeSpecialFunctionalityData(
            BinaryWriter writer,
            SpecialFunctionality specialFunctionality,
            ref int startAddress)
        {
            if (null == specialFunctionality)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in specialFunctionality.Collection)
            {
                var command = item as SpecialFunctionalityItem;
                if (null != command)
                {
                    string key = string.Format("SpecialFunctionalityItem_{0}", command.Id);
                    RestRelatedAddress(key, startAddress + addressOffset);

                    SerializeSpecialFunctionalityItemData(writer, command, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Block layout: the id, the address, name, unit, comment, and a check character, the same
        /// as a shortcut command block.
        /// </summary>
        private void SerializeSpecialFunctionalityItemData(
            BinaryWriter writer,
            SpecialFunctionalityItem specialFunctionalityItem,
            ref int startAddress)
        {
            if (null == specialFunctionalityItem)
            {
                return;
            }
            int addressOffset = 0;

            var id = (short)specialFunctionalityItem.Id;
            writer.Write(id);
            addressOffset += 2;

            var address = (ushort)Helper.ConvertHexStringToDecimalValue(specialFunctionalityItem.Address);
            writer.Write(address);
            addressOffset += 2;

            SerializeGbkString(writer, specialFunctionalityItem.Name, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, specialFunctionalityItem.Unit, ValueType1.ShortType, ref addressOffset);

            SerializeGbkString(writer, specialFunctionalityItem.Comment, ValueType1.ShortType, ref addressOffset);

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Unlike the other data writers, this one writes the item's id itself after setting the
        /// target, and the item writer starts with the name. The target therefore still points at
        /// the id.
        /// </summary>
        private void SerializeOscChannelData(
            BinaryWriter writer,
            OscChannel oscChannel,
            ref int startAddress)
        {
            if (null == oscChannel)
            {
                return;
            }
            int addressOffset = 0;

            foreach (var item in oscChannel.Collection)
            {
                var command = item as OscChannelData;
                if (null != command)
                {
                    var id = (short)command.Id;
                    string key = string.Format("OscChannelItem_{0}", id);
                    RestRelatedAddress(key, startAddress + addressOffset);

                    writer.Write(id);
                    addressOffset += 2;

                    SerializeOscChannelItemData(writer, command, ref addressOffset);
                }
            }
            writer.Write(CheckCharacter);
            writer.Write(CheckCharacter);
            addressOffset += 4;
            startAddress += addressOffset;
        }

        /// <summary>
        /// Continues a block whose id the caller has already written: the name, minimum and maximum
        /// as 2 bytes each, five single bytes, and a check character.
        /// </summary>
        private void SerializeOscChannelItemData(
            BinaryWriter writer,
            OscChannelData oscChannelData,
            ref int startAddress)
        {
            if (null == oscChannelData)
            {
                return;
            }
            int addressOffset = 0;

            SerializeGbkString(writer, oscChannelData.Name, ValueType1.ShortType, ref addressOffset);

            ushort minimum;
            // Text that is not an unsigned 16-bit number, such as "-5" or "70000", is written as
            // 0, because TryParse sets its output to 0 on failure. The maximum below is handled
            // the same way.
            ushort.TryParse(oscChannelData.Minimum, out minimum);
            writer.Write(minimum);
            addressOffset += 2;

            ushort maximum;
            ushort.TryParse(oscChannelData.Maximum, out maximum);
            writer.Write(maximum);
            addressOffset += 2;

            // Precision and signed type are narrowed to one byte each.
            byte precision = (byte)oscChannelData.Precision;
            writer.Write(precision);
            addressOffset += 1;

            byte signedType = (byte)oscChannelData.SignedType;
            writer.Write(signedType);
            addressOffset += 1;

            // The three display flags are written as single bytes, 1 for true and 0 for false.
            byte showInRealTimeOsc = (byte)(oscChannelData.ShowInRealTimeOsc ? 1 : 0);
            writer.Write(showInRealTimeOsc);
            addressOffset += 1;

            byte showInTriggerOsc = (byte)(oscChannelData.ShowInTriggerOsc ? 1 : 0);
            writer.Write(showInTriggerOsc);
            addressOffset += 1;

            byte showInTriggerCondition = (byte)(oscChannelData.ShowInTriggerCondition ? 1 : 0);
            writer.Write(showInTriggerCondition);
            addressOffset += 1;

            writer.Write(CheckCharacter);
            addressOffset += 2;
            startAddress += addressOffset;
        }
        #endregion

        #region SerializeGbkString
        /// <summary>
        /// Writes a length prefix (1 byte for ByteType, 2 otherwise), then the GBK bytes. Null or
        /// empty writes only a zero prefix. The prefix counts bytes, not characters: "AB" becomes
        /// 04 00 00 41 00 42 (one-byte characters are widened to 00 xx), and two Chinese
        /// characters give a prefix of 4. With ByteType, a count over
        /// 255 is cut to its low byte while every byte is still written.
        /// </summary>
        private void SerializeGbkString(BinaryWriter writer, string gbkString, ValueType1 valueType, ref int offset)
        {
            ushort stringSize = 0;
            // Null and empty strings both produce only a zero prefix, so a reader cannot tell them
            // apart.
            if (string.IsNullOrEmpty(gbkString))
            {
                if (valueType == ValueType1.ByteType)
                {
                    byte iSize = (byte)stringSize;
                    writer.Write(iSize);
                    offset += 1;
                }
                else
                {
                    writer.Write(stringSize);
                    offset += 2;
                }
                return;
            }
            byte[] gbkStringBuffer = Helper.ConvertGbkStringToByteArray(gbkString, -1);
            // The ushort cast means a buffer over 65535 bytes gets a wrapped prefix, while all of
            // its bytes are still written.
            stringSize = (ushort)gbkStringBuffer.Length;
            if (valueType == ValueType1.ByteType)
            {
                byte iSize = (byte)stringSize;
                writer.Write(iSize);
                offset += 1;
            }
            else
            {
                writer.Write(stringSize);
                offset += 2;
            }
            writer.Write(gbkStringBuffer, 0, gbkStringBuffer.Length);
            offset += gbkStringBuffer.Length;
        }
        #endregion

        #region RelatedAddress
        /// <summary>
        /// Sets the target offset of every placeholder stored under the key; setting it twice keeps
        /// the last value. An unknown key is ignored, so a placeholder registered after this call
        /// keeps its target of 0.
        /// </summary>
        private void RestRelatedAddress(string key, int relatedOffsetAddress)
        {
            if (_mapRelatedAddressCollection.ContainsKey(key))
            {
                var addressCollection = _mapRelatedAddressCollection[key];
                foreach (var address in addressCollection)
                {
                    address.RelatedOffsetAddress = relatedOffsetAddress;
                }
            }
        }

        /// <summary>
        /// For each stored placeholder, seeks to its recorded position and writes its target as a
        /// 4-byte int over the zero written earlier. Placeholders never resolved are rewritten with
        /// 0. The stream is left just after the last patched placeholder, not at the end of the
        /// file.
        /// </summary>
        private void ResetRelatedAddress(BinaryWriter writer)
        {
            foreach (var item in _mapRelatedAddressCollection)
            {
                var addressCollection = item.Value;
                foreach (var address in addressCollection)
                {
                    writer.BaseStream.Seek(address.Address, SeekOrigin.Begin);
                    int relatedOffsetAddress = address.RelatedOffsetAddress;
                    writer.Write(relatedOffsetAddress);
                }
            }
        }
        #endregion

        /// <summary>
        /// Calls the empty Dispose(bool) and suppresses the finalizer. Save calls this on every
        /// path through its try, so after the first Save the instance's finalizer never runs,
        /// though the instance can still save again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 必须，以备程序员忘记了显式调用Dispose方法
        /// </summary>
        protected void Dispose(bool disposing)
        {

        }
    }
}
