/*
 * Stateless string helpers for a face device's text replies and its connection settings. They pull
 * quoted attribute values, employee ids, times and picture names out of replies, spot success and
 * error phrases, and check or reformat IP addresses, ports and passwords. The reply helpers search
 * raw text with IndexOf, Substring and regular expressions, so several of them throw when the
 * expected tag or closing quote is missing. The enum lists status codes as integers, with zero for
 * success.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    static class CommonFun
    {
        public enum com_face_status : int
        {
            RESULT_SUCCESS = 0,       //Operator ok
            REPEAT_OPEN = -1,       //repeat open
            ERR_INPUT_PARAMETER = -2,       //input parameter error
            ERR_LINK_CONNECT = -3,       //link connection error
            ERR_GET_MEM = -4,       //allocation memery error 
            CLOSED_ERR = -5,      //already closed link
            ERR_LINK_CLOSED = -6,      //link already closed
            ERR_NO_SUCH_LINKTYPE = -12,      //link type error
            REPEAT_WORK = 9999,      //the machine worked
        };


        /// <summary>
        /// Returns the text from just after the first occurrence of tag up to the next double
        /// quote, or an empty string when the tag is absent. With tag id=" and value id="12"
        /// name="x" it returns 12. A tag with no later quote makes the length negative, and
        /// Substring throws.
        /// </summary>
        public static string encontra_tag(string valor, string tag)
        {
            int inicio, tamanho;

            int pos_str = valor.IndexOf(tag);
            if (pos_str != -1)
            {
                inicio = pos_str + tag.Length;
                tamanho = valor.IndexOf("\"", inicio) - inicio;
                return valor.Substring(inicio, tamanho);
            }

            return "";
        }

        /// <summary>
        /// Splits on every double quote, so values that were inside quotes land at odd indexes.
        /// a="1" b="2" gives a=, 1, space b=, 2 and an empty last entry.
        /// </summary>
        public static string[] lista_param(string valor)
        {
            string[] vart;
            char[] array_cte = { '\"' };
            vart = valor.Split(array_cte);

            return vart;
        }

        /// <summary>
        /// 检测执行结果是否成功
        /// </summary>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        public static bool isCmdExecSuccess(string resultStr, ref FaceHanvonErrorType tiporerro)
        {
            try
            {
                // Success needs the word success at an index above zero; at index zero it is not
                // counted. Otherwise each error phrase is checked in turn and a later match
                // overwrites an earlier one. When none matches, tiporerro keeps the caller's
                // value, and false is returned in both cases.
                int posStr = resultStr.IndexOf(FaceHanvonParamsTagsType.success.ToString());

                if (posStr > 0)
                {
                    return true;
                }

                posStr = resultStr.IndexOf("unknown command");
                if (posStr > -1)
                {
                    tiporerro = FaceHanvonErrorType.unknown_command;
                }

                posStr = resultStr.IndexOf("bad parameter");
                if (posStr > -1)
                {
                    tiporerro = FaceHanvonErrorType.bad_parameter;
                }

                posStr = resultStr.IndexOf("device busy");
                if (posStr > -1)
                {
                    tiporerro = FaceHanvonErrorType.device_busy;
                }

                posStr = resultStr.IndexOf("employee overflow");
                if (posStr > -1)
                {
                    tiporerro = FaceHanvonErrorType.employee_overflow;
                }

                posStr = resultStr.IndexOf("unknown id");
                if (posStr > -1)
                {
                    tiporerro = FaceHanvonErrorType.unknown_id;
                }

                posStr = resultStr.IndexOf("select socket error");
                if (posStr > -1)
                {
                    tiporerro = FaceHanvonErrorType.select_socket_error;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any exception, such as one from a null reply, is rethrown as a plain Exception.
                // It carries the message and the original's inner exception, not the original
                // itself.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        public static string getEnableDisable(bool value)
        {
            if (value)
            {
                return "enable";
            }
            else
            {
                return "disable";
            }
        }

        public static bool isEnable(string value)
        {
            // True only when enable appears after the first character; a value that starts with
            // enable returns false.
            int posStr = value.IndexOf("enable");
            if (posStr > 0)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// 检测考勤记录是否存在
        /// </summary>
        /// <returns></returns>
        public static bool isExistsRecords(string resultStr)
        {
            try
            {
                // Records are taken to exist when the tag name time appears past the first
                // character.
                int posStr = resultStr.IndexOf(FaceHanvonParamsTagsType.time.ToString());

                if (posStr > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// 获取指纹仪时间
        /// </summary>
        /// <returns></returns>
        public static string getHWDeviceTime(string resultStr)
        {
            // Expects time=" followed by a closing quote, and returns the text between them.
            int posStr = resultStr.IndexOf("time=\"");            

            string timeResult = resultStr.Substring(posStr + "time=\"".Length);
            int posStr_2 = timeResult.IndexOf("\"");

            return timeResult.Substring(0, posStr_2);
        }

        /// <summary>
        /// 获取workStatus值
        /// </summary>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        public static string getWorkStatus(string resultStr)
        {
            // Starts 9 characters after the start of success, skipping the word and two more
            // characters, and stops before the first closing parenthesis. For example, ok success
            // (abc) gives abc.
            int posSuccess = resultStr.IndexOf("success") + 9;
            int posRightBracket = resultStr.IndexOf(")");

            string workStatus = resultStr.Substring(posSuccess, posRightBracket - posSuccess);

            return workStatus;
        }

        /// <summary>
        /// 获取多个员工ID
        /// </summary>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        public static List<string> getAllEmployeeID(string resultStr)
        {

            string strRegex = "id=\"([0-9]+)\"";

            MatchCollection M = Regex.Matches(resultStr, strRegex);

            List<string> empIdList = new List<string>();

            if (M != null)
            {
                foreach (Match m in M)
                {
                    int valueLen = m.Value.Length;
                    // A match such as id="42" is 7 characters long. Dropping the 4-character
                    // prefix id=" and the closing quote leaves 42.
                    string strId = m.Value.Substring(4, valueLen - 5);
                    empIdList.Add(strId);
                }
            }

            return empIdList;
        }

        /// <summary>
        /// 获取所有图片名
        /// </summary>
        /// <param name="strResult"></param>
        /// <returns></returns>
        public static List<string>  getAllPicName(string strResult)
        {
            List<string> picNameList = new List<string>();


            // Each pass drops the text up to the name's closing quote, so the next search starts
            // after it. name="a.jpg" name="b.jpg" yields a.jpg and b.jpg. A name with no closing
            // quote makes Substring throw.
            while (strResult.IndexOf("name=\"") != -1)
            {
                int posPicName = strResult.IndexOf("name=\"");

                posPicName = posPicName + "name=\"".Length;
                strResult = strResult.Substring(posPicName);

                int posName = strResult.IndexOf("\"");
                string picName = strResult.Substring(0, posName);

                picNameList.Add(picName);

                strResult = strResult.Substring(posName);
            }

            return picNameList;
        }

        public static string getPicNameFromPath(string strPicPathName)
        {
            // With no backslash, LastIndexOf gives -1, pos becomes 0 and the whole string is
            // returned.
            int pos = strPicPathName.LastIndexOf('\\');
            pos++;

            string strPicName = strPicPathName.Substring(pos, strPicPathName.Length - pos);

            return strPicName;
        }

        /// <summary>
        /// 检测IP端口号是否合法
        /// </summary>
        /// <param name="strIPPort"></param>
        /// <returns>合法:true  非法:false</returns>
        public static bool isValidIPPort(string strIPPort)
        {
            // The pattern is unanchored, so it only asks for some digit; TryParse and the range
            // then decide, accepting 1025 to 65534. 8080 passes, while 1024 and 65535 do not.
            if (Regex.IsMatch(strIPPort, @"[0-9]{1,6}"))
            {
                int port;
                if(int.TryParse(strIPPort, out port) && port>1024 && port <65535)
                {
                    return true;
                }else
                {
                    return false;
                }                
            }

            return false;
        }

        /// <summary>
        /// 检测加密密码是否合法
        /// </summary>
        /// <param name="strPwd"></param>
        /// <returns>合法:true  非法:false</returns>
        public static bool isValidPassword(string strPwd)
        {
            // Accepts an empty string, or any string holding at least one digit, because the
            // pattern is not anchored.
            if (strPwd == "" || Regex.IsMatch(strPwd, @"[0-9]{1,8}"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 验证IP地址是否合法
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool isValidIP(string ip)
        {
            if (Regex.IsMatch(ip, @"[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}"))
            {
                // The regex is not anchored, so the split count and the per-part range check
                // decide; a part that is not a number fails the check.
                string[] ipstr = ip.Split(new char[] { '.' });
                if (ipstr.Length == 4)
                {
                    int p0, p1, p2, p3;
                    if (int.TryParse(ipstr[0], out p0) && p0 >= 0 && p0 <= 255 && int.TryParse(ipstr[1], out p1) && p1 >= 0 && p1 <= 255 && int.TryParse(ipstr[2], out p2) && p2 >= 0 && p2 <= 255 && int.TryParse(ipstr[3], out p3) && p3 >= 0 && p3 <= 255)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// IP地址格式化（每段补零至三位，例如192.168.1.10 -> 192.168.001.010），做这个主
        /// 要用于唯一确定一台设备
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static string formatIPAddress(string ip)
        {
            string strResult = "";            
            string[] ipComponent = ip.Split(new char[] { '.' });

            for (int i = 0; i < 4; i++)
            {

                if (ipComponent[i].Length != 3)
                {
                    if (ipComponent[i].Length == 1)
                    {
                        ipComponent[i] = "00" + ipComponent[i];
                    }
                    else
                    {
                        ipComponent[i] = "0" + ipComponent[i];
                    }
                }
                else
                {
                    ipComponent[i] =  ipComponent[i];
                }
            }

            strResult = ipComponent[0] + "." + ipComponent[1] + "." + ipComponent[2] + "." + ipComponent[3]; 

            return strResult;
        }

        /// <summary>
        /// 去掉IP的点
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static string removeIPDot(string ip)
        {
            string strResult = "";
            string[] ipComponent = ip.Split(new char[] { '.' });

            for (int i = 0; i < ipComponent.Length; i++)
            {
                strResult = strResult + ipComponent[i];
            }

            return strResult;
        }
    }
}
