/*
 * Converts user, enrollment, time and network values to and from fixed binary layouts, and saves
 * or loads a whole user list as one binary file. Small helpers format hex text, IP addresses and
 * bit strings, and check passwords and addresses. The Create* methods pack fields into 16- or
 * 32-bit words, and the Read* methods take them out again with the same masks. PackUserInfo,
 * PackUserInfoEx and SaveAllUserEnrollDataAsDB write user data in that layout: the full 116-byte
 * record, or only the DIN and flag words in PackUserInfoEx. ParseUserInfo, ParseUserInfoEx and
 * LoadAllUserEnrollDataFromDB decode it, and the first and last of these check every 498-byte
 * fingerprint template with IsChecksumValid. The class keeps no state between calls, and setting
 * and testing enroll-type bits is left to Zd2911Utils.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Riss.Devices;
using System.Text.RegularExpressions;
using System.IO;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    /// <summary>
    /// All members are static and the constructor is private. The constants below fix the file and
    /// record layout that the pack, parse, save and load methods share.
    /// </summary>
    class Zd2911Util
    {
        /// <summary>
        /// Written as the first four bytes of the file header by SaveAllUserEnrollDataAsDB.
        /// LoadAllUserEnrollDataFromDB rejects any file whose first four bytes decode to a
        /// different value.
        /// </summary>
        private const uint EnrollDataVersion = 1989071004;
        /// <summary>
        /// Header length. Bytes 0-3 hold the marker and bytes 4-7 the user count; the last 12 bytes
        /// are left zero on save and ignored on load.
        /// </summary>
        private const int FileHeadLen = 20;
        /// <summary>
        /// Size of one user record: 8 DIN + 20 type + 8 password + 4 card + 24 name + 36 comment +
        /// 12 flag bytes + 4 reserved = 116. PackUserInfo writes the same layout ahead of its
        /// fingerprint area.
        /// </summary>
        private const int UserDataSize = 116;
        private const int FieldDINLen = 8;
        /// <summary>
        /// Ten 16-bit slots, one per finger. A non-zero slot is a 1-based position in the
        /// fingerprint block that follows the records.
        /// </summary>
        private const int FieldTypeLen = 20;
        private const int FieldPasswordLen = 8;
        private const int FieldCardLen = 4;
        /// <summary>
        /// The name holds 12 UTF-16 characters and the comment 18, since both are encoded with
        /// Encoding.Unicode at two bytes per character.
        /// </summary>
        private const int FieldNameLen = 24;
        private const int FieldCommentLen = 36;
        /// <summary>
        /// One fingerprint template is 496 data bytes plus a 2-byte checksum. The pack and save
        /// code writes the same size as 0x1F2.
        /// </summary>
        private const int FieldFingerLen = 498;
        /// <summary>
        /// Fingers per person, so a full template area is 10 × 498 = 4980 bytes.
        /// </summary>
        private const int FigureCountOfPerson = 10;
        /// <summary>
        /// Bit positions in an enroll-type value: bits 0-9 flag fingers, bit 10 the password and
        /// bit 11 the card. This is the same order ConvertEnrollTypeToIntValue builds.
        /// </summary>
        private const int PasswordBit = 10;
        private const int CardBit = 11;

        /// <summary>
        /// Private, so the class is never instantiated and is used only through its static members.
        /// </summary>
        private Zd2911Util() 
        { }

        public static string ConvertByteToHex(byte[] bytes)
        {
            // Each byte is written as two lowercase hex digits after a dash. The first dash is
            // then removed and the whole string upper-cased; for example, {0x0A, 0xFF} gives
            // "-0a-ff" and then "0A-FF". An empty array leaves the builder empty, so Remove(0, 1)
            // throws ArgumentOutOfRangeException.
            StringBuilder returlValue = new StringBuilder();
            for (int index = 0; index < bytes.Length; index++)
            {
                returlValue.Append("-" + Convert.ToString(bytes[index], 16).PadLeft(2, '0'));
            }
            return returlValue.ToString().Remove(0, 1).ToUpper();
        }

        public static string ConvertNumberToIPAddress(int intIPAddress)
        {
            byte[] ipAddr = BitConverter.GetBytes(intIPAddress);
            return string.Format("{0}.{1}.{2}.{3}", ipAddr[3], ipAddr[2], ipAddr[1], ipAddr[0]);
        }

        public static ZD2911LanguageType ConvertStrToZD2911Language(string strLanguage)
        {
            // Only the exact string "0" selects English. Any other value, including null, empty or
            // " 0", selects Chinese.
            if (strLanguage == "0")
                return ZD2911LanguageType.English;
            else
                return ZD2911LanguageType.Chinese;
        }

        public static ZD2911VerificationModeType ConvertStrToZD2911VerificationModeType(string strVerificationMode)
        {
            // Convert.ToInt32 returns 0 for a null string. It throws FormatException for
            // non-numeric text and OverflowException beyond Int32. The number is cast to the enum
            // without checking that the enum defines it.
            return (ZD2911VerificationModeType)Convert.ToInt32(strVerificationMode);
        }

        public static List<ZD2911GLogType> ConvertIntToGLogTypeList(int opertationType)
        {
            // Only indexes 0 to 3 are examined, in ascending order. The list therefore keeps the
            // order FingerPrint, Password, Card, Id for those indexes where Zd2911Utils.BitCheck
            // is non-zero, and yields an empty list when none are.
            List<ZD2911GLogType> returnValue = new List<ZD2911GLogType>();
            for (int index = 0; index < 4; index++)
            {
                if (Zd2911Utils.BitCheck(opertationType, index) == 0)
                    continue;

                switch (index)
                {
                    case 0:
                        returnValue.Add(ZD2911GLogType.FingerPrint);
                        break;
                    case 1:
                        returnValue.Add(ZD2911GLogType.Password);
                        break;
                    case 2:
                        returnValue.Add(ZD2911GLogType.Card);
                        break;
                    case 3:
                        returnValue.Add(ZD2911GLogType.Id);
                        break;
                    default:
                        break;
                }
            }

            return returnValue;
        }

        public static bool isValidPassword(string strPwd)
        {
            // Null and empty both count as valid, meaning no password. Otherwise the string must
            // be one to eight digits 0-9; for example, "1234" passes, while "12a4" and "123456789"
            // fail.
            if (string.IsNullOrEmpty(strPwd))
                return true;

            if ((strPwd == string.Empty) || (Regex.IsMatch(strPwd, "^[0-9]{1,8}$")))
                return true;

            return false;
        }

        /// <summary>
        /// A null ip makes Regex.IsMatch throw ArgumentNullException rather than return false.
        /// </summary>
        public static bool isValidIP(string ip)
        {
            // The pattern is anchored (surrounding blanks allowed, as callers trim), so the split below
            // finds exactly four parts, each of which must be from 0 to 255.
            if (Regex.IsMatch(ip, @"^\s*[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\s*$"))
            {
                //IP 各段集合要求在0-255之间.            
                string[] ips = ip.Split('.');
                if (ips.Length == 4)
                {
                    if (int.Parse(ips[0]) >= 0 && int.Parse(ips[0]) <= 255
                        && int.Parse(ips[1]) >= 0 && int.Parse(ips[1]) <= 255
                        && int.Parse(ips[2]) >= 0 && int.Parse(ips[2]) <= 255
                        && int.Parse(ips[3]) >= 0 && int.Parse(ips[3]) <= 255)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public static int ConvertIPAddressToNumber(string strIPAddress)
        {
            // Fewer than four parts throw IndexOutOfRangeException, non-numeric parts throw
            // FormatException, and parts after the fourth are ignored.
            string[] strIPs = strIPAddress.Split('.');
            int seg1 = int.Parse(strIPs[0]);
            int seg2 = int.Parse(strIPs[1]);
            int seg3 = int.Parse(strIPs[2]);
            int seg4 = int.Parse(strIPs[3]);

            int intIPAddress = (seg1 << 24) + (seg2 << 16) + (seg3 << 8) + seg4;

            return intIPAddress;
        }

        public static string ConvertIntToBits(int value)
        {
            // Pads to at least eight binary digits, so 5 gives "00000101". Values above 255
            // produce longer strings, and negative values produce all 32 bits.
            return Convert.ToString(value, 2).PadLeft(8, '0');
        }

        public static int ConvertEnrollTypeToIntValue(bool CardUsed, bool PasswordUsed, bool fp0, bool fp1, bool fp2, bool fp3, bool fp4, bool fp5, bool fp6, bool fp7, bool fp8, bool fp9)
        {
            int returnValue = 0;
            // The flags are written as a binary string from the highest bit down: card at bit 11,
            // password at bit 10, then fp9 to fp0 at bits 9 to 0. This matches CardBit,
            // PasswordBit and the finger bits used elsewhere. Example: card and fp0 set give
            // "100000000001" = 2049.
            StringBuilder strValue = new StringBuilder();
            strValue.Append(CardUsed ? "1" : "0");
            strValue.Append(PasswordUsed ? "1" : "0");
            strValue.Append(fp9 ? "1" : "0");
            strValue.Append(fp8 ? "1" : "0");
            strValue.Append(fp7 ? "1" : "0");
            strValue.Append(fp6 ? "1" : "0");
            strValue.Append(fp5 ? "1" : "0");
            strValue.Append(fp4 ? "1" : "0");
            strValue.Append(fp3 ? "1" : "0");
            strValue.Append(fp2 ? "1" : "0");
            strValue.Append(fp1 ? "1" : "0");
            strValue.Append(fp0 ? "1" : "0");

            returnValue = Convert.ToInt32(strValue.ToString(), 2);

            return returnValue;
        }

        /// <summary>
        /// 指定位置的两个字节是否全部为0
        /// </summary>
        /// <param name="source">待测的数组</param>
        /// <param name="index">待测的数组起始位置</param>
        /// <returns></returns>
        internal static bool IsZeroWord(byte[] source, int index)
        {
            // Needs at least index + 2 bytes in source, or BitConverter throws. The result does
            // not depend on byte order because only zero is tested.
            return BitConverter.ToUInt16(source, index) == 0;
        }

        /// <summary>
        /// 二个字节串在一起
        /// </summary>
        /// <param name="lowchar">低八位</param>
        /// <param name="highchar">高八位</param>
        /// <returns></returns>
        internal static ushort MakeWord(int lowchar, int highchar)
        {
            // Each argument is cut to its low eight bits before combining. Example: MakeWord(0x34,
            // 0x12) = 0x1234, and MakeWord(0x134, 0x12) is also 0x1234.
            return (ushort)(((byte)lowchar) | ((byte)highchar << 8));
        }

        /// <summary>
        /// 检查校验和是否正确       
        /// </summary>
        /// <param name="source">检查的内容</param>
        /// <returns>True为校验正确，反之错误</returns>
        internal static bool IsChecksumValid(byte[] source)
        {
            int sum = 0;
            int i = 0;
            // A 498-byte fingerprint block holds 496 data bytes followed by a little-endian 16-bit
            // checksum, which is the byte sum kept to its low 16 bits. The source must have at least 498 bytes.
            // Example: if the data bytes sum to 0x1234, bytes 496 and 497 must be 0x34 and 0x12.
            for (; i < 496; i++)
            {
                sum += source[i];
            }
            int checksum = MakeWord(source[i], source[i + 1]);
            // The largest possible sum, 496 × 255 = 126480, fits in an int, so nothing overflows
            // before the ushort cast drops the bits above 16. An all-zero block passes, since its
            // sum and its stored checksum are both zero.
            return (ushort)sum == checksum;
        }

        /// <summary>
        /// 得到特定数据类型的长度
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <returns>返回长度</returns>
        internal static int GetDataTypeLength(int type)
        {
            // Each type code from 60 to 73 has its own byte length, and any other code yields 0.
            // Codes 60 and 61 share 64; 62, 63 and 67 share 16.
            int length = 0;
            
            switch (type)
            {
                case 60:
                case 61:
                    length = 64;
                    break;
                case 62:
                    length = 16;
                    break;
                case 63:
                    length = 16;
                    break;
                case 64:
                    length = 840;
                    break;
                case 65:
                    length = 192;
                    break;
                case 66:
                    length = 96;
                    break;
                case 67:
                    length = 16;
                    break;
                case 68:
                    length = 128;
                    break;
                case 69:
                    length = 320;
                    break;
                case 70:
                    length = 224;
                    break;
                case 71:
                    length = 40;
                    break;
                case 72:
                    length = 32;
                    break;
                case 73:
                    length = 8;
                    break;
            }
            return length;
        }

        /// <summary>
        ///     根据类型得到字符串   
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="dataBuffer">字节串</param>
        /// <param name="length">要转化长度</param>
        /// <returns>转化的字符串</returns>
        internal static string GetStringByType(int type, byte[] dataBuffer, int length)
        {
            // Decodes length bytes starting at offset 12, so dataBuffer must hold at least 12 +
            // length bytes and its first 12 bytes are never part of the text. Codes 60, 61, 64-66
            // and 68-72 decode as UTF-16 little-endian, and 62, 63, 67 and 73 as ASCII. Any code
            // not listed returns an empty string.
            string returnValue = string.Empty;
            switch (type)
            {
                case 60:
                case 61:
                    // Trim removes whitespace only, so NUL padding after the text stays in the
                    // result. Codes 64-66 and 68-72 are not trimmed at all.
                    returnValue = Encoding.Unicode.GetString(dataBuffer, 12, length).Trim();
                    break;
                case 62:
                case 63:
                case 67:
                case 73:
                    returnValue = Encoding.ASCII.GetString(dataBuffer, 12, length).Trim();
                    break;
                case 64:
                case 65:
                case 66:
                case 68:
                case 69:
                case 70:  
                case 71:
                case 72:
                    returnValue = Encoding.Unicode.GetString(dataBuffer, 12, length);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// 根据类型得到字符串
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="dataBuffer">数据</param>
        /// <returns>返回字符串</returns>
        internal static string GetStringByType(int type, byte[] dataBuffer)
        {
            // Uses the same code-to-encoding choice as the overload above, but decodes the whole
            // buffer from offset 0. A code not listed falls back to an untrimmed UTF-16 decode
            // instead of an empty string.
            string returnValue = string.Empty;
            switch (type)
            {
                case 60:
                case 61:
                    returnValue = Encoding.Unicode.GetString(dataBuffer, 0, dataBuffer.Length).Trim();
                    break;
                case 62:
                case 63:
                case 67:
                case 73:
                    returnValue = Encoding.ASCII.GetString(dataBuffer, 0, dataBuffer.Length).Trim();
                    break;
                case 64:
                case 65:
                case 66:
                case 68:
                case 69:
                case 70:
                case 71:
                case 72:
                    returnValue = Encoding.Unicode.GetString(dataBuffer, 0, dataBuffer.Length);
                    break;
                default:
                    returnValue = Encoding.Unicode.GetString(dataBuffer);
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// 根据类型将字符串转化为字节串
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="dataString">字符串</param>
        /// <returns>字节串</returns>
        internal static byte[] GetBytesByType(int type, string dataString)
        {
            // The result has only as many bytes as the encoding produces and is not padded to
            // GetDataTypeLength; for example, type 60 with "AB" gives the 4 bytes 41 00 42 00.
            // Code 67 and every code not listed leave the result null. Under Encoding.ASCII,
            // characters outside ASCII become '?'.
            byte[] returnValue = null;
            switch (type)
            {
                case 60:
                case 61:
                    returnValue = Encoding.Unicode.GetBytes(dataString);
                    break;
                case 62:
                case 63:
                case 73:
                    returnValue = Encoding.ASCII.GetBytes(dataString);
                    break;
                case 64:
                case 65:
                case 66:
                case 68:
                case 69:
                case 70:
                case 71:
                case 72:
                    returnValue = Encoding.Unicode.GetBytes(dataString);
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// 对Zd2911数据格式进行解析，得到时间
        /// </summary>
        /// <param name="timeData">数据</param>
        /// <param name="index">开始偏移量</param>
        /// <param name="returnTime">输出时间</param>
        /// <returns></returns>
        internal static bool TryParseTime(byte[] timeData, int index, ref DateTime returnTime)
        {
            try
            {
                // Reads six bytes from index: year offset from 2000, then month, day, hour, minute
                // and second. Example: 24, 2, 29, 13, 5, 0 gives 2024-02-29 13:05:00. An
                // impossible date such as month 0 or 13, or too few bytes after index, is caught
                // and returns false, leaving returnTime unchanged.
                returnTime = new DateTime(timeData[index] + 2000, timeData[index + 1], timeData[index + 2], timeData[index + 3], timeData[index + 4], timeData[index + 5]);
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal static byte[] ConvertTimeToBytes(DateTime time)
        {
            // Writes the same six-byte layout that TryParseTime reads. Each cast keeps only the
            // low eight bits, so years outside 2000-2255 wrap: 2024 gives 24, while 1999 gives
            // 255.
            return new byte[]
		{
			(byte)(time.Year - 2000),
			(byte)time.Month,
			(byte)time.Day,
			(byte)time.Hour,
			(byte)time.Minute,
			(byte)time.Second
		};
        }
        // 按固定长度切分字节串
        internal static List<byte[]> SplitBytes(byte[] source, int blockSize)
        {
            List<byte[]> list = new List<byte[]>();
            // Integer division drops any tail shorter than blockSize; for example, 1000 bytes in
            // blocks of 498 give two blocks and ignore the last 4 bytes. A blockSize of 0 throws
            // DivideByZeroException. Each block is a new array, so later changes to source do not
            // reach it.
            int num = source.Length / blockSize;
            for (int i = 0; i < num; i++)
            {
                byte[] array = new byte[blockSize];
                Array.Copy(source, i * blockSize, array, 0, array.Length);
                list.Add(array);
            }
            return list;
        }

        /// <summary>
        /// 创建用户标志数据格式
        /// </summary>
        /// <param name="enable">启用标志</param>
        /// <param name="privilege">权限</param>
        /// <param name="userGroup">用户组</param>
        /// <returns>创建完成的用户标志数据</returns>
        internal static byte[] CreateUserFlag(int enable, int privilege, int userGroup)
        {
            // Because << binds tighter than & and & tighter than |, this is enable | ((privilege
            // << 1) & 0x3E) | ((userGroup << 6) & 0xFFC0). That places enable at bit 0, privilege
            // at bits 1-5 (0-31) and user group at bits 6-15 (0-1023). enable is not masked, so it
            // must be 0 or 1. Example: 1, 2, 3 gives 1 | 4 | 192 = 197.
            return BitConverter.GetBytes((ushort)(enable | privilege << 1 & 62 | userGroup << 6 & 65472));
        }

        /// <summary>
        /// 创建门禁时区及考勤属性数据格式
        /// </summary>
        /// <param name="accessTimeZone">门禁时区</param>
        /// <param name="attType">考勤属性</param>
        /// <returns>创建完成的数据</returns>
        internal static byte[] CreateAccessAttData(int accessTimeZone, int attType)
        {
            // The low byte is the access time zone and the high byte the attendance type.
            // accessTimeZone is not masked, so it must stay within 0-255. Example: 5 and 2 give
            // 0x0205, which ReadAccessTimeZone and ReadAttType split back.
            return BitConverter.GetBytes((ushort)(accessTimeZone | attType << 8 & 65280));
        }


        /// <summary>
        /// 创建用户有效期数据格式
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="day">日</param>
        /// <returns>创建完成的用户有效期数据</returns>
        internal static byte[] CreateValidDate(int year, int month, int day)
        {
            // Packs a date into 16 bits: bits 0-6 hold the year minus 2000 (unmasked, so
            // 2000-2127), bits 7-10 the month and bits 11-15 the day. Example: 2024-03-15 gives 24
            // | 384 | 30720 = 31128 (0x7998). ReadValidYear, ReadValidMonth and ReadValidDay
            // reverse it.
            return BitConverter.GetBytes((ushort)((year - 2000) | (month << 7 & 1920) | (day << 11 & 63488)));
        }

        /// <summary>
        /// 创建用户有效期时间格式
        /// </summary>
        /// <param name="hour">小时</param>
        /// <param name="minute">分钟</param>
        /// <param name="accessControl">门禁和考勤时段</param>
        /// <param name="validityPeriod">是否启用有效期</param>
        /// <param name="useUserGroupACTZ">启用用户组时区</param>
        /// <param name="useUserGroupVM">启用用户验证组</param>
        /// <returns>创建完成的用户有效期时间数据</returns>
        internal static byte[] CreateValidTime(int hour, int minute, int accessControl, int validityPeriod, int useUserGroupACTZ, int useUserGroupVM)
        {

            // Bits 0-4 hold the hour (unmasked) and bits 5-10 the minute. Bits 11-12 hold access
            // control (0-3), bit 13 the validity flag, bit 14 the user-group time zone flag and
            // bit 15 the user-group verify flag. Example: 08:30 with the other fields 0 gives 8 |
            // 960 = 968.
            return BitConverter.GetBytes((ushort)(hour | (minute << 5 & 2016) | ((accessControl << 11) & 6144) | (validityPeriod << 13 & 8192) | (useUserGroupACTZ << 14 & 16384) | (useUserGroupVM << 15 & 32768)));
        }

        /// <summary>
        /// 创建用户失效期数据格式
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="day">日</param>
        /// <returns>创建完成的用户失效期数据</returns>
        internal static byte[] CreateInvalidDate(int year, int month, int day)
        {
            // Same 16-bit layout as CreateValidDate, decoded by ReadInvalidYear, ReadInvalidMonth
            // and ReadInvalidDay.
            return BitConverter.GetBytes((ushort)((year - 2000) | (month << 7 & 1920) | (day << 11 & 63488)));
        }

        /// <summary>
        /// 创建用户失效期时间格式
        /// </summary>
        /// <param name="hour">小时</param>
        /// <param name="minute">分钟</param>
        /// <param name="department">部门属性</param>
        /// <returns>创建完成的用户失效期时间数据</returns>
        internal static byte[] CreateInvalidTime(int hour, int minute, int department)
        {
            // Uses the same hour and minute bits as CreateValidTime, but bits 11-15 hold the
            // department (0-31) in place of the flags. ReadDepartment takes it back out.
            return BitConverter.GetBytes((ushort)((hour | (minute << 5 & 2016) | (department << 11 & 63488))));
        }

        /// <summary>
        /// 读取用户启用标志
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回数据</returns>
        internal static bool ReadEnable(ushort data)
        {
            // Bit 0 of the word built by CreateUserFlag.
            return (ushort)(data & 1) == 1;
        }

        /// <summary>
        /// 读取权限
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadPrivilege(ushort data)
        {
            // Bits 1-5 shifted down, giving 0-31. Example: 197 & 62 = 4, so privilege 2.
            return (data & 62) >> 1;
        }

        /// <summary>
        /// 读取用户组
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回数据</returns>
        internal static int ReadUserGroup(ushort data)
        {
            // Bits 6-15 shifted down. Example: 197 & 0xFFC0 = 192, so group 3.
            return (data & 65472) >> 6;
        }

        /// <summary>
        /// 读取时区
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadAccessTimeZone(ushort data)
        {
            // Low byte of the word from CreateAccessAttData.
            return data & 255;
        }

        /// <summary>
        /// 读取考勤状态
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadAttType(ushort data)
        {
            // High byte of the same word, 0-255.
            return (data & 65280) >> 8;
        }

        /// <summary>
        /// 读取年份
        /// </summary>
        /// <param name="data">数据年月日</param>
        /// <returns>返回读取年份的数据</returns>
        internal static int ReadValidYear(ushort data)
        {
            // Adds back the 2000 that CreateValidDate subtracts, giving 2000-2127. Example: 31128
            // & 127 = 24, so 2024.
            return (data & 127) + 2000;
        }

        /// <summary>
        /// 读取月份
        /// </summary>
        /// <param name="data">数据年月日</param>
        /// <returns>返回读取月份的数据</returns>
        internal static int ReadValidMonth(ushort data)
        {
            // Example: 31128 & 1920 = 384, and 384 >> 7 = 3.
            return (data & 1920) >> 7;
        }

        /// <summary>
        /// 读取日期
        /// </summary>
        /// <param name="data">数据年月日</param>
        /// <returns>返回读取日期的数据</returns>
        internal static int ReadValidDay(ushort data)
        {
            // Example: 31128 & 63488 = 30720, and 30720 >> 11 = 15.
            return (data & 63488) >> 11;
        }

        /// <summary>
        /// 读取小时
        /// </summary>
        /// <param name="data">数据时分</param>
        /// <returns>返回读取小时的数据</returns>
        internal static int ReadValidHour(ushort data)
        {
            // Low five bits, so 0-31. Example: 968 & 31 = 8.
            return data & 31;
        }

        /// <summary>
        /// 读取分钟
        /// </summary>
        /// <param name="data">数据时分</param>
        /// <returns>返回读取分钟的数据</returns>
        internal static int ReadValidMinute(ushort data)
        {
            // Example: 968 & 2016 = 960, and 960 >> 5 = 30.
            return (data & 2016) >> 5;
        }

        /// <summary>
        /// 读取门禁时区
        /// </summary>
        /// <param name="data">数据前半段信息</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadAccessControl(ushort data)
        {
            // Bits 11-12, so the result is 0-3.
            return (data & 6144) >> 11;
        }

        /// <summary>
        /// 用户有效期 是否为有效期
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回数据</returns>
        internal static int ReadValidityPeriod(ushort data)
        {
            // This method and the two below each return one bit, 0 or 1; the parsers compare the
            // result with 1 to get a bool.
            return (data & 8192) >> 13;
        }

        /// <summary>
        /// 启用用户组时区
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadUseUserGroupACTZ(ushort data)
        {
            return (data & 16384) >> 14;
        }


        /// <summary>
        /// 启用用户验证组
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadUseUserGroupVM(ushort data)
        {
            return (data & 32768) >> 15;
        }

        /// <summary>
        /// 读取年份
        /// </summary>
        /// <param name="data">数据年月日</param>
        /// <returns>返回读取年份的数据</returns>
        internal static int ReadInvalidYear(ushort data)
        {
            // These ReadInvalid* methods decode the same layout as their ReadValid* counterparts,
            // applied to the words from CreateInvalidDate and CreateInvalidTime.
            return (data & 127) + 2000;
        }

        /// <summary>
        /// 读取月份
        /// </summary>
        /// <param name="data">数据年月日</param>
        /// <returns>返回读取月份的数据</returns>
        internal static int ReadInvalidMonth(ushort data)
        {
            return (data & 1920) >> 7;
        }


        /// <summary>
        /// 读取日期
        /// </summary>
        /// <param name="data">数据年月日</param>
        /// <returns>返回读取日期的数据</returns>
        internal static int ReadInvalidDay(ushort data)
        {
            return (data & 63488) >> 11;
        }


        /// <summary>
        /// 读取小时
        /// </summary>
        /// <param name="data">数据时分</param>
        /// <returns>返回读取小时的数据</returns>
        internal static int ReadInvalidHour(ushort data)
        {
            return data & 31;
        }


        /// <summary>
        /// 读取分钟
        /// </summary>
        /// <param name="data">数据时分</param>
        /// <returns>返回读取分钟的数据</returns>
        internal static int ReadInvalidMinute(ushort data)
        {
            return (data & 2016) >> 5;
        }


        /// <summary>
        /// 读取部门属性
        /// </summary>
        /// <param name="data">时分部门</param>
        /// <returns>返回读取的数据</returns>
        internal static int ReadDepartment(ushort data)
        {
            // Bits 11-15 of the word from CreateInvalidTime, so 0-31.
            return (data & 63488) >> 11;
        }
        /// <summary>
        /// HID卡号年解析
        /// </summary>
        internal static int ReadHidYear(ulong data)
        {
            // The ReadHid* methods split one 64-bit value. Bits 0-6 hold the year offset, 7-10 the
            // month, 11-15 the day, 16-19 the hour, 20-24 the minute, 25-31 the time zone and 32
            // the enable flag. Bits 33-46 hold the password, 47-51 the distance, 52-57 the inner
            // value and 58-63 the outer value.
            return (int)(data & 127UL) + 2000;
        }

        /// <summary>
        /// HID卡号月解析
        /// </summary>     
        internal static int ReadHidMonth(ulong data)
        {
            return (int)(data >> 7 & 15UL);
        }

        /// <summary>
        /// HID卡号日解析
        /// </summary>    
        internal static int ReadHidDay(ulong data)
        {
            return (int)(data >> 11 & 31UL);
        }

        /// <summary>
        /// HID卡号时解析
        /// </summary>     
        internal static int ReadHidHour(ulong data)
        {
            // Four bits are kept, so the result is 0-15.
            return (int)(data >> 16 & 15UL);
        }

        /// <summary>
        /// HID卡号分解析
        /// </summary>     
        internal static int ReadHidMinute(ulong data)
        {
            return (int)(data >> 20 & 31UL);
        }

        /// <summary>
        /// HID卡验证时区解析
        /// </summary>  
        internal static int ReadHidTimeZone(ulong data)
        {
            return (int)(data >> 25 & 127UL);
        }

        /// <summary>
        /// HID 是否启用解析
        /// </summary>  
        internal static int ReadHidEnable(ulong data)
        {
            return (int)(data >> 32 & 1UL);
        }

        /// <summary>
        /// HID密码解析
        /// </summary> 
        internal static int ReadHidPassword(ulong data)
        {
            // Fourteen bits, so 0-16383.
            return (int)(data >> 33 & 16383UL);
        }

        /// <summary>
        /// HIDEM_ID的距离解析
        /// </summary> 
        internal static int ReadHidDistance(ulong data)
        {
            return (int)(data >> 47 & 31UL);
        }

        /// <summary>
        /// HIDEM_ID的内部解析
        /// </summary> 
        internal static int ReadHidInner(ulong data)
        {
            return (int)(data >> 52 & 63UL);
        }

        /// <summary>
        /// HIDEM_ID的外部解析
        /// </summary> 
        internal static int ReadHidOuter(ulong data)
        {
            // After a shift of 58 only six bits remain, so the mask keeps exactly bits 58-63.
            return (int)(data >> 58 & 63UL);
        }


        /// <summary>
        /// 创建吸收时间有效期的格式
        /// </summary>
        internal static byte[] CreateAbsorbDate(int year, int month, int day)
        {
            // Same layout as CreateValidDate. It also matches the low 16 bits that ReadHidYear,
            // ReadHidMonth and ReadHidDay decode.
            return BitConverter.GetBytes((ushort)((year - 2000) | (month << 7 & 1920) | (day << 11 & 63488)));
        }

        /// <summary>
        /// 创建时间控制格式
        /// </summary>
        internal static byte[] CreateTimeControl(int low, int middle, int high)
        {
            // Bits 0-3 hold low (unmasked), bits 4-8 middle and bits 9-15 high. Shifted up by 16,
            // these are the spans ReadHidHour, ReadHidMinute and ReadHidTimeZone read: bits 16-19,
            // 20-24 and 25-31. Example: 8, 30, 2 gives 8 | 480 | 1024 = 1512.
            return BitConverter.GetBytes((ushort)((low | (middle << 4 & 496)) | (high << 9 & 65024)));
        }

        /// <summary>
        /// 创建HID启用、密码、距离、内部及外部数据格式
        /// </summary>
        internal static byte[] CreateHidHighData(int enable, int password, int distance, int inner, int outer)
        {
            // Builds the upper 32 bits of the HID value: bit 0 enable, bits 1-14 password, bits
            // 15-19 distance, bits 20-25 inner and bits 26-31 outer. The ReadHid* methods find
            // these at bits 32, 33-46, 47-51, 52-57 and 58-63. The outer term is masked with a
            // long, so it is computed in 64 bits before the casts.
            return BitConverter.GetBytes((uint)(enable | (password << 1 & 32766) | (distance << 15 & 1015808) | (inner << 20 & 66060288) | (int)(outer << 26 & 4227858432L)));
        }


        /// <summary>        	
        /// 打包Zd2911用户信息
        /// </summary>
        /// <param name="user">打包用户信息</param>
        /// <returns> 返回的5096个字节的包含各个数据的字节</returns>
        internal static byte[] PackUserInfo(User user)
        {
            // camptage is the write offset into User_data. initcount numbers this user's
            // registered fingers from 1.
            int camptage = 0;
            int initcount = 0;

            // 分配指纹模板内容字节串，并将Zd2911第一枚指纹模板打包
            byte[] Fingerprint = new byte[4980];
            // Layout of the 5096 bytes: DIN 0-7, finger indexes 8-27, password 28-35, card 36-39,
            // name 40-63, comment 64-99, flag words 100-111, Res 112-115 and templates 116-5095.
            // These offsets assume the 8-byte DIN and 4-byte Res that ParseUserInfo reads.
            byte[] User_data = new byte[5096];
            byte[] DIN = BitConverter.GetBytes(user.DIN);
            Array.Copy(DIN, 0, User_data, camptage, DIN.Length);					// 用户din打包
            camptage += DIN.Length;

            // Only the first enroll is packed. An empty Enrolls list throws
            // ArgumentOutOfRangeException.
            Enroll e = user.Enrolls[0];
            byte[] Enroll_Type = new byte[20];
            for (int i = 0; i < 10; i++)												//10指纹模板索引打包
            {
                if (Zd2911Utils.BitCheck((int)e.EnrollType, i) != 0)
                {
                    // A set finger bit i stores the next 1-based count in slot i, and its template
                    // is copied to the same slot position, i * 498, in the template area. Example:
                    // fingers 0 and 3 give slot 0 = 1 and slot 3 = 2, with templates at offsets 0
                    // and 1494. e.Fingerprint must hold at least (i + 1) * 498 bytes for every set
                    // bit.
                    byte[] index = BitConverter.GetBytes((ushort)(initcount + 1));
                    Array.Copy(index, 0, Enroll_Type, i * 2, index.Length);
                    Array.Copy(e.Fingerprint, i * 0x1F2, Fingerprint, i * 0x1F2, 0x1F2);
                    initcount++;
                }
            }
            Array.Copy(Enroll_Type, 0, User_data, camptage, Enroll_Type.Length);	// 类型打包
            camptage += Enroll_Type.Length;

            //密码注册模板打包
            byte[] pw = new byte[8];
            if (Zd2911Utils.BitCheck((int)e.EnrollType, PasswordBit) != 0)
            {
                // The password goes into a zeroed 8-byte field, so shorter passwords are NUL
                // padded. A password longer than eight ASCII characters makes Array.Copy throw
                // ArgumentException.
                byte[] temp = Encoding.ASCII.GetBytes(e.Password);
                Array.Copy(temp, 0, pw, 0, temp.Length);
            }
            Array.Copy(pw, 0, User_data, camptage, pw.Length);						// 密码打包
            camptage += pw.Length;

            //卡号注册模板打包
            byte[] card = new byte[4];
            // If the card bit is clear or CardID is empty, the field stays four zero bytes.
            // Otherwise CardID must be decimal text within UInt32 range, or Convert.ToUInt32
            // throws.
            if (Zd2911Utils.BitCheck((int)e.EnrollType, CardBit) != 0 && !string.IsNullOrEmpty(e.CardID))
            {
                card = BitConverter.GetBytes(Convert.ToUInt32(e.CardID));
            }
            Array.Copy(card, 0, User_data, camptage, card.Length);					// 卡号打包
            camptage += card.Length;

            // 用户姓名打包
            byte[] name = new byte[24];
            if (!string.IsNullOrEmpty(user.UserName))
            {
                // At two bytes per character the name holds at most 12 characters, and a longer
                // name makes Array.Copy throw ArgumentException. The comment field below follows
                // the same rule at 18 characters.
                byte[] temp = Encoding.Unicode.GetBytes(user.UserName);
                Array.Copy(temp, 0, name, 0, temp.Length);
            }
            Array.Copy(name, 0, User_data, camptage, name.Length);					// 姓名打包
            camptage += name.Length;

            // 用户备注打包                          
            byte[] beizhu = new byte[36];
            if (!string.IsNullOrEmpty(user.Comment))
            {
                byte[] temp = Encoding.Unicode.GetBytes(user.Comment);
                Array.Copy(temp, 0, beizhu, 0, temp.Length);
            }
            Array.Copy(beizhu, 0, User_data, camptage, beizhu.Length);				// 备注打包
            camptage += beizhu.Length;                                               

            // The 12 flag bytes are six 16-bit words at offsets 0, 2, 4, 6, 8 and 10, built by the
            // Create* helpers. ParseUserInfo and ParseUserInfoEx decode them in the same order.
            byte[] other = new byte[12];

            //用户标志及数据打包
            byte[] temp2 = CreateUserFlag(user.Enable ? 1 : 0, user.Privilege, user.UserGroup);
            Array.Copy(temp2, 0, other, 0, temp2.Length);
            //用户访问情况及数据打包
            temp2 = CreateAccessAttData(user.AccessTimeZone, user.AttType);
            Array.Copy(temp2, 0, other, 2, temp2.Length);
            //用户时间和权限打包
            temp2 = CreateValidDate(user.ValidDate.Year, user.ValidDate.Month, user.ValidDate.Day);
            Array.Copy(temp2, 0, other, 4, temp2.Length);
            temp2 = CreateValidTime(user.ValidDate.Hour, user.ValidDate.Minute, user.AccessControl, user.ValidityPeriod ? 1 : 0, user.UseUserGroupACTZ ? 1 : 0, user.UseUserGroupVM ? 1 : 0);
            Array.Copy(temp2, 0, other, 6, temp2.Length);
            temp2 = CreateInvalidDate(user.InvalidDate.Year, user.InvalidDate.Month, user.InvalidDate.Day);
            Array.Copy(temp2, 0, other, 8, temp2.Length);
            temp2 = CreateInvalidTime(user.InvalidDate.Hour, user.InvalidDate.Minute, user.Department);
            Array.Copy(temp2, 0, other, 10, temp2.Length);
            Array.Copy(other, 0, User_data, camptage, other.Length);				
            camptage += other.Length;

            //保留字节的打包
            byte[] temp3 = BitConverter.GetBytes(user.Res);
            // camptage advances by a fixed 4 whatever the length of temp3, so the template area
            // always starts at offset 116.
            Array.Copy(temp3, 0, User_data, camptage, temp3.Length);
            camptage += 4;


            // 打包Zd2911用户的指纹模板内容
            Array.Copy(Fingerprint, 0, User_data, camptage, Fingerprint.Length);	// 指纹打包

            // The whole template area is copied, so unregistered fingers remain zero bytes in the
            // result.
            return User_data;
        }

        /// <summary>
        /// 打包Zd2911用户信息 只打包数据不打包指纹
        /// </summary>
        /// <param name="user">打包用户信息</param>
        /// <returns>数据信息</returns>
        internal static byte[] PackUserInfoEx(User user)
        {
            int camptage = 0;

            byte[] DIN = BitConverter.GetBytes(user.DIN);
            // Holds the 8-byte DIN followed by the same 12 flag bytes PackUserInfo writes; enroll,
            // name, comment and template data are left out. ParseUserInfoEx reads those 12 flag
            // bytes on their own, without the DIN.
            byte[] result = new byte[20];
            Array.Copy(DIN, 0, result, camptage, DIN.Length);
            camptage += DIN.Length;

            byte[] other = new byte[12];

            //用户标志及数据打包
            byte[] temp2 = CreateUserFlag(user.Enable ? 1 : 0, user.Privilege, user.UserGroup);
            Array.Copy(temp2, 0, other, 0, temp2.Length);
            //用户访问情况及数据打包
            temp2 = CreateAccessAttData(user.AccessTimeZone, user.AttType);
            Array.Copy(temp2, 0, other, 2, temp2.Length);
            //用户时间和权限打包
            temp2 = CreateValidDate(user.ValidDate.Year, user.ValidDate.Month, user.ValidDate.Day);
            Array.Copy(temp2, 0, other, 4, temp2.Length);
            temp2 = CreateValidTime(user.ValidDate.Hour, user.ValidDate.Minute, user.AccessControl, user.ValidityPeriod ? 1 : 0, user.UseUserGroupACTZ ? 1 : 0, user.UseUserGroupVM ? 1 : 0);
            Array.Copy(temp2, 0, other, 6, temp2.Length);
            temp2 = CreateInvalidDate(user.InvalidDate.Year, user.InvalidDate.Month, user.InvalidDate.Day);
            Array.Copy(temp2, 0, other, 8, temp2.Length);
            temp2 = CreateInvalidTime(user.InvalidDate.Hour, user.InvalidDate.Minute, user.Department);
            Array.Copy(temp2, 0, other, 10, temp2.Length);
            Array.Copy(other, 0, result, camptage, other.Length);

            return result;
        }

        /// <summary>
        /// 重新构建用户信息
        /// </summary>
        /// <param name="data">旧的数据</param>
        /// <param name="user">新的数据</param>
        /// <returns></returns>
        internal static bool ParseUserInfo(byte[] data, ref User user)
        {
            int camptage = 0;
            int i;
            int checkuserSum = 0;
            int e; //enrolltype
            Enroll enroll = new Enroll();

            // Sums bytes 0-7 (the DIN) and 40 to the end, skipping the index, password and card
            // fields. Bytes are never negative and 5096 × 255 fits an int, so the sum is zero only
            // when every one of those bytes is zero.
            for (i = 0; i < 8; i++)
            {
                checkuserSum += data[i];

            }
            for (i = 40; i < data.Length; i++)
            {
                checkuserSum += data[i];
            }

            if (checkuserSum == 0)//确认为卡号用户
            {
                // Such a record is taken to carry only a card. The caller's user is replaced with
                // a new User whose single enroll has CardID from bytes 36-39; DIN, name, comment,
                // flags and EnrollType are not set.
                user = new User();

                enroll.CardID = BitConverter.ToUInt32(data, 36).ToString();

                user.Enrolls = new List<Enroll>();
                user.Enrolls.Add(enroll);

                return true;
            }

            e = 0;

            // From here the fields are read in the order PackUserInfo writes them, so data must
            // hold at least 116 bytes.
            user.DIN = BitConverter.ToUInt64(data, 0);
            camptage = 8;
            byte[] Enroll_Type = new byte[20];
            Array.Copy(data, camptage, Enroll_Type, 0, Enroll_Type.Length);
            ushort[] temp = new ushort[10];
            for (i = 0; i < 10; i++)					// 当前用户的指纹模板类型索引
            {
                // Each non-zero slot marks that finger as registered in e through
                // Zd2911Utils.SetBit. The slot values themselves are not kept, because in a
                // 5096-byte record the templates sit at fixed slot positions.
                temp[i] = BitConverter.ToUInt16(Enroll_Type, i * 2);
                if (temp[i] != 0)
                    e = Zd2911Utils.SetBit(e, i); // 设置e
            }

            camptage += Enroll_Type.Length;

            enroll.DIN = user.DIN;
            // A field counts as present when its first byte is non-zero. Its 8 bytes are then
            // decoded and the NUL padding removed.
            if (data[camptage] != 0)						// 当前用户密码
            {
                enroll.Password = Encoding.ASCII.GetString(data, camptage, 8).Replace("\0", "");
                e = Zd2911Utils.SetBit(e, PasswordBit); //设置e
            }
            camptage += 8;

            // A card value of zero is read as no card, so card number 0 cannot be represented.
            uint cardid = BitConverter.ToUInt32(data, camptage);			//  用户卡号
            if (cardid != 0)
            {
                enroll.CardID = cardid.ToString();
                e = Zd2911Utils.SetBit(e, CardBit);
            }
            camptage += 4;

            // EnrollType now has bits 0-9 set for fingers with a non-zero slot, bit 10 for a
            // password and bit 11 for a card.
            enroll.EnrollType = (EnrollType)e;

            if (data[camptage] != 0)
            {
                // Name and comment are decoded as UTF-16 over the whole field, with only the NUL
                // padding removed. If the first byte is zero, the property keeps whatever value
                // the caller's user already held.
                user.UserName = Encoding.Unicode.GetString(data, camptage, 24).Replace("\0", "");
            }
            camptage += 24;

            if (data[camptage] != 0)
            {
                user.Comment = Encoding.Unicode.GetString(data, camptage, 36).Replace("\0", "");
            }
            camptage += 36;

            byte[] other = new byte[12];
            Array.Copy(data, camptage, other, 0, other.Length);

            ushort a_B0;
            // Each flag word is read in machine byte order and split with the Read* helpers, in
            // the same order PackUserInfo builds them.
            a_B0 = BitConverter.ToUInt16(other, 0);
            user.Enable = ReadEnable(a_B0);				// 读取用户登陆标志
            user.Privilege = ReadPrivilege(a_B0);			// 读取用户帐户权限
            user.UserGroup = ReadUserGroup(a_B0);			// 读取用户所在群组

            ushort a_B21;
            a_B21 = BitConverter.ToUInt16(other, 2);
            user.AccessTimeZone = ReadAccessTimeZone(a_B21);	// 读取门禁时区
            user.AttType = ReadAttType(a_B21);			// 用户考勤属性

            ushort a_B41;
            a_B41 = BitConverter.ToUInt16(other, 4);
            int ValidY = ReadValidYear(a_B41);				// 读取年
            int ValidM = ReadValidMonth(a_B41);				// 读取月
            int ValidD = ReadValidDay(a_B41);				// 读取日

            ushort a_B62;
            a_B62 = BitConverter.ToUInt16(other, 6);
            int ValidHH = ReadValidHour(a_B62);			// 读取时
            int ValidMM = ReadValidMinute(a_B62);			// 读取分

            // There is no try here. A stored month or day of 0, or any other impossible date,
            // makes the DateTime constructor throw ArgumentOutOfRangeException out of this method,
            // whereas LoadAllUserEnrollDataFromDB ignores such errors.
            user.ValidDate = new DateTime(ValidY, ValidM, ValidD, ValidHH, ValidMM, 0);

            user.AccessControl = ReadAccessControl(a_B62);		// 门禁和考勤时段

            user.ValidityPeriod = ReadValidityPeriod(a_B62) == 1;		// 有效期
            user.UseUserGroupACTZ = ReadUseUserGroupACTZ(a_B62) == 1;
            user.UseUserGroupVM = ReadUseUserGroupVM(a_B62) == 1;

            ushort a_B83;
            a_B83 = BitConverter.ToUInt16(other, 8);
            int InvalidY = ReadInvalidYear(a_B83);		// 读取年
            int InvalidM = ReadInvalidMonth(a_B83);		// 读取月
            int InvalidD = ReadInvalidDay(a_B83);		// 读取日

            ushort a_B104;
            a_B104 = BitConverter.ToUInt16(other, 10);
            int InvalidHH = ReadInvalidHour(a_B104);	// 读取时
            int InvalidMM = ReadInvalidMinute(a_B104);	// 读取分

            user.InvalidDate = new DateTime(InvalidY, InvalidM, InvalidD, InvalidHH, InvalidMM, 0);

            user.Department = ReadDepartment(a_B104);	// 读取部门属性

            camptage += other.Length;

            //读取用户保留字节
            byte[] res = new byte[4];
            Array.Copy(data, camptage, res, 0, res.Length);
            user.Res = BitConverter.ToUInt32(res, 0);
            
            camptage += 4;

            byte[] fp;

            //读取指纹并检验和
            if (data.Length == 5096)
            {
                
                // Templates are read only from a full 5096-byte record; a shorter record leaves
                // Fingerprint unset. Each of the ten 498-byte blocks must pass IsChecksumValid,
                // and unused all-zero blocks pass.
                fp = new byte[4980];
                Array.Copy(data, camptage, fp, 0, fp.Length);

                foreach (byte[] fptemp in SplitBytes(fp, 498))
                {
                    if (!IsChecksumValid(fptemp))
                    {
                        // Returning false here leaves user partly filled: DIN, name, comment and
                        // flag fields are already set, but Enrolls has not yet been replaced.
                        return false;
                    }
                }
                // The whole 4980-byte area is kept, with each template at its finger's slot
                // position, i * 498.
                enroll.Fingerprint = fp;                 //把指纹付给enroll
            }

            // Enrolls is replaced by a new list holding only this enroll.
            user.Enrolls = new List<Enroll>();
            user.Enrolls.Add(enroll);

            return true;
        }

        /// <summary>
        /// 重新构建用户信息,只有用户数据，指纹数据在读取下面一整块指纹数据       
        /// </summary>
        /// <param name="data">用户数据字节</param>
        /// <param name="user">用户数据</param>
        /// <returns></returns>
        internal static bool ParseUserInfoEx(byte[] data, ref User user)
        {
            // Accepts exactly the 12 flag bytes; any other length returns false before user is
            // touched. As in ParseUserInfo, an impossible stored date makes the DateTime
            // constructors below throw ArgumentOutOfRangeException.
            if (data.Length != 12)
                return false;

            byte[] other = data;

            ushort A_B0;
            A_B0 = BitConverter.ToUInt16(other, 0);
            user.Enable = ReadEnable(A_B0);				// 读取用户登陆标志
            user.Privilege = ReadPrivilege(A_B0);			// 读取用户帐户权限
            user.UserGroup = ReadUserGroup(A_B0);			// 读取用户所在群组

            ushort A_B21;
            A_B21 = BitConverter.ToUInt16(other, 2);
            user.AccessTimeZone = ReadAccessTimeZone(A_B21);	// 读取门禁时区
            user.AttType = ReadAttType(A_B21);			// 用户考勤属性

            ushort A_B41;
            A_B41 = BitConverter.ToUInt16(other, 4);
            int ValidY = ReadValidYear(A_B41);				// 读取年
            int ValidM = ReadValidMonth(A_B41);				// 读取月
            int ValidD = ReadValidDay(A_B41);				// 读取日

            ushort A_B62;
            A_B62 = BitConverter.ToUInt16(other, 6);
            int ValidHH = ReadValidHour(A_B62);			// 读取时
            int ValidMM = ReadValidMinute(A_B62);			// 读取分

            user.ValidDate = new DateTime(ValidY, ValidM, ValidD, ValidHH, ValidMM, 0);

            user.AccessControl = ReadAccessControl(A_B62);		// 门禁和考勤时段

            user.ValidityPeriod = ReadValidityPeriod(A_B62) == 1;		// 有效期
            user.UseUserGroupACTZ = ReadUseUserGroupACTZ(A_B62) == 1;
            user.UseUserGroupVM = ReadUseUserGroupVM(A_B62) == 1;

            ushort A_B83;
            A_B83 = BitConverter.ToUInt16(other, 8);
            int InvalidY = ReadInvalidYear(A_B83);		// 读取年
            int InvalidM = ReadInvalidMonth(A_B83);		// 读取月
            int InvalidD = ReadInvalidDay(A_B83);		// 读取日

            ushort A_B104;
            A_B104 = BitConverter.ToUInt16(other, 10);
            int InvalidHH = ReadInvalidHour(A_B104);	// 读取时
            int InvalidMM = ReadInvalidMinute(A_B104);	// 读取分

            user.InvalidDate = new DateTime(InvalidY, InvalidM, InvalidD, InvalidHH, InvalidMM, 0);
            user.Department = ReadDepartment(A_B104);	// 读取部门属性

            return true;
        }

        /// <summary>
        /// 把用户注册数据保存到文件
        /// </summary>
        /// <param name="fileName">存储文件的路径</param>
        /// <param name="userList">对应存储的数据结构</param>
        public static bool SaveAllUserEnrollDataAsDB(string fileName, List<User> userList)
        {
            FileStream dbfile = null;
            BinaryWriter bw = null;
            bool returnValue = false;

            try
            {
                // fingerCount runs across all users, so each index slot is a position in the
                // single template block written after every record. PackUserInfo, by contrast,
                // counts per user.
                int fingerCount = 0;
                // An empty list returns false before the file is created or truncated.
                if (userList.Count == 0)
                {
                    return false;
                }

                // FileMode.Create overwrites any existing file.
                dbfile = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                bw = new BinaryWriter(dbfile);
                bw.Seek(0, SeekOrigin.Begin);
                // Header: bytes 0-3 hold the marker, bytes 4-7 the user count, and bytes 8-19 stay
                // zero.
                byte[] fileHead = new byte[20];

                byte[] flag = BitConverter.GetBytes(EnrollDataVersion);
                Array.Copy(flag, 0, fileHead, 0, flag.Length);
                byte[] userCountBytes = BitConverter.GetBytes(userList.Count);
                Array.Copy(userCountBytes, 0, fileHead, flag.Length, userCountBytes.Length);

                bw.Write(fileHead);
                // All 116-byte records are collected in one buffer and written together right
                // after the header.
                byte[] userList_S = new byte[UserDataSize * userList.Count];
                List<byte[]> fingerList = new List<byte[]>();
                int i = 0;

                foreach (User u in userList)
                {
                    // Only 112 bytes of each record are filled. Bytes 112-115, where PackUserInfo
                    // puts Res, stay zero.
                    byte[] userbyte = new byte[116];   //单个用户大小
                    byte[] DIN = BitConverter.GetBytes(u.DIN);
                    Array.Copy(DIN, 0, userbyte, 0, DIN.Length);

                    Enroll e = u.Enrolls[0];
                    byte[] eType = new byte[20];

                    for (int j = 0; j < 10; j++)
                    {
                        if (Zd2911Utils.BitCheck((int)e.EnrollType, j) != 0)
                        {
                            // Example: user A with fingers 0 and 1 gets indexes 1 and 2, then user
                            // B with finger 5 gets index 3. The template block then holds A0, A1,
                            // B5 in that order.
                            byte[] index = BitConverter.GetBytes((ushort)(fingerCount + 1));
                            Array.Copy(index, 0, eType, j * 2, index.Length);
                            // Each template is copied from its slot position, j * 498, in
                            // e.Fingerprint, so that array must cover every set finger.
                            byte[] fp = new byte[0x1F2];
                            Array.Copy(e.Fingerprint, j * 0x1F2, fp, 0, 0x1F2);
                            fingerList.Add(fp);
                            fingerCount++;
                        }
                    }
                    Array.Copy(eType, 0, userbyte, DIN.Length, eType.Length);  // 类型打包
                   
                    // 密码注册模板打包
                    byte[] pw = new byte[8];
                    if (Zd2911Utils.BitCheck((int)e.EnrollType, PasswordBit) != 0)
                    {
                        byte[] temp = Encoding.ASCII.GetBytes(e.Password);
                        Array.Copy(temp, 0, pw, 0, temp.Length);
                    }
                    Array.Copy(pw, 0, userbyte, DIN.Length + eType.Length, pw.Length);						// 密码打包
                    // 卡号注册模板打包
                    byte[] card = new byte[4];
                    // Unlike PackUserInfo, CardID is not checked for emptiness here. A null string
                    // converts to 0, while an empty or non-numeric string throws FormatException.
                    if (Zd2911Utils.BitCheck((int)e.EnrollType, CardBit) != 0)
                    {
                        card = BitConverter.GetBytes(Convert.ToUInt32(e.CardID));
                    }
                    Array.Copy(card, 0, userbyte, DIN.Length + eType.Length + pw.Length, card.Length);		
                    // 用户姓名打包
                    byte[] name = new byte[24];
                    if (!string.IsNullOrEmpty(u.UserName))
                    {

                        // The same size limits as in PackUserInfo apply: 12 characters for the
                        // name and 18 for the comment, or Array.Copy throws.
                        byte[] temp = Encoding.Unicode.GetBytes(u.UserName);
                        Array.Copy(temp, 0, name, 0, temp.Length);
                    }
                    Array.Copy(name, 0, userbyte, DIN.Length + eType.Length + pw.Length + card.Length, name.Length);	// 姓名打包
                    // 用户备注打包
                    byte[] beizhu = new byte[36];
                    if (!string.IsNullOrEmpty(u.Comment))
                    {
                        byte[] temp = Encoding.Unicode.GetBytes(u.Comment);
                        Array.Copy(temp, 0, beizhu, 0, temp.Length);
                    }
                    Array.Copy(beizhu, 0, userbyte, DIN.Length + eType.Length + pw.Length + card.Length + name.Length, beizhu.Length);			// 备注打包
                    //时间信息打包
                    
                    byte[] other = new byte[12];

                    //用户标志及数据打包
                    byte[] temp2 = CreateUserFlag(u.Enable ? 1 : 0, u.Privilege, u.UserGroup);
                    Array.Copy(temp2, 0, other, 0, temp2.Length);
                    //用户访问情况及数据打包
                    temp2 = CreateAccessAttData(u.AccessTimeZone, u.AttType);
                    Array.Copy(temp2, 0, other, 2, temp2.Length);
                    //用户时间和权限打包
                    temp2 = CreateValidDate(u.ValidDate.Year, u.ValidDate.Month, u.ValidDate.Day);
                    Array.Copy(temp2, 0, other, 4, temp2.Length);
                    temp2 = CreateValidTime(u.ValidDate.Hour, u.ValidDate.Minute, u.AccessControl, u.ValidityPeriod ? 1 : 0, u.UseUserGroupACTZ ? 1 : 0, u.UseUserGroupVM ? 1 : 0);
                    Array.Copy(temp2, 0, other, 6, temp2.Length);
                    temp2 = CreateInvalidDate(u.InvalidDate.Year, u.InvalidDate.Month, u.InvalidDate.Day);
                    Array.Copy(temp2, 0, other, 8, temp2.Length);
                    temp2 = CreateInvalidTime(u.InvalidDate.Hour, u.InvalidDate.Minute, u.Department);
                    Array.Copy(temp2, 0, other, 10, temp2.Length);
                                   

                    // The offset is the sum of the field lengths, 8 + 20 + 8 + 4 + 24 + 36 = 100,
                    // where the flag words begin.
                    Array.Copy(other, 0, userbyte, DIN.Length + eType.Length + pw.Length + card.Length + name.Length + beizhu.Length, other.Length);

                    // Record i lands at i * 116 in the combined buffer.
                    Array.Copy(userbyte, 0, userList_S, i * userbyte.Length, userbyte.Length);

                    i++;
                }
                bw.Write(userList_S);

                int fingerPos = 0;                
                // Templates are concatenated in the order they were collected, which matches the
                // 1-based indexes stored in the records.
                byte[] fingerData = new byte[0x1F2 * fingerList.Count];
                foreach (byte[] fp in fingerList)
                {
                    Array.Copy(fp, 0, fingerData, fingerPos * 0x1F2, fp.Length);

                    fingerPos++;
                }
                bw.Write(fingerData);

                returnValue = true;                                
            }
            catch (Exception e)
            {
                returnValue = false;
                // Any failure is rethrown after the finally block closes the writer and stream, so
                // the caller gets the exception rather than false.
                throw e;
            }
            finally
            {
                if (bw != null)
                {
                    // Closing the writer also closes dbfile; the later Close on the stream has no
                    // further effect.
                    bw.Flush();
                    bw.Close();
                }

                if (dbfile != null)
                {
                    dbfile.Close();
                }
            }

            return returnValue;

        }

        /// <summary>
        /// 从文件里读取用户注册数据，再存储到一个数据结构
        /// </summary>
        /// <param name="fileName">存储文件的路径</param>
        /// <param name="userList">对应存储的数据格式</param>
        public static bool LoadAllUserEnrollDataFromDB(string fileName, ref List<User> userList)
        {
            // Keeps each user's ten index slots, so templates can be attached once the whole
            // record block has been read and the template block reached.
            Dictionary<User, ushort[]> dic = new Dictionary<User, ushort[]>();

            // The reader is disposed on every return and on exceptions. A missing file throws
            // FileNotFoundException from the FileStream constructor.
            using (BinaryReader br = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
            {
                try
                {
                    // ReadBytes returns fewer bytes at the end of the file. Only a completely
                    // empty result is rejected; a header shorter than 8 bytes throws when it is
                    // decoded below.
                    byte[] fileHead = br.ReadBytes(FileHeadLen);
                    if (fileHead == null || fileHead.Length == 0)
                    {
                        return false;
                    }

                    //验证文件头
                    uint flag = BitConverter.ToUInt32(fileHead, 0);
                    int userCount = BitConverter.ToInt32(fileHead, 4);
                    if (EnrollDataVersion != flag || userCount == 0)
                    {
                        return false;
                    }

                    //读取用户数据块
                    byte[] userblock = br.ReadBytes(userCount * UserDataSize);
                    // A truncated file yields a short block, and SplitBytes drops any incomplete
                    // final record, so fewer users than userCount may be added.
                    if (userblock == null || userblock.Length == 0)
                    {
                        return false;
                    }
                    
                    // Counts the non-zero index slots over all records; that total is how many
                    // 498-byte templates are read after the record block.
                    int fingerCount = 0;
                    foreach (byte[] data in SplitBytes(userblock, UserDataSize))
                    {
                        int index = 0;
                        //然后存储到一个结构中
                        User user = new User();
                        Enroll e = new Enroll();
                        user.DIN = BitConverter.ToUInt64(data, 0);

                        int offset = FieldDINLen;
                        byte[] typeBuf = new byte[FieldTypeLen];
                        Array.Copy(data, offset, typeBuf, 0, typeBuf.Length);
                        ushort[] fIdx = new ushort[10];
                        for (int i = 0; i < 10; i++)
                        {
                            ushort tmpIdx = BitConverter.ToUInt16(typeBuf, i * 2);
                            fIdx[i] = tmpIdx;
                            if (tmpIdx != 0)
                            {
                                fingerCount++;
                                // index collects the EnrollType bits as in ParseUserInfo: fingers
                                // 0-9 here, then PasswordBit and CardBit below.
                                index = Zd2911Utils.SetBit(index, i);
                            }
                        }

                        int offset1 = offset + typeBuf.Length;
                        e.DIN = user.DIN;

                        #region 密码
                        if (data[offset1] != 0)
                        {
                            e.Password = Encoding.ASCII.GetString(data, offset1, FieldPasswordLen).Replace("\0", "");

                            index = Zd2911Utils.SetBit(index, PasswordBit);
                        }
                        int offset2 = offset1 + FieldPasswordLen;
                        #endregion

                        #region 卡号
                        //读取用户卡号
                        uint cardid = BitConverter.ToUInt32(data, offset2);
                        if (cardid != 0)
                        {
                            e.CardID = cardid.ToString();

                            index = Zd2911Utils.SetBit(index, CardBit);
                        }
                        int offset3 = offset2 + FieldCardLen;
                        #endregion

                        e.EnrollType = (EnrollType)index;

                        #region 姓名
                        if (data[offset3] != 0)
                        {

                            user.UserName = Encoding.Unicode.GetString(data, offset3, FieldNameLen).Replace("\0", "");
                        }
                        int offset4 = offset3 + FieldNameLen;
                        #endregion

                        #region 备注
                        if (data[offset4] != 0)
                        {
                            user.Comment = Encoding.Unicode.GetString(data, offset4, FieldCommentLen).Replace("\0", "");
                        }
                        int offset5 = offset4 + FieldCommentLen;
                        #endregion

                        #region 时间信息
                        byte[] other = new byte[12];
                        Array.Copy(data, offset5, other, 0, other.Length);

                        ushort a_B0;
                        a_B0 = BitConverter.ToUInt16(other, 0);
                        user.Enable = ReadEnable(a_B0);				// 读取用户登陆标志
                        user.Privilege = ReadPrivilege(a_B0);			// 读取用户帐户权限
                        user.UserGroup = ReadUserGroup(a_B0);			// 读取用户所在群组

                        ushort a_B2;
                        a_B2 = BitConverter.ToUInt16(other, 2);
                        user.AccessTimeZone = ReadAccessTimeZone(a_B2);	// 读取门禁时区
                        user.AttType = ReadAttType(a_B2);			// 用户考勤属性

                        ushort a_B4;
                        a_B4 = BitConverter.ToUInt16(other, 4);
                        int ValidY = ReadValidYear(a_B4);				// 读取年
                        int ValidM = ReadValidMonth(a_B4);				// 读取月
                        int ValidD = ReadValidDay(a_B4);				// 读取日

                        ushort a_B6;
                        a_B6 = BitConverter.ToUInt16(other, 6);
                        int ValidHH = ReadValidHour(a_B6);			// 读取时
                        int ValidMM = ReadValidMinute(a_B6);			// 读取分
                        // Unlike ParseUserInfo, an impossible stored date is ignored here, and
                        // ValidDate keeps the value the new User started with. InvalidDate below
                        // is handled the same way.
                        try
                        {
                            user.ValidDate = new DateTime(ValidY, ValidM, ValidD, ValidHH, ValidMM, 0);
                        }
                        catch
                        {

                        }

                        user.AccessControl = ReadAccessControl(a_B6);		// 门禁和考勤时段

                        user.ValidityPeriod = ReadValidityPeriod(a_B6) == 1;		// 有效期
                        user.UseUserGroupACTZ = ReadUseUserGroupACTZ(a_B6) == 1;
                        user.UseUserGroupVM = ReadUseUserGroupVM(a_B6) == 1;

                        ushort a_B8;
                        a_B8 = BitConverter.ToUInt16(other, 8);
                        int InvalidY = ReadInvalidYear(a_B8);		// 读取年
                        int InvalidM = ReadInvalidMonth(a_B8);		// 读取月
                        int InvalidD = ReadInvalidDay(a_B8);		// 读取日

                        ushort a_B10;
                        a_B10 = BitConverter.ToUInt16(other, 10);
                        int InvalidHH = ReadInvalidHour(a_B10);	// 读取时
                        int InvalidMM = ReadInvalidMinute(a_B10);	// 读取分
                        try
                        {
                            user.InvalidDate = new DateTime(InvalidY, InvalidM, InvalidD, InvalidHH, InvalidMM, 0);
                        }
                        catch
                        {
                        }

                        user.Department = ReadDepartment(a_B10);	// 读取部门属性
                        #endregion
                                                
                        // Users are appended, in file order, to the caller's list, which must
                        // already exist; its existing entries are kept.
                        user.Enrolls.Add(e);
                        userList.Add(user);
                        dic.Add(user, fIdx);
                    }

                    //存储指纹
                    {
                        // Reads exactly the number of templates counted above. If the file is
                        // shorter, SplitBytes keeps only the complete blocks.
                        List<byte[]> fingerList = SplitBytes(br.ReadBytes(fingerCount * FieldFingerLen), FieldFingerLen);

                        foreach (byte[] data in fingerList)
                        {                            
                            // A single bad checksum returns false, but by then every user has
                            // already been added to userList without templates.
                            if (!IsChecksumValid(data))//检查指纹校验和
                            {                                
                                return false;
                            }
                        }

                        foreach (KeyValuePair<User, ushort[]> pair in dic)
                        {
                            Enroll tmp = pair.Key.Enrolls[0];
                            // Each user gets a new 4980-byte area with templates at their slot
                            // positions, i * 498, the same layout ParseUserInfo keeps.
                            byte[] finger = new byte[FigureCountOfPerson*FieldFingerLen];
                            //存储指纹数据到enroll
                            for (int i = 0; i < FigureCountOfPerson; i++)
                            {
                                // Slot values are 1-based positions in fingerList. A value past
                                // its end makes the copy throw, which is caught, so that finger
                                // stays all zero.
                                ushort tmpIdx = pair.Value[i];
                                if (tmpIdx != 0)
                                {
                                    try
                                    {
                                        Array.Copy(fingerList[tmpIdx - 1], 0, finger, i*FieldFingerLen, FieldFingerLen);
                                    }
                                    catch
                                    {
                                    }
                                }

                            }
                            tmp.Fingerprint = finger;
                            pair.Key.Enrolls[0] = tmp;
                        }
                        return true;
                    }
                }

                catch
                {
                    throw;
                }

            }
        }

    }
}
