/*
 * Static conversion routines for the persister. Enum values become display text and back through
 * the ordered string lists in StaticData. Numbers move between decimal, hex text and ushort
 * arrays. Node names and function-code addresses are built from short text keys. The class holds
 * no fields of its own. In each paired converter, the to-text direction picks a list entry by
 * fixed position and the parser compares against that same position, so reordering a StaticData
 * list changes both directions. The enum parsers fall back to a default value on unknown or null
 * text instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HexFilePersister.Model;

namespace HexFilePersister.Utility
{
  internal static class Helper
  {
    /// <summary>
    /// Walks the list in order and returns the first entry for which compare(entry, key) is true.
    /// It returns default(T), which is null for reference types, when none match or the list is
    /// empty. The delegate alone decides what matching a key means.
    /// </summary>
    public static T Find<T>(IList<T> collection, string key, Compare<T> compare)
    {
      return collection.FirstOrDefault(entry => compare(entry, key));
    }

    /// <summary>
    /// Returns the last length characters, and the default of -1 returns the text unchanged. For
    /// example ("ABCDEF", 2) gives "EF". A length larger than the text, or any negative length
    /// other than -1, makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public static string SubRightString(string text, int length = -1)
    {
      var result = text;
      if (-1 != length)
        result = text.Substring(text.Length - length, length);
      return result;
    }

    /// <summary>
    /// Full-width colons are turned into ':' first so both colon forms split the same way. Only the
    /// part before the first colon is tested. It is a five-segment node when that part contains any
    /// entry of StaticData.FiveSegmentKeyList as a substring.
    /// </summary>
    public static bool IsFiveSegmentNode(string text)
    {
      var itemArray = text.Replace("：", ":").Split(':');
      return 0 < itemArray.Length && StaticData.FiveSegmentKeyList.Any(itemArray[0].Contains);
    }

    /// <summary>
    /// Uses the same prefix split as IsFiveSegmentNode but matches "BIT" case-insensitively. So
    /// "Bit05: run" and "bit5:" are bit nodes, while "5: bit" is not, because the text after the
    /// colon is ignored.
    /// </summary>
    public static bool IsBitNode(string text)
    {
      var itemArray = text.Replace("：", ":").Split(':');
      return 0 < itemArray.Length && itemArray[0].ToUpper().Contains("BIT");
    }

    /// <summary>
    /// Accepts 0-9, a-f and A-F, the same ranges that ConvertHexCharToByte decodes.
    /// </summary>
    public static bool IsHexChar(char hexChar)
    {
      if (hexChar >= '0' && hexChar <= '9' || hexChar >= 'a' && hexChar <= 'f' || hexChar >= 'A' && hexChar <= 'F')
        return true;
      return false;
    }

    /// <summary>
    /// Only checks for a lowercase "0x" prefix followed by at least one character, and the digits
    /// are not validated. So "0xZZ" passes, while "0X1F" and a bare "0x" do not.
    /// </summary>
    public static bool IsHexString(string hexString)
    {
      if (hexString.Length > 2 && "0x" == hexString.Substring(0, 2))
        return true;
      return false;
    }

    /// <summary>
    /// Keys are tested in list order, and the first one found anywhere in the text decides the
    /// letter: key 0 gives "A" through key 4 giving "E". Text containing none of them yields an
    /// empty string.
    /// </summary>
    public static string ConvertFiveSegmentStringToNodeName(string text)
    {
      if (text.Contains(StaticData.FiveSegmentKeyList[0]))
        return "A";
      if (text.Contains(StaticData.FiveSegmentKeyList[1]))
        return "B";
      if (text.Contains(StaticData.FiveSegmentKeyList[2]))
        return "C";
      if (text.Contains(StaticData.FiveSegmentKeyList[3]))
        return "D";
      if (text.Contains(StaticData.FiveSegmentKeyList[4]))
        return "E";
      return string.Empty;
    }

    /// <summary>
    /// Valid indexes are 0 to 99. For example 7 becomes "7:", and anything outside the range
    /// becomes an empty string.
    /// </summary>
    public static string FormatDecimalNodeName(int index)
    {
      if (0 > index || 100 <= index)
        return string.Empty;
      return string.Format("{0}:", index);
    }

    /// <summary>
    /// Valid indexes are 0 to 15, zero-padded to two digits. So 3 becomes "Bit03:", 12 becomes
    /// "Bit12:", and 16 or -1 becomes an empty string.
    /// </summary>
    public static string FormatBitNodeName(int index)
    {
      const int maxValue = 16;
      if (0 > index || maxValue <= index)
        return string.Empty;
      var result = string.Format(10 > index ? "Bit0{0}:" : "Bit{0}:", index);
      return result;
    }

    /// <summary>
    /// Indexes 0 to 4 return the key at that position of StaticData.FiveSegmentKeyList unchanged;
    /// other indexes return an empty string.
    /// </summary>
    public static string FormatFiveSegmentNodeName(int index)
    {
      const int maxValue = 5;
      if (0 > index || maxValue <= index)
        return string.Empty;
      return string.Format("{0}", StaticData.FiveSegmentKeyList[index]);
    }

    /// <summary>
    /// Works as the inverse of ConvertFiveSegmentStringToNodeValue: a value of 10 to the power i
    /// selects key i, so "1000" selects key 3. Because result starts at 0, any other value,
    /// including null, also yields key 0, the same as "1".
    /// </summary>
    public static string ConvertNodeValueToFiveSegmentString(string value)
    {
      var result = 0;
      if ("1" == value)
        result = 0;
      if ("10" == value)
        result = 1;
      if ("100" == value)
        result = 2;
      if ("1000" == value)
        result = 3;
      if ("10000" == value)
        result = 4;

      return FormatFiveSegmentNodeName(result);
    }

    /// <summary>
    /// Maps the first contained key at position i to the decimal text of 10 to the power i, from
    /// "1" up to "10000". Text containing no key yields an empty string.
    /// </summary>
    public static string ConvertFiveSegmentStringToNodeValue(string text)
    {
      if (text.Contains(StaticData.FiveSegmentKeyList[0]))
        return "1";
      if (text.Contains(StaticData.FiveSegmentKeyList[1]))
        return "10";
      if (text.Contains(StaticData.FiveSegmentKeyList[2]))
        return "100";
      if (text.Contains(StaticData.FiveSegmentKeyList[3]))
        return "1000";
      if (text.Contains(StaticData.FiveSegmentKeyList[4]))
        return "10000";
      return string.Empty;
    }

    /// <summary>
    /// A lone "-" means no default and becomes an empty string; every other value, including null,
    /// is returned as is.
    /// </summary>
    public static string FormatDefaultValue(string defaultValue)
    {
      var result = defaultValue;
      if ("-" == defaultValue)
        result = string.Empty;
      return result;
    }

    /// <summary>
    /// Maps false to entry 0 and true to entry 1 of StaticData.MotorParaList.
    /// </summary>
    public static string ConvertMotorParaToString(bool motorPara)
    {
      if (false == motorPara)
        return StaticData.MotorParaList[0];
      return StaticData.MotorParaList[1];
    }

    /// <summary>
    /// Only an exact ordinal match of entry 1 gives true. Any other text, including null or a
    /// difference in case, gives false.
    /// </summary>
    public static bool ConvertStringToMotorPara(string motorParaString)
    {
      return 0 == string.CompareOrdinal(motorParaString, StaticData.MotorParaList[1]);
    }

    /// <summary>
    /// Parses by ordinal comparison against entries 0, 1 and 2 of StaticData.PrivilegeTypeList.
    /// Unmatched or null text falls back to Normal.
    /// </summary>
    public static PrivilegeType ConvertStringToPrivilegeType(string privilegeTypeString)
    {
      var result = PrivilegeType.Normal;

      if (0 == string.CompareOrdinal(privilegeTypeString, StaticData.PrivilegeTypeList[0]))
        result = PrivilegeType.Normal;
      else if (0 == string.CompareOrdinal(privilegeTypeString, StaticData.PrivilegeTypeList[1]))
        result = PrivilegeType.Maintenance;
      else if (0 == string.CompareOrdinal(privilegeTypeString, StaticData.PrivilegeTypeList[2]))
        result = PrivilegeType.Development;

      return result;
    }

    /// <summary>
    /// Predicate used by Find. It is contravariant in T, so a comparer written for a base type can
    /// be passed for a list of a derived type.
    /// </summary>
    public delegate bool Compare<in T>(T entry, string key);

    /// <summary>
    /// Writes with the same positions that ConvertStringToPrivilegeType reads, so a round trip
    /// keeps the value. Enum values outside the three cases give an empty string.
    /// </summary>
    public static string ConvertPrivilegeTypeToString(PrivilegeType privilegeType)
    {
      var result = string.Empty;

      switch (privilegeType)
      {
      case PrivilegeType.Normal:
        result = StaticData.PrivilegeTypeList[0];
        break;
      case PrivilegeType.Maintenance:
        result = StaticData.PrivilegeTypeList[1];
        break;
      case PrivilegeType.Development:
        result = StaticData.PrivilegeTypeList[2];
        break;
      }

      return result;
    }

    /// <summary>
    /// The positions are not in case order here: Unsigned is entry 0, Signed is entry 1 and Float
    /// is entry 2, matching ConvertStringToSignedType. Other values give an empty string.
    /// </summary>
    public static string ConvertSignedTypeToString(SignedType signedType)
    {
      var result = string.Empty;

      switch (signedType)
      {
      case SignedType.Signed:
        result = StaticData.SignedTypeList[1];
        break;
      case SignedType.Unsigned:
        result = StaticData.SignedTypeList[0];
        break;
      case SignedType.Float:
        result = StaticData.SignedTypeList[2];
        break;
      }

      return result;
    }

    public static UInt16[] ConvertStringToVersion(string version)
    {
      if (null == version)
        return null;

      var nodelist = version.Split('.');
      if (4 != nodelist.Length)
        return null;

      var list = new UInt16[4];
      for (var i = 0; i < nodelist.Length; ++i)
      {
        list[i] = Convert.ToByte(nodelist[i]);
      }
      return list;
    }

    /// <summary>
    /// Unmatched or null text falls back to Unsigned.
    /// </summary>
    public static SignedType ConvertStringToSignedType(string signedTypeString)
    {
      var result = SignedType.Unsigned;

      if (0 == string.CompareOrdinal(signedTypeString, StaticData.SignedTypeList[0]))
        result = SignedType.Unsigned;
      else if (0 == string.CompareOrdinal(signedTypeString, StaticData.SignedTypeList[1]))
        result = SignedType.Signed;
      else if (0 == string.CompareOrdinal(signedTypeString, StaticData.SignedTypeList[2]))
        result = SignedType.Float;

      return result;
    }

    /// <summary>
    /// Entries 0 to 3 of StaticData.ValidityTypeList follow the order None, Immediately, Power,
    /// Stop, and ConvertStringToValidityType reads them back the same way. Unmatched text parses as
    /// None.
    /// </summary>
    public static string ConvertValidityTypeToString(ValidityType validityType)
    {
      var result = string.Empty;

      switch (validityType)
      {
      case ValidityType.None:
        result = StaticData.ValidityTypeList[0];
        break;
      case ValidityType.Immediately:
        result = StaticData.ValidityTypeList[1];
        break;
      case ValidityType.Power:
        result = StaticData.ValidityTypeList[2];
        break;
      case ValidityType.Stop:
        result = StaticData.ValidityTypeList[3];
        break;
      }

      return result;
    }

    public static ValidityType ConvertStringToValidityType(string validityTypeString)
    {
      var result = ValidityType.None;

      if (0 == string.CompareOrdinal(validityTypeString, StaticData.ValidityTypeList[0]))
        result = ValidityType.None;
      else if (0 == string.CompareOrdinal(validityTypeString, StaticData.ValidityTypeList[1]))
        result = ValidityType.Immediately;
      else if (0 == string.CompareOrdinal(validityTypeString, StaticData.ValidityTypeList[2]))
        result = ValidityType.Power;
      else if (0 == string.CompareOrdinal(validityTypeString, StaticData.ValidityTypeList[3]))
        result = ValidityType.Stop;

      return result;
    }

    /// <summary>
    /// General and InValid both write entry 0, so after a round trip through
    /// ConvertStringToEditorType an InValid editor comes back as General.
    /// </summary>
    public static string ConvertEditorTypeToString(EditorType editorType)
    {
      var result = string.Empty;

      switch (editorType)
      {
      case EditorType.General:
      case EditorType.InValid:
        result = StaticData.EditorTypeList[0];
        break;
      case EditorType.DropList:
        result = StaticData.EditorTypeList[1];
        break;
      case EditorType.Bit:
        result = StaticData.EditorTypeList[2];
        break;
      case EditorType.BitDropList:
        result = StaticData.EditorTypeList[3];
        break;
      case EditorType.FiveSegmentDropList:
        result = StaticData.EditorTypeList[4];
        break;
      case EditorType.FiveSegmentBit:
        result = StaticData.EditorTypeList[5];
        break;
      case EditorType.FiveSegmentBitDropList:
        result = StaticData.EditorTypeList[6];
        break;
      }

      return result;
    }

    /// <summary>
    /// Null and unmatched text both yield General.
    /// </summary>
    public static EditorType ConvertStringToEditorType(string editorTypeString)
    {
      if (null == editorTypeString)
        return EditorType.General;

      var result = EditorType.General;

      if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[0]))
        result = EditorType.General;
      else if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[1]))
        result = EditorType.DropList;
      else if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[2]))
        result = EditorType.Bit;
      else if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[3]))
        result = EditorType.BitDropList;
      else if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[4]))
        result = EditorType.FiveSegmentDropList;
      else if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[5]))
        result = EditorType.FiveSegmentBit;
      else if (0 == string.CompareOrdinal(editorTypeString, StaticData.EditorTypeList[6]))
        result = EditorType.FiveSegmentBitDropList;

      return result;
    }

    /// <summary>
    /// Token entries 0, 1 and 2 stand for Any, StopAllowed and NotAllowed in both directions. An
    /// unknown or null token parses as Any.
    /// </summary>
    public static string ConvertModifiedTypeToToken(ModifiedType modifiedType)
    {
      var result = string.Empty;

      switch (modifiedType)
      {
      case ModifiedType.Any:
        result = StaticData.ModifiedTypeTokenList[0];
        break;
      case ModifiedType.StopAllowed:
        result = StaticData.ModifiedTypeTokenList[1];
        break;
      case ModifiedType.NotAllowed:
        result = StaticData.ModifiedTypeTokenList[2];
        break;
      }

      return result;
    }

    public static ModifiedType ConvertTokenToModifiedType(string modifiedTypeToken)
    {
      var result = ModifiedType.Any;

      if (0 == string.CompareOrdinal(modifiedTypeToken, StaticData.ModifiedTypeTokenList[0]))
        result = ModifiedType.Any;
      else if (0 == string.CompareOrdinal(modifiedTypeToken, StaticData.ModifiedTypeTokenList[1]))
        result = ModifiedType.StopAllowed;
      else if (0 == string.CompareOrdinal(modifiedTypeToken, StaticData.ModifiedTypeTokenList[2]))
        result = ModifiedType.NotAllowed;

      return result;
    }

    /// <summary>
    /// The position in StaticData.PrecisionList is the precision itself, from 0 to 6. Null or
    /// unmatched text gives 0.
    /// </summary>
    public static int ConvertStringToPrecision(string precisionString)
    {
      if (null == precisionString)
        return 0;

      var result = 0;

      if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[0]))
        result = 0;
      else if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[1]))
        result = 1;
      else if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[2]))
        result = 2;
      else if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[3]))
        result = 3;
      else if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[4]))
        result = 4;
      else if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[5]))
        result = 5;
      else if (0 == string.CompareOrdinal(precisionString, StaticData.PrecisionList[6]))
        result = 6;

      return result;
    }

    /// <summary>
    /// A precision outside 0 to 6 gives an empty string rather than an exception.
    /// </summary>
    public static string ConvertPrecisionToString(int precision)
    {
      if (0 == precision)
        return StaticData.PrecisionList[0];
      if (1 == precision)
        return StaticData.PrecisionList[1];
      if (2 == precision)
        return StaticData.PrecisionList[2];
      if (3 == precision)
        return StaticData.PrecisionList[3];
      if (4 == precision)
        return StaticData.PrecisionList[4];
      if (5 == precision)
        return StaticData.PrecisionList[5];
      if (6 == precision)
        return StaticData.PrecisionList[6];
      return string.Empty;
    }

    /// <summary>
    /// Uses entries 0 to 8 of StaticData.TerminalTypeList in the order of these cases, the same
    /// positions that ConvertStringToTerminalType reads.
    /// </summary>
    public static string ConvertTerminalTypeToString(TerminalType terminalType)
    {
      var result = string.Empty;

      switch (terminalType)
      {
      case TerminalType.None:
        result = StaticData.TerminalTypeList[0];
        break;
      case TerminalType.MCU_Input:
        result = StaticData.TerminalTypeList[1];
        break;
      case TerminalType.MCU_Output:
        result = StaticData.TerminalTypeList[2];
        break;
      case TerminalType.PLC_Input:
        result = StaticData.TerminalTypeList[3];
        break;
      case TerminalType.PLC_Output:
        result = StaticData.TerminalTypeList[4];
        break;
      case TerminalType.AnalogInput:
        result = StaticData.TerminalTypeList[5];
        break;
      case TerminalType.AnalogOutput:
        result = StaticData.TerminalTypeList[6];
        break;
      case TerminalType.VirtualDI:
        result = StaticData.TerminalTypeList[7];
        break;
      case TerminalType.VirtualDO:
        result = StaticData.TerminalTypeList[8];
        break;
      }

      return result;
    }

    /// <summary>
    /// Uses independent if statements rather than else-if, so every entry is compared and the last
    /// matching position wins. Null or unmatched text gives None.
    /// </summary>
    public static TerminalType ConvertStringToTerminalType(string terminalTypeString)
    {
      if (null == terminalTypeString)
        return TerminalType.None;

      var result = TerminalType.None;

      if (terminalTypeString == StaticData.TerminalTypeList[0])
        result = TerminalType.None;
      if (terminalTypeString == StaticData.TerminalTypeList[1])
        result = TerminalType.MCU_Input;
      if (terminalTypeString == StaticData.TerminalTypeList[2])
        result = TerminalType.MCU_Output;
      if (terminalTypeString == StaticData.TerminalTypeList[3])
        result = TerminalType.PLC_Input;
      if (terminalTypeString == StaticData.TerminalTypeList[4])
        result = TerminalType.PLC_Output;
      if (terminalTypeString == StaticData.TerminalTypeList[5])
        result = TerminalType.AnalogInput;
      if (terminalTypeString == StaticData.TerminalTypeList[6])
        result = TerminalType.AnalogOutput;
      if (terminalTypeString == StaticData.TerminalTypeList[7])
        result = TerminalType.VirtualDI;
      if (terminalTypeString == StaticData.TerminalTypeList[8])
        result = TerminalType.VirtualDO;

      return result;
    }

    /// <summary>
    /// Only 16 and 32 bits have a text form, entries 0 and 1; any other length gives an empty
    /// string.
    /// </summary>
    public static string ConvertBitLengthToString(int bitLength)
    {
      if (16 == bitLength)
        return StaticData.BitLengthList[0];
      if (32 == bitLength)
        return StaticData.BitLengthList[1];
      return string.Empty;
    }

    /// <summary>
    /// Null or unmatched text defaults to 16 bits.
    /// </summary>
    public static int ConvertStringToBitLength(string bitLengthString)
    {
      if (null == bitLengthString)
        return 16;

      var result = 16;

      if (bitLengthString == StaticData.BitLengthList[0])
        result = 16;
      if (bitLengthString == StaticData.BitLengthList[1])
        result = 32;

      return result;
    }

    /// <summary>
    /// Only TerminalStatusItem entries are considered, and others are skipped. The first item whose
    /// FunctionCodeId equals the id exactly, case-sensitively, decides the result. A null
    /// collection or no match gives None.
    /// </summary>
    public static TerminalType GetTerminalType(IList<ItemModelData> collection, string functionCodeId)
    {
      if (null == collection)
        return TerminalType.None;

      foreach (var obj in collection)
      {
        var item = obj as TerminalStatusItem;
        if (null == item)
          continue;

        if (item.FunctionCodeId == functionCodeId)
          return item.TerminalType;
      }

      return TerminalType.None;
    }

    /// <summary>
    /// Decimal is entry 0 and Hex is entry 1. ConvertStringToDataType reads the same positions and
    /// defaults to Decimal for null or unmatched text.
    /// </summary>
    public static string ConvertDataTypeToString(DataType dataType)
    {
      var result = string.Empty;

      switch (dataType)
      {
      case DataType.Decimal:
        result = StaticData.DataTypeList[0];
        break;
      case DataType.Hex:
        result = StaticData.DataTypeList[1];
        break;
      }

      return result;
    }

    public static DataType ConvertStringToDataType(string dataTypeString)
    {
      if (null == dataTypeString)
        return DataType.Decimal;

      var result = DataType.Decimal;

      if (0 == string.CompareOrdinal(dataTypeString, StaticData.DataTypeList[0]))
        result = DataType.Decimal;
      else if (0 == string.CompareOrdinal(dataTypeString, StaticData.DataTypeList[1]))
        result = DataType.Hex;

      return result;
    }

    /// <summary>
    /// Indexes StaticData.LanguageList from 0 to 14 in the order of these cases, and
    /// ConvertStringToLanguage compares against the same positions.
    /// </summary>
    public static string ConvertLanguageToString(Language language)
    {
      var result = string.Empty;

      switch (language)
      {
      case Language.Chinese:
        result = StaticData.LanguageList[0];
        break;
      case Language.English:
        result = StaticData.LanguageList[1];
        break;
      case Language.Russian:
        result = StaticData.LanguageList[2];
        break;
      case Language.French:
        result = StaticData.LanguageList[3];
        break;
      case Language.German:
        result = StaticData.LanguageList[4];
        break;
      case Language.Spanish:
        result = StaticData.LanguageList[5];
        break;
      case Language.Portuguese:
        result = StaticData.LanguageList[6];
        break;
      case Language.Arabic:
        result = StaticData.LanguageList[7];
        break;
      case Language.Japanese:
        result = StaticData.LanguageList[8];
        break;
      case Language.Korean:
        result = StaticData.LanguageList[9];
        break;
      case Language.Italian:
        result = StaticData.LanguageList[10];
        break;
      case Language.Malaysian:
        result = StaticData.LanguageList[11];
        break;
      case Language.Hindi:
        result = StaticData.LanguageList[12];
        break;
      case Language.Thai:
        result = StaticData.LanguageList[13];
        break;
      case Language.Vietnamese:
        result = StaticData.LanguageList[14];
        break;
      }

      return result;
    }

    /// <summary>
    /// Unmatched or null text falls back to Chinese, entry 0.
    /// </summary>
    public static Language ConvertStringToLanguage(string languageString)
    {
      var result = Language.Chinese;

      if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[0]))
        result = Language.Chinese;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[1]))
        result = Language.English;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[2]))
        result = Language.Russian;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[3]))
        result = Language.French;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[4]))
        result = Language.German;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[5]))
        result = Language.Spanish;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[6]))
        result = Language.Portuguese;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[7]))
        result = Language.Arabic;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[8]))
        result = Language.Japanese;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[9]))
        result = Language.Korean;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[10]))
        result = Language.Italian;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[11]))
        result = Language.Malaysian;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[12]))
        result = Language.Hindi;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[13]))
        result = Language.Thai;
      else if (0 == string.CompareOrdinal(languageString, StaticData.LanguageList[14]))
        result = Language.Vietnamese;

      return result;
    }

    /// <summary>
    /// Only the terminal parameter types map to a terminal type, as the reverse of
    /// ConvertTerminalTypeToParaType. Every other listed type, and any unlisted one, gives None.
    /// </summary>
    public static TerminalType ConvertParaTypeToTerminalType(ParaType paraType)
    {
      var result = TerminalType.None;

      switch (paraType)
      {
      case ParaType.General:
      case ParaType.DropList:
      case ParaType.Bit:
      case ParaType.BitDropList:
      case ParaType.GeneralHex:
      case ParaType.DropListHex:
      case ParaType.FiveSegmentDecimal:
      case ParaType.FiveSegmentHex:
      case ParaType.FiveSegmentHex_Bit:
      case ParaType.FiveSegmentDecimal_Bit:
      case ParaType.FiveSegmentDecimal_Bit_DropList:
      case ParaType.FiveSegmentHex_Bit_DropList:
      case ParaType.SignedPara:
      case ParaType.Fault:
      case ParaType.Reserve:
      case ParaType.Date:
      case ParaType.Time:
        result = TerminalType.None;
        break;
      case ParaType.Input_MCU_Terminals:
        result = TerminalType.MCU_Input;
        break;
      case ParaType.Input_PLC_Terminals:
        result = TerminalType.PLC_Input;
        break;
      case ParaType.Output_MCU_Terminals:
        result = TerminalType.MCU_Output;
        break;
      case ParaType.Output_PLC_Terminals:
        result = TerminalType.PLC_Output;
        break;
      case ParaType.AnalogInput_Terminals:
        result = TerminalType.AnalogInput;
        break;
      case ParaType.AnalogOutput_Terminals:
        result = TerminalType.AnalogOutput;
        break;
      case ParaType.VirtualDI_Terminals:
        result = TerminalType.VirtualDI;
        break;
      case ParaType.VirtualDO_Terminals:
        result = TerminalType.VirtualDO;
        break;
      }

      return result;
    }

    /// <summary>
    /// Returns a numeric input code: General gives 0, InValid 10, DropList 1 and both bit editors
    /// 2. The three five-segment editors give 510 for decimal data or 516 for hex data. A
    /// five-segment editor with any other data type, or an unlisted editor, gives 0.
    /// </summary>
    public static int ConvertToInputType(EditorType editorType, DataType dataType)
    {
      var result = 0;

      switch (editorType)
      {
      case EditorType.General:
        result = 0;
        break;
      case EditorType.InValid:
        result = 10;
        break;
      case EditorType.DropList:
        result = 1;
        break;
      case EditorType.Bit:
      case EditorType.BitDropList:
        result = 2;
        break;
      case EditorType.FiveSegmentDropList:
      case EditorType.FiveSegmentBit:
      case EditorType.FiveSegmentBitDropList:
        {
          if (DataType.Decimal == dataType)
            result = 510;
          else if (DataType.Hex == dataType)
            result = 516;
        }
        break;
      }

      return result;
    }

    /// <summary>
    /// The resolution order matters: Signed wins over everything, then a real terminal type, and
    /// only then the editor and data type. For example Signed with MCU_Input gives SignedPara, and
    /// Unsigned with MCU_Input gives Input_MCU_Terminals. Unsigned with None, General and Hex gives
    /// GeneralHex.
    /// </summary>
    public static ParaType ConvertToParaType(EditorType editorType, DataType dataType, SignedType signedType,
      TerminalType terminalType)
    {
      var paraType = ConvertSignedTypeToParaType(signedType);
      // Reserve is the no-mapping marker of each step, so the next step runs only when the
      // previous one returned it. If all three steps return Reserve, as for an InValid editor, the
      // result is Reserve.
      if (ParaType.Reserve != paraType)
        return paraType;

      paraType = ConvertTerminalTypeToParaType(terminalType);
      if (ParaType.Reserve != paraType)
        return paraType;

      return ConvertEditorTypeToParaType(editorType, dataType);
    }

    /// <summary>
    /// Only Signed yields a parameter type here. Unsigned and Float fall through to the terminal
    /// and editor checks.
    /// </summary>
    private static ParaType ConvertSignedTypeToParaType(SignedType signedType)
    {
      var result = ParaType.Reserve;

      if (SignedType.Signed == signedType)
        result = ParaType.SignedPara;

      return result;
    }

    /// <summary>
    /// None and any unlisted terminal type stay Reserve, so ConvertToParaType goes on to the editor
    /// mapping.
    /// </summary>
    private static ParaType ConvertTerminalTypeToParaType(TerminalType terminalType)
    {
      var result = ParaType.Reserve;

      switch (terminalType)
      {
      case TerminalType.MCU_Input:
        result = ParaType.Input_MCU_Terminals;
        break;
      case TerminalType.MCU_Output:
        result = ParaType.Output_MCU_Terminals;
        break;
      case TerminalType.PLC_Input:
        result = ParaType.Input_PLC_Terminals;
        break;
      case TerminalType.PLC_Output:
        result = ParaType.Output_PLC_Terminals;
        break;
      case TerminalType.AnalogInput:
        result = ParaType.AnalogInput_Terminals;
        break;
      case TerminalType.AnalogOutput:
        result = ParaType.AnalogOutput_Terminals;
        break;
      case TerminalType.VirtualDI:
        result = ParaType.VirtualDI_Terminals;
        break;
      case TerminalType.VirtualDO:
        result = ParaType.VirtualDO_Terminals;
        break;
      }

      return result;
    }

    /// <summary>
    /// Bit and BitDropList ignore the data type. The other editors need Decimal or Hex, and any
    /// other combination stays Reserve.
    /// </summary>
    private static ParaType ConvertEditorTypeToParaType(EditorType editorType, DataType dataType)
    {
      var result = ParaType.Reserve;

      switch (editorType)
      {
      case EditorType.General:
        if (DataType.Decimal == dataType)
          result = ParaType.General;
        else if (DataType.Hex == dataType)
          result = ParaType.GeneralHex;
        break;
      case EditorType.DropList:
        if (DataType.Decimal == dataType)
          result = ParaType.DropList;
        else if (DataType.Hex == dataType)
          result = ParaType.DropListHex;
        break;
      case EditorType.Bit:
        result = ParaType.Bit;
        break;
      case EditorType.BitDropList:
        result = ParaType.BitDropList;
        break;
      case EditorType.FiveSegmentDropList:
        if (DataType.Decimal == dataType)
          result = ParaType.FiveSegmentDecimal;
        else if (DataType.Hex == dataType)
          result = ParaType.FiveSegmentHex;
        break;
      case EditorType.FiveSegmentBit:
        if (DataType.Decimal == dataType)
          result = ParaType.FiveSegmentDecimal_Bit;
        else if (DataType.Hex == dataType)
          result = ParaType.FiveSegmentHex_Bit;
        break;
      case EditorType.FiveSegmentBitDropList:
        if (DataType.Decimal == dataType)
          result = ParaType.FiveSegmentDecimal_Bit_DropList;
        else if (DataType.Hex == dataType)
          result = ParaType.FiveSegmentHex_Bit_DropList;
        break;
      }

      return result;
    }

    /// <summary>
    /// Builds a numeric address from a function code such as "F1-10". The two characters before the
    /// dash give the high byte as hex, and the two decimal digits after it give the low byte. Text
    /// that fails IsFunctionCodeString returns 0.
    /// </summary>
    public static UInt64 GetFunctionCodeAddress(string functionCodeId, AddressMapping addressMapping)
    {
      if (false == IsFunctionCodeString(functionCodeId)) return 0;

      var functionCode = functionCodeId.ToUpper();
      var isReplaced = false;

      // Every mapping item whose FunctionCodeGroupId occurs in the uppercased code replaces it
      // with that item's address, and several items can apply in turn. Items that are not
      // AddressMappingItem are skipped.
      foreach (var obj in addressMapping.Collection)
      {
        var item = obj as AddressMappingItem;
        if (null == item)
          continue;

        if (false == functionCode.Contains(item.FunctionCodeGroupId))
          continue;

        isReplaced = true;

        var maped = item.Address;
        // An address with a "0x" prefix contributes only the two characters after the prefix.
        // item.Address needs at least two characters, and four with the prefix, for these
        // Substring calls.
        if ("0x" == item.Address.Substring(0, 2))
          maped = item.Address.Substring(2, 2);

        functionCode = functionCode.Replace(item.FunctionCodeGroupId, maped);
      }

      // These substitutions apply only when no mapping item matched: each 'U' becomes '7' and "FP"
      // becomes "1F". For example "U0-05" becomes "70-05".
      if (false == isReplaced)
      {
        if (functionCode.Contains('U'))
          functionCode = functionCode.Replace('U', '7');

        if (functionCode.Contains("FP"))
          functionCode = functionCode.Replace("FP", "1F");
      }

      // The fixed positions assume the part before the dash is two characters after replacement.
      // The offset is read as decimal and rewritten as two hex digits, and a non-numeric offset
      // becomes 0. For example "F1-10" with no mapping gives "F1" and 10 ("0A"), so "F10A" parses
      // to 61706. Likewise "U0-05" gives "7005", which is 28677.
      int.TryParse(functionCode.Substring(3, 2), out var offset);
      var groupHex = functionCode.Substring(0, 2);
      var offsetHex = string.Format("{0:X2}", offset);

      // If the combined text is not valid hex, TryParse leaves result at 0.
      ulong.TryParse(groupHex + offsetHex, NumberStyles.HexNumber, null, out var result);
      return result;
    }

    /// <summary>
    /// Orders 0 to 7 map to the matching entries of StaticData.ParserOrderList; other numbers give
    /// an empty string.
    /// </summary>
    public static string ConvertParserOrderToString(int parserOrder)
    {
      var result = string.Empty;

      switch (parserOrder)
      {
      case 0:
        result = StaticData.ParserOrderList[0];
        break;
      case 1:
        result = StaticData.ParserOrderList[1];
        break;
      case 2:
        result = StaticData.ParserOrderList[2];
        break;
      case 3:
        result = StaticData.ParserOrderList[3];
        break;
      case 4:
        result = StaticData.ParserOrderList[4];
        break;
      case 5:
        result = StaticData.ParserOrderList[5];
        break;
      case 6:
        result = StaticData.ParserOrderList[6];
        break;
      case 7:
        result = StaticData.ParserOrderList[7];
        break;
      }

      return result;
    }

    /// <summary>
    /// Works as the inverse of ConvertParserOrderToString. Unmatched or null text gives 0.
    /// </summary>
    public static int ConvertStringToParserOrder(string parserOrderString)
    {
      var result = 0;

      if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[0]))
        result = 0;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[1]))
        result = 1;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[2]))
        result = 2;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[3]))
        result = 3;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[4]))
        result = 4;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[5]))
        result = 5;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[6]))
        result = 6;
      else if (0 == string.CompareOrdinal(parserOrderString, StaticData.ParserOrderList[7]))
        result = 7;

      return result;
    }

    /// <summary>
    /// The hex width follows the runtime type's size: 2 digits for byte, 4 for 16-bit types, 8 for
    /// 32-bit and 16 for 64-bit. For example (ushort)255 gives "0x00FF". (short)-1 gives "0xFFFF",
    /// because X formatting of a signed integer shows its two's-complement bits.
    /// </summary>
    public static string ConvertDecimalValueToHexString<T>(T value)
    {
      var size = 0;
      if (value is byte)
        size = 2;
      else if (value is ushort || value is short)
        size = 4;
      else if (value is uint || value is int || value is float)
        size = 8;
      else if (value is ulong || value is long || value is double)
        size = 16;

      // Doubled braces are escapes in the first format, so for size 4 this builds "0x{0:X4}",
      // which the second Format then applies to the value.
      var formatSpecifier = string.Format("0x{{0:X{0}}}", size);
      var result = string.Format(formatSpecifier, value);

      return result;
    }

    /// <summary>
    /// Element 0 ends up leftmost: the loop starts at the last element and prepends each digit,
    /// least significant first. Each element always adds exactly four digits. For example {0x1234,
    /// 0x00AB} gives "0x123400AB", and an empty array gives "0x".
    /// </summary>
    public static string ConvertDecimalUShortArrayToHexString(ushort[] array)
    {
      if (null == array)
        return string.Empty;

      var result = string.Empty;
      var size = array.Length;
      for (int i = size - 1; i >= 0; --i)
      {
        var value = array[i];
        var subvalue = value;
        for (var j = 0; j < 4; ++j)
        {
          var curchar = ConvertByteToHexChar((byte) (subvalue % 16));
          subvalue /= 16;
          result = string.Format("{0}{1}", curchar, result);
        }
      }
      result = "0x" + result;
      return result;
    }

    /// <summary>
    /// Strips a lowercase "0x" prefix and parses the rest as hex, and invalid text gives 0. A
    /// 16-digit value with the top bit set comes back negative, so "0xFFFFFFFFFFFFFFFF" gives -1.
    /// </summary>
    public static long ConvertHexStringToDecimalValue(string hexString)
    {
      if (string.IsNullOrEmpty(hexString))
        return 0;

      var tmpstring = hexString;
      if (hexString.Length > 2 && "0x" == hexString.Substring(0, 2))
        tmpstring = hexString.Substring(2, hexString.Length - 2);

      long.TryParse(tmpstring, NumberStyles.HexNumber, null, out var result);
      return result;
    }

    /// <summary>
    /// Splits the hex digits into groups of four from the left, with element 0 holding the first
    /// group, mirroring ConvertDecimalUShortArrayToHexString. The array has ceiling(length / 4)
    /// elements.
    /// </summary>
    public static ushort[] ConvertHexStringToDecimalUShortArray(string hexString)
    {
      if (string.IsNullOrEmpty(hexString))
        return null;

      var tmpstring = hexString;
      if (hexString.Length > 2 && "0x" == hexString.Substring(0, 2))
        tmpstring = hexString.Substring(2, hexString.Length - 2);

      var size = (tmpstring.Length + 3) / 4;
      var result = new ushort[size];

      var n = 0;
      for (var i = 0; i < tmpstring.Length; i += 4)
      {
        ushort value = 0;

        for (var j = 0; j < 4; ++j)
        {
          // A short final group is not padded, so its digits are read as a smaller number. For
          // example "0x12345" gives {0x1234, 0x0005}, not {0x1234, 0x5000}.
          if (i + j >= tmpstring.Length)
            continue;

          value *= 16;
          // Non-hex characters decode as 0 rather than raising an error.
          var subvalue = ConvertHexCharToByte(tmpstring[i + j]);
          value += subvalue;
        }

        result[n++] = value;
      }
      return result;
    }

    /// <summary>
    /// Callers pass values reduced modulo 16, and letters come out uppercase. A value above 15
    /// would give '\0'.
    /// </summary>
    private static char ConvertByteToHexChar(byte byteValue)
    {
      var result = '\0';
      if (byteValue <= 9)
        result = (char) ('0' + byteValue);
      else if (10 <= byteValue && 15 >= byteValue)
        result = (char) ('A' + byteValue - 10);
      return result;
    }

    /// <summary>
    /// Accepts both letter cases; any other character yields 0.
    /// </summary>
    private static byte ConvertHexCharToByte(char ch1)
    {
      byte result = 0;
      if ('0' <= ch1 && '9' >= ch1)
        result = (byte) (ch1 - '0');
      else if ('a' <= ch1 && 'f' >= ch1)
        result = (byte) (ch1 - 'a' + 10);
      else if ('A' <= ch1 && 'F' >= ch1)
        result = (byte) (ch1 - 'A' + 10);
      return result;
    }

    /// <summary>
    /// Requires exactly one '-' with exactly two characters after it, so "F1-10" passes while
    /// "F1-1" and "F1-10-2" fail. The part before the dash is not checked.
    /// </summary>
    public static bool IsFunctionCodeString(string text)
    {
      if (string.IsNullOrEmpty(text))
        return false;

      if (false == text.Contains("-"))
        return false;

      var itemList = text.Split('-');
      if (2 != itemList.Length)
        return false;

      if (2 != itemList[1].Length)
        return false;

      return true;
    }

    /// <summary>
    /// The output length defaults to the string length, and a larger byteLength leaves trailing
    /// zero bytes. A smaller byteLength makes GetBytes throw ArgumentException, because the encoded
    /// text does not fit. The ASCII encoding turns non-ASCII characters into '?'.
    /// </summary>
    public static byte[] ConvertAsciiStringToByteArray(string asciiString, int byteLength = -1)
    {
      if (null == asciiString)
        return null;

      if (-1 == byteLength)
        byteLength = asciiString.Length;

      var result = new byte[byteLength];
      System.Text.Encoding.ASCII.GetBytes(asciiString, 0, asciiString.Length, result, 0);

      return result;
    }

    public static byte[] ConvertGbkStringToByteArray(string gbkString, int byteLength = -1)
    {
      if (null == gbkString)
        return null;

      // Each character is encoded on its own with code page 54936 (GB18030).
      var gbk = System.Text.Encoding.GetEncoding(54936);
      var result = new List<byte>();

      // Encoding per character keeps a fixed layout: multibyte results are copied as is, and a
      // single-byte character is widened to two bytes with a leading 0. For example "A" becomes
      // {0x00, 0x41}.
      foreach (var ch in gbkString)
      {
        var subresult = gbk.GetBytes(new[] {ch});
        if (4 == subresult.Length)
        {
          result.Add(subresult[0]);
          result.Add(subresult[1]);
          result.Add(subresult[2]);
          result.Add(subresult[3]);
        }
        else if (3 == subresult.Length)
        {
          result.Add(subresult[0]);
          result.Add(subresult[1]);
          result.Add(subresult[2]);
        }
        // This starts a second chain, but its lengths are disjoint from 4 and 3, so each
        // character's bytes are added only once.
        if (2 == subresult.Length)
        {
          result.Add(subresult[0]);
          result.Add(subresult[1]);
        }
        else if (1 == subresult.Length)
        {
          result.Add(0);
          result.Add(subresult[0]);
        }
      }

      // With the default -1 the full byte list is returned. Otherwise it is truncated or
      // zero-padded to exactly byteLength bytes.
      if (-1 == byteLength)
        return result.ToArray();

      var resultByteArray = new byte[byteLength];
      var size = result.Count < byteLength ? result.Count : byteLength;
      Array.Copy(result.ToArray(), resultByteArray, size);

      return resultByteArray;
    }

    /// <summary>
    /// For hex data, the decimal text is parsed into an unsigned type of the given bit length and
    /// rewritten by ConvertDecimalValueToHexString, so "255" at 16 bits gives "0x00FF". Text that
    /// does not parse or does not fit becomes 0, so "300" at 8 bits gives "0x00". Bit lengths other
    /// than 8, 16, 32 and 64 give an empty string, and decimal data is returned unchanged.
    /// </summary>
    public static string NormalizeFunctionCodeValue(string value, DataType dataType, int bitLength)
    {
      var result = "";
      if (DataType.Hex == dataType)
      {
        switch (bitLength)
        {
        case 8:
          byte.TryParse(value, out var resultByte);
          result = ConvertDecimalValueToHexString(resultByte);
          break;
        case 16:
          ushort.TryParse(value, out var resultUShort);
          result = ConvertDecimalValueToHexString(resultUShort);
          break;
        case 32:
          uint.TryParse(value, out var resultUInt);
          result = ConvertDecimalValueToHexString(resultUInt);
          break;
        case 64:
          ulong.TryParse(value, out var resultULong);
          result = ConvertDecimalValueToHexString(resultULong);
          break;
        }
      }
      else
        result = value;

      return result;
    }

    /// <summary>
    /// For hex data the value is converted to decimal text and precision is ignored.
    /// </summary>
    public static string FormatFunctionCodeValue(string value, int precision, DataType dataType)
    {
      string result;

      if (DataType.Hex == dataType)
      {
        result = ConvertHexStringToDecimalValue(value).ToString();
      }
      else
      {
        // Integer text is scaled down by precision decimal places, so "1234" with precision 2
        // becomes 12.34 and prints as "12.34". string.Format uses the current culture, so the
        // separator may be a comma. Text that is not an integer, such as "12.34", is returned
        // unchanged.
        if (long.TryParse(value, out var tmp))
        {
          var bResult = Convert.ToDouble(tmp * Math.Pow(10, -1 * precision));
          var format = "{0:F" + precision + "}";
          result = string.Format(format, bResult);
        }
        else
        {
          result = value;
        }
      }

      return result;
    }

    /// <summary>
    /// Values that look like function codes, such as "F1-10", pass through untouched so they are
    /// not read as hex. Otherwise hex data becomes decimal text and decimal data is unchanged.
    /// </summary>
    public static string FormatFunctionCodeValue(string value, DataType dataType)
    {
      string result;

      if (IsFunctionCodeString(value))
        result = value;
      else
        result = DataType.Hex == dataType ? ConvertHexStringToDecimalValue(value).ToString() : value;

      return result;
    }
  }
}
