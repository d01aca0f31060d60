/*
 * Drives a face-recognition clock through the native HwDevComm.dll by sending it text commands and
 * parsing its text replies. A typical operation builds a fresh DeviceInfo(...) header from
 * watchAddress and the comm settings with GetDeviceInfo, builds the command text with
 * CreateFunction, and passes both to the managed HwDev_Execute wrapper. That wrapper copies the
 * command into global memory, calls the native export and copies the reply back as a string. The
 * reply goes to CommonFun.isCmdExecSuccess: a failure becomes FaceHanvonException with the parsed
 * error code, while readers split a good reply with CommonFun.lista_param and take the slot after
 * each matching tag. List writers send one command per item and stop at the first failure, and
 * GetFaceHanvonStatus chains thirteen separate reads into one status object. Device calls depend
 * only on watchAddress and the comm settings, so they need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using System.Text.RegularExpressions;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon{
    /// <summary>
    /// Protocol for face-recognition clocks driven through HwDevComm.dll. Every command is a text
    /// call such as SetVolume(volume="5" ), sent together with a device-info string from
    /// GetDeviceInfo. The device replies with text that CommonFun checks for success and splits
    /// into tag/value pieces.
    /// </summary>
    internal class FaceHanvonProtocol : ConcreteProtocol{

        #region .:: FIELDS :: .

        /// <summary>
        /// Separator used to join several face_data templates into one Face string. Readers append
        /// it after each template, and writers split on it, so it must never appear inside a
        /// template.
        /// </summary>
        private const string FACE_LINE_BREAK = "76F%B1*FC73*41E7";

        #endregion

        #region .:: NATIVE METHODS :: .

        /// <summary>
        /// Raw export. The reply buffer is allocated by the library and must be handed back through
        /// HwDev_Finish once it has been read.
        /// </summary>
        [DllImport("HwDevComm.dll", EntryPoint = "HwDev_Execute", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        protected static extern int HwDev_Execute(string pDevInfoBuf, int nDevInfoLen, IntPtr pSendBuf, int nSendLen, ref IntPtr pRecvBuf, ref uint pRecvLen, CallBack pFuncTotalDone);

        [DllImport("HwDevComm.dll", EntryPoint = "HwDev_Server", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        protected static extern int HwDev_Server(int nSwith, string pServerInfo, int nServerInfoLen, FuncProcessData pFuncProcessData);

        /// <summary>
        /// Counterpart of the raw HwDev_Execute export. The wrapper calls it with the reply pointer
        /// right after copying the reply text, so the library's buffer is handed back after every
        /// command.
        /// </summary>
        [DllImport("HwDevComm.dll", EntryPoint = "HwDev_Finish", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        protected static extern int HwDev_Finish(ref IntPtr pRecvBuf);

        /// <summary>
        /// The wrapper uses this to get a block for the outgoing command bytes. Flag 0 asks Windows
        /// for fixed memory, and the wrapper's finally releases the block with GlobalFree.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalAlloc")]
        protected static extern IntPtr GlobalAlloc(int uFlags, int dwBytes);

        /// <summary>
        /// The wrapper calls this on every path, including when allocation returned zero.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalFree")]
        protected static extern IntPtr GlobalFree(IntPtr hMem);

        /// <summary>
        /// For fixed memory, the handle returned by GlobalAlloc is already the block's address, so
        /// locking yields the same pointer that the wrapper then copies into.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalLock")]
        protected static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock")]
        protected static extern bool GlobalUnlock(IntPtr hMem);

        #endregion

        #region .:: CONSTRUCTOR :: .

        /// <summary>
        /// Marks the shared comm object for this device family so other code can tell which
        /// protocol owns it.
        /// </summary>
        public FaceHanvonProtocol(IComm comm, int address)
        {

            // The comm object is stored here, and its device-family flags are switched just below.
            Comm = comm;
            // Both flags are set because the comm object carries one flag per device family.
            Comm.Zkemkeeper = false;
            Comm.FaceHanvon = true;
            // watchAddress becomes the dev_id value of every DeviceInfo header, written in decimal
            // by GetDeviceInfo. For an address of 3 the header carries dev_id="3".
            watchAddress = address;
            // type records the model for the base class. This protocol sets FaceHanvonF810
            // whatever address or comm is passed in.
            type = WatchProtocolType.FaceHanvonF810;

        }

        #endregion        

        /// <summary>
        /// Wraps the private delegate so subscribers are chained onto the empty default handler.
        /// The delegate is therefore never null.
        /// </summary>
        public event del_process_lists event_process_lists {
            add { br += value; }
            remove { br -= value; }
        }
        /// <summary>
        /// Starts with the empty static handler, so invoking br needs no null check.
        /// </summary>
        private del_process_lists br = new del_process_lists(process_lists);

        #region .:: PRIVATE METHODS :: .

        /// <summary>
        /// Empty default target for br.
        /// </summary>
        public static void process_lists(FaceHanvonMethodsType cmd, int all, int index)
        {
        }

        #endregion .:: PRIVATE METHODS :: .

        #region .:: INTERLOP IMPLEMENTATIONS :: .

        #region .:: Private Methods :: .

        /// <summary>
        /// Builds the command text as Method(tag="value" tag="value" ). Each pair is followed by a
        /// space, so the last pair leaves one before the closing bracket. An empty list gives
        /// Method().
        /// </summary>
        private string CreateFunction(FaceHanvonMethodsType method, List<FaceHanvonParams> params_values) {

            StringBuilder function;

            try {

                function = new StringBuilder();
                // Append(method) writes the enum member's name, so the names in
                // FaceHanvonMethodsType are the command names on the wire. For
                // FaceHanvonMethodsType.OpenDoor with an empty list, the result is exactly
                // OpenDoor().
                function.Append(method);
                function.Append("(");
                // Pairs are written in list order. This is why callers add parameters in the order
                // the device expects, and why SetBell and the master and employee writers start
                // each item with an empty list.
                foreach (FaceHanvonParams param in params_values) {
                    // Any tag whose name contains face_data is written as plain face_data. This
                    // lets a user carry several templates under the same key, one pair per
                    // template.
                    if (param.Parameter.ToString().IndexOf("face_data") > -1) {
                        function.Append("face_data");
                    }
                    else {
                        // Other tags are written by their enum name, in the same way as the method
                        // name above.
                        function.Append(param.Parameter);
                    }
                    // A null Value appends nothing, because StringBuilder.Append ignores null, so
                    // the pair goes out as tag="". A value such as ab"c is sent as abc.
                    function.Append("=\"");
                    // Values are inserted between double quotes, with any double quote removed.
                    function.Append(param.Value == null ? null : param.Value.Replace("\"", ""));
                    function.Append("\"");
                    function.Append(" ");
                }
                function.Append(")");

                return function.ToString();

            }
            catch (Exception ex) {
                throw ex;
            }
        }
        
        /// <summary>
        /// Managed wrapper around the native call. It encodes the command, copies it into global
        /// memory, runs it, reads the reply as an ANSI string, and releases the reply. The nSendLen
        /// argument is not used. The byte count of the encoded text is sent instead, because with
        /// Encoding.Default one character may take more than one byte.
        /// </summary>
        private int HwDev_Execute(string pDevInfoBuf, int nDevInfoLen, string pSendBuf, int nSendLen, ref string pRecvBuf, ref uint pRecvLen, CallBack pFuncTotalDone)
        {
            int res = 0;

            IntPtr pBuffer = IntPtr.Zero;               // pBuffer - 指向发送字符串的内存指针
            IntPtr pRecBuffer = IntPtr.Zero;            // pRecBuffer - 返回字符串的内存指针
            byte[] buffSend;                            // buffSend Buffer - 发送字符串的字节缓冲区

            try {

                // The system ANSI code page, which matches CharSet.Ansi on the import and
                // PtrToStringAnsi on the reply.
                buffSend = Encoding.Default.GetBytes(pSendBuf);
                // length is the byte count of the encoded command. The block is sized to exactly
                // that, and no terminating zero byte is added.
                int length = buffSend.Length;
                // GlobalAlloc with flag 0 gives fixed memory. A failure returns -1 before the
                // native call, so pRecvBuf keeps its earlier value.
                pBuffer = GlobalAlloc(0, length);
                if (pBuffer == IntPtr.Zero) {
                    return -1;
                }
                // pBuffer is replaced by the locked address. For fixed memory this is the same
                // value, and the finally block unlocks and frees whatever pBuffer holds.
                pBuffer = GlobalLock(pBuffer);
                // A zero lock result also returns -1. The finally block still runs and passes that
                // zero to GlobalUnlock and GlobalFree.
                if (pBuffer == IntPtr.Zero) {
                    return -1;
                }
                // Copies exactly length bytes from buffSend into the block. The native export
                // receives this pointer as pSendBuf and the same length as nSendLen.
                System.Runtime.InteropServices.Marshal.Copy(buffSend, 0, pBuffer, length);

                // The device-info length is taken from the string itself, not from the caller's
                // argument.
                res = HwDev_Execute(pDevInfoBuf, pDevInfoBuf.Length, pBuffer, length, ref pRecBuffer, ref pRecvLen, pFuncTotalDone);

                // 获取数据，并释放动态内存
                pRecvBuf = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pRecBuffer);
                // Must run after PtrToStringAnsi has copied the reply, because it releases the
                // library's reply buffer.
                HwDev_Finish(ref pRecBuffer);

            }
            catch(Exception ex) {
                res = -1;
                // Any failure here reaches callers as OperationCanceledException carrying only the
                // message text.
                throw new OperationCanceledException(ex.Message);
            }
            finally {
                // Runs on every path, including the early -1 returns.
                GlobalUnlock(pBuffer);
                // Runs after GlobalUnlock, so the block is unlocked before it is freed. On the
                // early returns where pBuffer is zero, both calls receive IntPtr.Zero.
                GlobalFree(pBuffer);
                buffSend = null;
            }
            // res is the raw export's return value, or -1 from an early return. The device methods
            // in this class discard it and judge success from the reply text. When an early return
            // skips the native call, that text keeps its previous value.
            return res;

        }

        /// <summary>
        /// Builds the DeviceInfo(...) header that addresses the device: its id from watchAddress,
        /// IP, password and port. It is rebuilt for every command, so changes to comm take effect
        /// on the next call.
        /// </summary>
        private string GetDeviceInfo() {

            List<FaceHanvonParams> params_values;
            string function;

            try {

                // The pairs are added in the fixed order dev_id, dev_type, comm_type, ip_address,
                // password, port_number, and CreateFunction keeps that order on the wire.
                params_values = new List<FaceHanvonParams>();
                // watchAddress.ToString() writes the address in decimal, so address 3 gives the
                // pair dev_id="3".
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.dev_id, watchAddress.ToString()));
                // dev_type and comm_type are fixed enum names, HW_HDCP and ip. The header
                // therefore names the same device type and the ip connection kind on every call.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.dev_type, DevType.HW_HDCP.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.comm_type, CommType.ip.ToString()));
                // IP address and password are copied from comm unchanged, except that
                // CreateFunction strips double quotes. A password containing one is therefore sent
                // without it.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.ip_address, comm.IPAddress));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.password, comm.Password));
                // The port is written in decimal from comm.IPPort.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.port_number, comm.IPPort.ToString()));
                // The header is built with the same formatter as commands, so it reads
                // DeviceInfo(dev_id="..." dev_type="HW_HDCP" comm_type="ip" ip_address="..."
                // password="..." port_number="..." ).
                function = this.CreateFunction(FaceHanvonMethodsType.DeviceInfo, params_values);

                // function is already a string, so ToString returns it unchanged.
                return function.ToString();

            }
            catch (Exception ex) {
                throw ex;
            }
        }
 
        #endregion

        /// <summary>
        /// date must have a value. date.Value throws on null, and that error is rethrown as a plain
        /// Exception. responsibleCPF is not sent to the device.
        /// </summary>
        public override void SetDateTime(DateTime? date, string responsibleCPF) {

            try {

                // data is the local copy whose parts are sent below. Year, month, day, hour,
                // minute and second are read as stored, with no time-zone conversion.
                DateTime data = date.Value;

                string devInfo, func;
                // pRecvBuf starts empty and changes only when the native call runs. If the wrapper
                // returns -1 early, this empty text is what isCmdExecSuccess judges.
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                // errorCode starts at none and is written by isCmdExecSuccess through ref. The
                // value it holds when the check fails is the one the exception carries.
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;
                uint pRecvLen = 0;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // Parts are not zero-padded. Month 3, day 7 and hour 9, minute 5, second 0 go out
                // as "3-7" after the year and "9:5:0".
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.date, data.Year.ToString() + "-" + data.Month.ToString() + "-" + data.Day.ToString()));
				params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.time, data.Hour.ToString() + ":" + data.Minute.ToString() + ":" + data.Second.ToString()));
                func = CreateFunction(FaceHanvonMethodsType.SetDateTime, params_values);
                // The integer returned by the wrapper is ignored. Success is judged only from the
                // reply text.
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                // A device-side failure becomes FaceHanvonException with the parsed code. Other
                // failures are rewrapped as a plain Exception in the catch below.
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    // The throw happens inside the try, so it lands in the catch below, which lets
                    // FaceHanvonException through unchanged.
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                // FaceHanvonException passes through unchanged so callers can read the device
                // error code. Everything else loses its type.
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Only month, day and hour of each bound are sent. The year is dropped, so the same window
        /// repeats every year on the device.
        /// </summary>
        public override void SetDST(DateTime dstBegin, DateTime dstEnd) {

            try {
                // The end is moved one day later before sending. GetDayLight moves it one day
                // back, so a round trip returns the same day. Example: an end of 10-20 is stored
                // as 10-21.
                dstEnd = dstEnd.AddDays(1);

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;
                uint pRecvLen = 0;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // status is the enabled word from CommonFun.getEnableDisable(true). RemoveDST
                // sends the same tag with false.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, CommonFun.getEnableDisable(true)));
                // Format "M-d H" without padding. Month 3, day 5 at hour 2 is sent as "3-5 2".
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.start_time, string.Format("{0}-{1} {2}", dstBegin.Month, dstBegin.Day, dstBegin.Hour)));
                // dstEnd here already carries the extra day. An end of 12-31 becomes 1-1 of the
                // next year, and since the year is not sent the device stores 1-1. GetDayLight
                // then builds 1-1 on its placeholder year and steps back to 12-31.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.end_time, string.Format("{0}-{1} {2}", dstEnd.Month, dstEnd.Day, dstEnd.Hour)));
                // Tells the device to read start_time and end_time as month-day values.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.format, "month_date"));
                // SetDayLight is the same command that RemoveDST sends. Only the status and the
                // bounds differ.
                func = this.CreateFunction(FaceHanvonMethodsType.SetDayLight, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Switches daylight saving off. The device is still sent a full parameter set, so fixed
        /// bounds of 1-1 1 and 2-1 1 go with the disabled status.
        /// </summary>
        public override void RemoveDST() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;
                uint pRecvLen = 0;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, CommonFun.getEnableDisable(false)));
                // Fixed bounds of 1-1 hour 1 and 2-1 hour 1 are written. They come from no caller
                // value and only fill the fields that go with the disabled status.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.start_time, string.Format("{0}-{1} {2}", 1, 1, 1)));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.end_time, string.Format("{0}-{1} {2}", 2, 1, 1)));
                // format is sent the same way as in SetDST, so both commands have the same shape.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.format, "month_date"));
                func = this.CreateFunction(FaceHanvonMethodsType.SetDayLight, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Collects the full status through one device call per setting. Any single failure aborts
        /// the whole read.
        /// </summary>
        public override FaceHanvonStatus GetFaceHanvonStatus() {

            // status is filled only after every read below has succeeded. The method has no try,
            // so the first exception from any read leaves it with no partial result.
            FaceHanvonStatus status = new FaceHanvonStatus();

            // GetDevInfo is the first of thirteen separate device calls made here: GetDevInfo,
            // GetNetInfo, GetDayLight, GetMAC_SN, GetOnOffSchedule, GetFRAlarm, GetMagneAlarm,
            // GetWiegandOut, GetDateTime, GetVolume, GetAttendanceInterval, GetRemoveAlarm and
            // GetBell.
            FaceInfo devInfo = this.GetDevInfo();
            bool isEnable = false;
            // These defaults stay in the result if the device reply lacks the matching tags.
            DateTime dayLightBegin = new DateTime(); ;
            DateTime dayLightEnd = new DateTime(); ;

            // Network values come from their own command rather than from the ip, netmask and
            // gateway fields of devInfo.
            FaceNetInfo netInfo = this.GetNetInfo();

            // mac and serialNumber stay empty strings if GetMAC_SN finds no matching tags.
            string mac = "";
            string serialNumber = "";

            bool turnOnEnabled = false;
            bool turnOffEnabled = false;
            DateTime turnOnTime = new DateTime();
            DateTime turnOffTime = new DateTime();

            // GetDayLight writes only the bounds it finds, and it steps the end bound back one
            // day.
            this.GetDayLight(ref isEnable, ref dayLightBegin, ref dayLightEnd);

            // The alarm and Wiegand locals start at zero, false, CardNumber and customize. The Get
            // methods below overwrite only those whose tags appear in their replies.
            bool fraEnabled = false;
            short fraTimes = 0;
            short fraPeriods = 0;

            bool dsaEnabled = false;
            short dsaDelay = 0;
            short dsaPeriod = 0;

            short wiegandWgAreaBit = 0;
            int wiegandWgAreaValue = 0;
            short wiegandWgCardBit = 0;
            FaceHanvonWiegandContentType wiegandWgContentType = FaceHanvonWiegandContentType.CardNumber;
            short wiegandWgEvenEnd = 0;
            short wiegandWgEvenStart = 0;
            short wiegandWgInterval = 0;
            short wiegandWgOddEnd = 0;
            short wiegandWgOddStart = 0;
            short wiegandWgOemBit = 0;
            int wiegandWgOemValue = 0;
            FaceHanvonWiegandPatternType wiegandWgPatternType = FaceHanvonWiegandPatternType.customize;
            short wiegandWgPulseWidth = 0;
            short wiegandWgSiteCode = 0;

            // GetMAC_SN returns true on success and throws otherwise, so its result needs no
            // check.
            this.GetMAC_SN(ref mac, ref serialNumber);
            // Arguments follow GetOnOffSchedule's order: off flag, on flag, on time, off time.
            // SetOnOffSchedule takes the on flag first, so the two signatures differ.
            this.GetOnOffSchedule(ref turnOffEnabled, ref turnOnEnabled, ref turnOnTime, ref turnOffTime);

            this.GetFRAlarm(ref fraEnabled, ref fraTimes, ref fraPeriods);
            this.GetMagneAlarm(ref dsaEnabled, ref dsaDelay, ref dsaPeriod);
            // Fourteen values are read in one GetWiegandOut call. The ref order here must match
            // that method's parameter order, because most of them are shorts and a swapped pair
            // would still compile.
            this.GetWiegandOut(ref wiegandWgAreaBit,
                               ref wiegandWgAreaValue,
                               ref wiegandWgCardBit,
                               ref wiegandWgContentType,
                               ref wiegandWgEvenEnd,
                               ref wiegandWgEvenStart,
                               ref wiegandWgInterval,
                               ref wiegandWgOddEnd,
                               ref wiegandWgOddStart,
                               ref wiegandWgOemBit,
                               ref wiegandWgOemValue,
                               ref wiegandWgPatternType,
                               ref wiegandWgPulseWidth,
                               ref wiegandWgSiteCode);

            status.DstEnabled = isEnable;
            status.DstStart = dayLightBegin;
            status.DstEnd = dayLightEnd;
            // FirmwareVersion is the edition text from the device-info reply, unchanged.
            status.FirmwareVersion = devInfo.Edition;
            status.SerialNumber = serialNumber;
            // Date comes from a separate GetDateTime call made at this point, after the earlier
            // reads, rather than from devInfo.Time.
            status.Date = GetDateTime();

            // Counts are parsed back from their text form. Real_cardregist holds a long, so a
            // value above int range would throw here.
            status.FaceOccupation = int.Parse(devInfo.Real_faceregist.ToString());
            status.FaceCapacity = int.Parse(devInfo.Max_faceregist.ToString());
            status.UsersOccupation = int.Parse(devInfo.Real_cardregist.ToString());
            status.UsersCapacity = int.Parse(devInfo.Max_cardregist.ToString());
            status.RecordsOccupation = int.Parse(devInfo.Real_facerecord.ToString());
            status.RecordsCapacity = int.Parse(devInfo.Max_facerecord.ToString());
            // Master counts come from managernum and max_managernum, which GetDevInfo keeps apart
            // even though one name contains the other.
            status.MasterOccupation = int.Parse(devInfo.Managernum.ToString());
            status.MasterCapacity = int.Parse(devInfo.Max_managernum.ToString());


            // Network values come from GetNetInfo, while formatIPAddress is taken from the
            // FaceInfo object.
            status.IpAddress = devInfo.formatIPAddress(netInfo.Ip);
            status.Mask = devInfo.formatIPAddress(netInfo.Mask);
            status.Gateway = devInfo.formatIPAddress(netInfo.Gateway);
            // The MAC comes from GetMAC_SN, not from the mac2 value that GetDevInfo stored in
            // devInfo.Mac.
            status.MacAddress = mac;

            // Volume and attendance interval are read with their own commands, each returning 0
            // when its reply lacks the tag, rather than taken from devInfo.Volume.
            status.Volume = this.GetVolume();
            status.AttendanceInterval = this.GetAttendanceInterval();
            // GetRemoveAlarm reads false both for a disabled alarm and for a reply with no status
            // tag.
            status.RemoveAlarmEnabled = this.GetRemoveAlarm();

            status.ScheduleTurnOnEnabled = turnOnEnabled;
            status.ScheduleTurnOffEnabled = turnOffEnabled;
            status.ScheduleTurnOnTime = turnOnTime;
            status.ScheduleTurnOffTime = turnOffTime;
            // Bells come back in the order the device lists them.
            status.Bells = this.GetBell().ToArray();

            status.FRAEnabled = fraEnabled;
            status.FRATimes = fraTimes;
            status.FRAPeriod = fraPeriods;
            status.DSAEnabled = dsaEnabled;
            status.DSADelay = dsaDelay;
            status.DSAPeriod = dsaPeriod;

            // Wiegand values are copied straight from the locals that GetWiegandOut filled. Any
            // tag the reply lacked keeps its starting default.
            status.WiegandOutAreaBit = wiegandWgAreaBit;
            status.WiegandOutAreaValue = wiegandWgAreaValue;
            status.WiegandOutCardBit = wiegandWgCardBit;
            status.WiegandOutContentType = wiegandWgContentType;
            status.WiegandOutEvenEnd = wiegandWgEvenEnd;
            status.WiegandOutEvenStart = wiegandWgEvenStart;
            status.WiegandOutInterval = wiegandWgInterval;
            status.WiegandOutOddEnd = wiegandWgOddEnd;
            status.WiegandOutOddStart = wiegandWgOddStart;
            status.WiegandOutOemBit = wiegandWgOemBit;
            status.WiegandOutOemValue = wiegandWgOemValue;
            status.WiegandOutPatternType = wiegandWgPatternType;
            status.WiegandOutPulseWidth = wiegandWgPulseWidth;
            status.WiegandOutSiteCode = wiegandWgSiteCode;

            return status;

        }
 
        /// <summary>
        /// The volume is sent as given. Its range is left to the device, whose reply decides
        /// success.
        /// </summary>
        public override void SetVolume(short volume) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // volume.ToString() writes the short in decimal, so 5 goes out as volume="5" and a
                // negative value keeps its minus sign.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.volume, volume.ToString()));
                func = this.CreateFunction(FaceHanvonMethodsType.SetVolume, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Minutes are sent as given, under the tag interval.
        /// </summary>
        public override void SetAttendanceInterval(short minutes)
        {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // interval is also a tag inside SetWiegandOut. Here it stands alone in a
                // SetAttendanceInterval command, and GetAttendanceInterval reads back the first
                // interval in its own reply.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.interval, minutes.ToString()));
                func = this.CreateFunction(FaceHanvonMethodsType.SetAttendanceInterval, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// A time is only sent for a part that is enabled, so a disabled part leaves the device's
        /// stored time untouched. Times use "HH:mm", so 7:05 goes out as "07:05".
        /// </summary>
        public override void SetOnOffSchedule(bool turnOnEnabled, bool turnOffEnabled, DateTime turnOnTime, DateTime turnOffTime) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // enable and disable are sent as the names of those enum members.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.turn_on_status, turnOnEnabled ? FaceHanvonParamsTagsType.enable.ToString() : FaceHanvonParamsTagsType.disable.ToString()));
                // When turnOnEnabled is false, no turn_on_time pair is added. With on disabled and
                // off enabled at 18:30, the command is SetOnOffSchedule(turn_on_status="disable"
                // turn_off_status="enable" turn_off_time="18:30" ).
                if (turnOnEnabled)
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.turn_on_time, turnOnTime.ToString("HH:mm")));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.turn_off_status, turnOffEnabled ? FaceHanvonParamsTagsType.enable.ToString() : FaceHanvonParamsTagsType.disable.ToString()));
                if (turnOffEnabled)
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.turn_off_time, turnOffTime.ToString("HH:mm")));

                func = this.CreateFunction(FaceHanvonMethodsType.SetOnOffSchedule, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Seconds are sent as given, under relay_time.
        /// </summary>
        public override void SetRelayTime(short seconds) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // seconds is written in decimal under relay_time. GetFaceHanvonStatus does not
                // read this value back.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.relay_time, seconds.ToString()));
                func = this.CreateFunction(FaceHanvonMethodsType.SetRelayTime, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// All three addresses and the key are validated before any call to the device, so bad
        /// input never reaches it.
        /// </summary>
        public override void SetNetInfo(string ipAddress, string mask, string gateway, string key)
        {

            try {

                // The ArgumentException thrown here is caught by this method's own catch and
                // rethrown as a plain Exception with the same message. Callers therefore see
                // Exception("Invalid argument ip.") rather than ArgumentException.
                if (!CommonFun.isValidIP(ipAddress)) {
                    throw new ArgumentException("Invalid argument ip.");
                }
                if (!CommonFun.isValidIP(mask)) {
                    throw new ArgumentException("Invalid argument mask.");
                }
                if (!CommonFun.isValidIP(gateway)) {
                    throw new ArgumentException("Invalid argument gateway.");
                }
                // The key is checked with isValidPassword rather than isValidIP. It is then sent
                // unaltered, apart from CreateFunction's quote removal.
                if (!CommonFun.isValidPassword(key)) {
                    throw new ArgumentException("Invalid argument key.");
                }

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                // The header is built from the current comm settings, so this command is addressed
                // to the device as comm currently describes it, not to the new values below.
                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // Each address is first normalised by formatIPAddress, then its dots are removed
                // before sending.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.ip, CommonFun.removeIPDot(CommonFun.formatIPAddress(ipAddress))));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.netmask, CommonFun.removeIPDot(CommonFun.formatIPAddress(mask))));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.gateway, CommonFun.removeIPDot(CommonFun.formatIPAddress(gateway))));
                // The key is sent as commukey. It must pass isValidPassword above.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.commukey, key));
                func = this.CreateFunction(FaceHanvonMethodsType.SetNetInfo, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Delay and period are sent as given, together with the enabled flag.
        /// </summary>
        public override void SetMagneAlarm(bool dsaEnable, short dsaDelay, short dsaPeriod) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // status is enable or disable by enum name. GetMagneAlarm reads back true only for
                // the exact text enable.
                if (dsaEnable)
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.enable.ToString()));
                else
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.disable.ToString()));

                // Delay and period follow status in the command, each written in decimal.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.magne_delay, dsaDelay.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.magne_period, dsaPeriod.ToString()));

                func = this.CreateFunction(FaceHanvonMethodsType.SetMagneAlarm, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Count and period are sent as given, together with the enabled flag.
        /// </summary>
        public override void SetFRAlarm(bool fraEnabled, short fraTimes, short fraPeriod) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // Same status encoding as the other alarm writers. GetFRAlarm reads true only for
                // the exact text enable.
                if (fraEnabled)
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.enable.ToString()));
                else
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.disable.ToString()));
                // fr_times and fr_period follow status, written in decimal from the caller's
                // shorts.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.fr_times, fraTimes.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.fr_period, fraPeriod.ToString()));

                func = this.CreateFunction(FaceHanvonMethodsType.SetFRAlarm, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Sends SetRemoveAlarm with a single status pair, enable or disable by enum name.
        /// GetRemoveAlarm reads it back from the first status tag in its reply.
        /// </summary>
        public override void SetRemoveAlarm(bool enableAlarm) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                if (enableAlarm)
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.enable.ToString()));
                else
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.disable.ToString()));
                func = this.CreateFunction(FaceHanvonMethodsType.SetRemoveAlarm, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// serialNumber must not be null. It is left-padded with zeros to 16 characters, so "1234"
        /// becomes "0000000000001234". Longer values are sent unchanged. The MAC is sent as given.
        /// </summary>
        public override void SetMAC_SN(string macAddress, string serialNumber) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // A null serialNumber throws NullReferenceException here, and the catch rewraps it
                // as a plain Exception.
                serialNumber = serialNumber.PadLeft(16, '0');
                // MAC comes first in the command, then SN. GetMAC_SN looks for the same two tag
                // names when reading.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.MAC, macAddress));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.SN, serialNumber));
                func = this.CreateFunction(FaceHanvonMethodsType.SetMAC_SN, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Sends OpenDoor() with no parameters.
        /// </summary>
        public override void OpenDoor() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                func = this.CreateFunction(FaceHanvonMethodsType.OpenDoor, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Sends InitDevice() with no parameters.
        /// </summary>
        public override void InitDevice() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                func = this.CreateFunction(FaceHanvonMethodsType.InitDevice, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Sends all Wiegand output settings in one command.
        /// </summary>
        public override void SetWiegandOut(short areaBit, int areaValue, short cardBit, FaceHanvonWiegandContentType contentType, short evenEnd, short evenStart, short interval, short oddEnd, short oddStart, short oemBit, int oemValue, FaceHanvonWiegandPatternType patternType, short pulseWidth, short siteCode) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // Pairs go out in the order area_bit, area_value, card_bit, content, event_end,
                // event_start, interval, odd_end, odd_start, oem_bit, oem_value, pattern,
                // pulse_width, site_code.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.area_bit, areaBit.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.area_value, areaValue.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.card_bit, cardBit.ToString()));
                // The content type maps to "card" or "id". GetWiegandOut reads "id" back as UserID
                // and anything else as CardNumber.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.content, contentType == FaceHanvonWiegandContentType.CardNumber ? "card" : "id"));
                // evenEnd and evenStart are sent under the tags event_end and event_start.
                // GetWiegandOut reads those same tags back into them.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.event_end, evenEnd.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.event_start, evenStart.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.interval, interval.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.odd_end, oddEnd.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.odd_start, oddStart.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.oem_bit, oemBit.ToString()));
                // areaValue and oemValue are ints, unlike the other numeric fields, and
                // GetWiegandOut reads them back with int.Parse.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.oem_value, oemValue.ToString()));
                // The enum member name is the wire value. GetWiegandOut matches the same names, so
                // renaming a member breaks the round trip.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.pattern, patternType.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.pulse_width, pulseWidth.ToString()));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.site_code, siteCode.ToString()));

                func = this.CreateFunction(FaceHanvonMethodsType.SetWiegandOut, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// One SetBell command per entry. The first failure throws and stops the remaining bells,
        /// while earlier bells stay written. An empty array sends nothing.
        /// </summary>
        public override void SetBell(FaceHanvonBell[] bells) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                // A null bells array throws NullReferenceException at the foreach, and the catch
                // rewraps it as a plain Exception.
                foreach (FaceHanvonBell bell in bells) {
                    // bell_number leads each command. GetBell expects it first when it reads a
                    // block back.
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.bell_number, bell.BellNumber.ToString()));
                    if (bell.IsEnable) {
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.enable.ToString()));
                        // bell_sound and bell_times are written in decimal from the caller's
                        // shorts.
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.bell_sound, bell.BellSound.ToString()));
                        // Hour and minute are not padded, so 7:05 goes out as "7:5". GetBell reads
                        // back fixed two-digit positions from whatever the device returns.
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.alarm_time, bell.AlarmTime.Hour.ToString() + ":" + bell.AlarmTime.Minute.ToString()));
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.bell_times, bell.BellTimes.ToString()));
                    }
                    else {
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.status, FaceHanvonParamsTagsType.disable.ToString()));
                        // A disabled bell still needs every field, so fixed values are sent in
                        // place of the caller's.
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.bell_sound, "1"));
                        // 00:01 is written padded, unlike an enabled bell's time, so it fits the
                        // two-digit positions that GetBell reads.
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.alarm_time, "00:01"));
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.bell_times, "1"));
                    }

                    // Example for bell 1, enabled, sound 2, at 7:05, ringing 3 times:
                    // SetBell(bell_number="1" status="enable" bell_sound="2" alarm_time="7:5"
                    // bell_times="3" ).
                    func = this.CreateFunction(FaceHanvonMethodsType.SetBell, params_values);
                    HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                    if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                        // Throwing here skips the Clear below. The list goes out of scope with the
                        // method, so no pairs reach a later call.
                        throw new FaceHanvonException(errorCode);
                    }
                    // The list is cleared before the next bell so parameters are not repeated.
                    params_values.Clear();
                }

            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Sends DeleteAllRecord(). This removes every punch record on the device.
        /// </summary>
        public override void DeleteFaceHanvonLogRecords() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // The wire command is DeleteAllRecord, sent with no range.
                func = CreateFunction(FaceHanvonMethodsType.DeleteAllRecord, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Default range, wide enough to cover every record the device can hold.
        /// </summary>
        public override FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords() {
            // Convert.ToDateTime parses both bounds with the current culture. The main overload
            // compares strictly, so a record stamped exactly at the default start is dropped.
            return InquiryFaceHanvonLogRecords(Convert.ToDateTime("2009-01-01 00:00:00"), Convert.ToDateTime("2099-12-31 23:59:59"));
        }

        /// <summary>
        /// Downloads punch records between two times. The device filters by the range it is sent,
        /// and this method then drops records that are not strictly after startDateTime.
        /// </summary>
        public override FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords(DateTime startDateTime, DateTime endDateTime) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // resultList gathers the records that pass the filter. It stays empty when the
                // reply reports no records.
                List<FaceHanvonLogRecord> resultList = new List<FaceHanvonLogRecord>();

                // Both bounds are sent as "yyyy-MM-dd HH:mm:ss".
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.start_time, startDateTime.ToString("yyyy-MM-dd HH:mm:ss")));
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.end_time, endDateTime.ToString("yyyy-MM-dd HH:mm:ss")));

                // GetRecord is the wire command, and the bounds go out as start_time then
                // end_time.
                func = CreateFunction(FaceHanvonMethodsType.GetRecord, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                // A failed reply goes to the else branch below, which throws FaceHanvonException
                // with the parsed code.
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    // A successful reply with no records returns an empty array.
                    if (CommonFun.isExistsRecords(pRecvBuf)) {
                        // Removes everything before the first "time", which is the reply's command
                        // header. Records start with their time field.
                        string headComandStart = pRecvBuf.Substring(0, pRecvBuf.IndexOf(FaceHanvonParamsTagsType.time.ToString(), 0));
                        // Replace removes every occurrence of the header text in the reply, not
                        // only the leading one.
                        pRecvBuf = pRecvBuf.Replace(headComandStart, "");
                        // Each record is one CRLF-separated line.
                        string[] recordLines = Regex.Split(pRecvBuf, "\r\n");
                        foreach (string line in recordLines) {
                            // Lines containing "result" are status lines, not records, so they are
                            // skipped.
                            if (line.IndexOf(FaceHanvonParamsTagsType.result.ToString()) == -1) {
                                // Splitting on quotes leaves tag segments such as ' id=' with the
                                // value in the next slot.
                                string[] record = line.Split("\"".ToCharArray());
                                // A fresh record is built for each line. Fields whose tags are
                                // absent keep FaceHanvonLogRecord's own defaults.
                                FaceHanvonLogRecord logRecord = new FaceHanvonLogRecord();
                                for (int recordIndex = 0; recordIndex < record.Length; recordIndex++) {
                                    // A segment matches only if it ends in "=" and its trimmed
                                    // length equals the tag plus one. So ' time=' matches, while
                                    // 'start_time=' does not, despite containing "time".
                                    if (record[recordIndex].IndexOf(FaceHanvonParamsTagsType.time.ToString()) > -1 && record[recordIndex].EndsWith("=") && record[recordIndex].Trim().Length == FaceHanvonParamsTagsType.time.ToString().Length + 1) {
                                        // The value after time is parsed with Convert.ToDateTime
                                        // under the current culture. An unparseable value throws
                                        // and ends the whole download as a plain Exception.
                                        logRecord.DateTimeMarkingPoint = Convert.ToDateTime(record[recordIndex + 1]);
                                    }
                                    // Example: the line time="..." id="12" status="0" splits on
                                    // quotes into time=, the time, id=, 12, status=, 0 and a
                                    // trailing empty piece. At the segment id=, which trims to
                                    // three characters, EmployeeId becomes 12.
                                    if (record[recordIndex].IndexOf(FaceHanvonParamsTagsType.id.ToString()) > -1 && record[recordIndex].EndsWith("=") && record[recordIndex].Trim().Length == FaceHanvonParamsTagsType.id.ToString().Length + 1) {
                                        logRecord.EmployeeId = record[recordIndex + 1];
                                    }
                                    if (record[recordIndex].IndexOf(FaceHanvonParamsTagsType.workcode.ToString()) > -1 && record[recordIndex].EndsWith("=") && record[recordIndex].Trim().Length == FaceHanvonParamsTagsType.workcode.ToString().Length + 1) {
                                        // Workcode and EmployeeId are kept as text, so leading
                                        // zeros survive.
                                        logRecord.Workcode = record[recordIndex + 1];
                                    }
                                    if (record[recordIndex].IndexOf(FaceHanvonParamsTagsType.status.ToString()) > -1 && record[recordIndex].EndsWith("=") && record[recordIndex].Trim().Length == FaceHanvonParamsTagsType.status.ToString().Length + 1) {
                                        // An empty status is read as 0. A non-numeric status makes
                                        // Convert.ToInt16 throw and aborts the whole download.
                                        if (record[recordIndex + 1].Equals("")) {
                                            logRecord.Status = 0;
                                        }
                                        else {
                                            logRecord.Status = Convert.ToInt16(record[recordIndex + 1]);
                                        }
                                    }
                                    if (record[recordIndex].IndexOf(FaceHanvonParamsTagsType.card_src.ToString()) > -1 && record[recordIndex].EndsWith("=") && record[recordIndex].Trim().Length == FaceHanvonParamsTagsType.card_src.ToString().Length + 1) {
                                        // The card_src text is passed to the record's
                                        // SetCardsrcFromStr exactly as received.
                                        logRecord.SetCardsrcFromStr(record[recordIndex + 1]);
                                    }
                                }
                                // Records without an employee id are dropped, and so are records
                                // at exactly startDateTime, because the comparison is strict.
                                if (logRecord.EmployeeId != "" && logRecord.DateTimeMarkingPoint > startDateTime) {
                                    resultList.Add(logRecord);
                                }
                            }
                        }
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                // Records are returned in the order their lines appear in the reply.
                return resultList.ToArray();
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Makes one device call for the ID list, then one more per administrator.
        /// </summary>
        public override FaceHanvonMaster[] GetAllFaceHanvonMaster() {
            // resultList is returned only after every fetch has succeeded.
            List<FaceHanvonMaster> resultList = new List<FaceHanvonMaster>();
            // A failure on any single fetch throws out of the loop, and the administrators already
            // read are discarded along with resultList.
            foreach (int id in GetAllFaceHanvonMasterIDs()) {
                resultList.Add(GetFaceHanvonMaster(id));
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Reads one administrator. Fields missing from the reply keep the FaceHanvonMaster
        /// defaults.
        /// </summary>
        public override FaceHanvonMaster GetFaceHanvonMaster(int id) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                // result starts as a new FaceHanvonMaster. Face is built below by concatenation,
                // so its starting value becomes the prefix of the joined templates.
                FaceHanvonMaster result = new FaceHanvonMaster();

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.id, id.ToString()));
                func = CreateFunction(FaceHanvonMethodsType.GetManager, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);


                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    // lista_param splits the reply into segments. As the loop assumes, a tag
                    // segment ending in = is followed by its value at the next index.
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    // foreach gives no position, so index is kept in step by hand and incremented
                    // once per segment at the bottom of the loop.
                    int index = 0;
                    foreach (string lp in reg) {
                        // This is a strict match: the segment must contain id, end in = and trim
                        // to three characters. A segment such as dev_id= is therefore not taken
                        // for this field.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.id.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.id.ToString().Length + 1) {
                            // int.Parse throws on a non-numeric id. The catch turns that into a
                            // plain Exception and the read fails.
                            result.Id = int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.name.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.name.ToString().Length + 1) {
                            result.Name = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.card_num.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.card_num.ToString().Length + 1) {
                            // 0Xffffffff is the device's marker for no card and maps to an empty
                            // CardNumber. The writer sends the same marker back for an empty
                            // number.
                            if (reg[index + 1].Equals("0Xffffffff")) {
                                result.CardNumber = "";
                            }
                            else {
                                // ConvertSerialToDecimal turns the device's card form into the
                                // decimal text held in CardNumber. SetFaceHanvonMaster calls
                                // ConvertDecimalToSerial with the same false argument, so a card
                                // survives a read and rewrite only while the two conversions stay
                                // inverse.
                                result.CardNumber = result.ConvertSerialToDecimal(reg[index + 1], false);
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.pass_word.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.pass_word.ToString().Length + 1) {
                            // The password is taken exactly as sent.
                            result.Password = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.enter_type.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.enter_type.ToString().Length + 1) {
                            // Unknown enter types fall back to IdAndPassword, which then clears
                            // Face below.
                            if (reg[index + 1] == "id&password") {
                                result.EnterType = FaceHanvonMasterEnterType.IdAndPassword;
                            }
                            else if (reg[index + 1] == "id&face") {
                                result.EnterType = FaceHanvonMasterEnterType.IdAndFace;
                            }
                            else if (reg[index + 1] == "card&face") {
                                result.EnterType = FaceHanvonMasterEnterType.CardAndFace;
                            }
                            else {
                                result.EnterType = FaceHanvonMasterEnterType.IdAndPassword;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.face_data.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.face_data.ToString().Length + 1) {
                            // Each template is followed by FACE_LINE_BREAK, so two templates give
                            // T1+sep+T2+sep. The writer splits with RemoveEmptyEntries to drop the
                            // trailing empty piece.
                            result.Face = result.Face + reg[index + 1] + FACE_LINE_BREAK;
                        }
                        // This must run on every pass, including passes that matched nothing, or
                        // later tags would read the wrong neighbour.
                        index++;
                    }
                    // A password-only administrator never carries face data, even if the device
                    // returned some.
                    if (result.EnterType == FaceHanvonMasterEnterType.IdAndPassword) {
                        result.Face = "";
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return result;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// One SetManager command per administrator. The first failure stops the rest, and earlier
        /// ones stay written. CardNumber, Password and Face must not be null.
        /// </summary>
        public override void SetFaceHanvonMaster(FaceHanvonMaster[] masterList) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                // A null masterList throws at the foreach, and the catch rewraps it as a plain
                // Exception before any command is sent.
                foreach (FaceHanvonMaster master in masterList) {
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.id, master.Id.ToString()));
                    // Name is sent as given, except that CreateFunction strips double quotes and
                    // sends a null value as empty.
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.name, master.Name));
                    // Sent as an empty value.
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.valid, ""));
                    // CardAndFace and IdAndFace map to their wire texts. Every other enter type,
                    // including one outside the enum's named members, is written as id&password.
                    switch (master.EnterType) {
                        case FaceHanvonMasterEnterType.CardAndFace:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "card&face"));
                            break;
                        case FaceHanvonMasterEnterType.IdAndFace:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "id&face"));
                            break;
                        default:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "id&password"));
                            // Clears Face on the caller's object as well as for the command. A
                            // password-only entry then goes through the blank-template branch
                            // below.
                            master.Face = "";
                            break;
                    }
                    if (master.CardNumber.Equals("")) {
                        // An empty card number becomes 0Xffffffff, the same marker that
                        // GetFaceHanvonMaster turns back into an empty string, so an administrator
                        // without a card round-trips.
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.card_num, "0Xffffffff"));
                    }
                    else{
                        params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.card_num, master.ConvertDecimalToSerial(master.CardNumber, false)));
                    }
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.pass_word, master.Password));

                    if (master.Face.Equals("")) {
                        // With no face, 18 blank templates of 875 '/' characters are sent, so a
                        // full set of face_data fields is always present.
                        for (short i = 0; i < 18; i++) {
                            // CreateFunction writes each of these 18 pairs as face_data. With a
                            // stored face, the number of pairs instead equals the number of
                            // templates split out below.
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.face_data, "/".PadRight(875, '/')));
                        }
                    }
                    else {
                        // Templates split from the joined Face string, one face_data pair each.
                        // Empty pieces, such as the one left by the trailing separator, are
                        // skipped.
                        foreach (string f in master.Face.Split(new string[] { FACE_LINE_BREAK }, StringSplitOptions.RemoveEmptyEntries)) {
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.face_data, f.Replace(FACE_LINE_BREAK, "")));
                        }
                    }

                    // The header devInfo was built once before the loop and is reused for every
                    // administrator in the list.
                    func = this.CreateFunction(FaceHanvonMethodsType.SetManager, params_values);
                    HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                    if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                        // Administrators before the failing one are already stored on the device,
                        // and those after it are not sent.
                        throw new FaceHanvonException(errorCode);
                    }
                    // A fresh list per administrator so parameters are not carried into the next
                    // command.
                    params_values = new List<FaceHanvonParams>();
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Deletes administrators one call at a time. A failure stops the loop, and those already
        /// deleted stay deleted.
        /// </summary>
        public override void DeleteAllFaceHanvonMaster() {
            // The ID list is fetched once before deleting, so it is not re-read between deletions.
            foreach (int id in GetAllFaceHanvonMasterIDs()) {
                DeleteFaceHanvonMaster(id);
            }
        }

        /// <summary>
        /// Sends DeleteManager(id="...") for one administrator and decides success from the reply
        /// alone.
        /// </summary>
        public override void DeleteFaceHanvonMaster(int id) {

            try {
                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.id, id.ToString()));
                func = CreateFunction(FaceHanvonMethodsType.DeleteManager, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Reads one employee. Fields missing from the reply keep the FaceHanvonEmployee defaults.
        /// </summary>
        public override FaceHanvonEmployee GetFaceHanvonEmployee(int id) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                // employee starts with FaceHanvonEmployee defaults. EnterType changes only when
                // one of the listed codes matches.
                FaceHanvonEmployee employee = new FaceHanvonEmployee();

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.id, id.ToString()));
                func = this.CreateFunction(FaceHanvonMethodsType.GetEmployee, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.id.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.id.ToString().Length + 1) {
                            // Uses the same strict tag match as for administrators, and int.Parse
                            // throws on a non-numeric id.
                            employee.Id = int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.name.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.name.ToString().Length + 1) {
                            employee.Name = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.card_num.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.card_num.ToString().Length + 1) {
                            // The 0Xffffffff marker is read as no card here too, although
                            // SetFaceHanvonEmployee sends an empty card_num rather than the
                            // marker.
                            if (reg[index + 1].Equals("0Xffffffff")) {
                                employee.CardNumber = "";
                            }
                            else {
                                // Converted with ConvertSerialToDecimal, the partner of the
                                // ConvertDecimalToSerial call in SetFaceHanvonEmployee.
                                employee.CardNumber = employee.ConvertSerialToDecimal(reg[index + 1], false);
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.enter_type.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.enter_type.ToString().Length + 1) {
                            // The device may send these codes with or without a leading zero, so
                            // both spellings are accepted. Any other code leaves EnterType at 0.
                            if (reg[index + 1] == "0X08" || reg[index + 1] == "0X8") {
                                employee.EnterType = FaceHanvonEmployeeEnterType.Card;
                            }
                            else if (reg[index + 1] == "0X04" || reg[index + 1] == "0X4") {
                                employee.EnterType = FaceHanvonEmployeeEnterType.CardAndFace;
                            }
                            else if (reg[index + 1] == "0X02" || reg[index + 1] == "0X2") {
                                employee.EnterType = FaceHanvonEmployeeEnterType.CardAndPhoto;
                            }
                            else if (reg[index + 1] == "0X01" || reg[index + 1] == "0X1") {
                                employee.EnterType = FaceHanvonEmployeeEnterType.Face;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.authority.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.authority.ToString().Length + 1) {
                            // Permission codes. An unrecognised code leaves PermissionType at its
                            // default.
                            if (reg[index + 1] == "0XAA") {
                                employee.PermissionType = FaceHanvonEmployeePermissionType.AccessOnly;
                            }
                            else if (reg[index + 1] == "0X0") {
                                employee.PermissionType = FaceHanvonEmployeePermissionType.AttendanceAndAccess;
                            }
                            else if (reg[index + 1] == "0X55") {
                                employee.PermissionType = FaceHanvonEmployeePermissionType.AttendanceOnly;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.face_data.ToString()) > -1 && lp.EndsWith("=") && lp.Trim().Length == FaceHanvonParamsTagsType.face_data.ToString().Length + 1) {
                            // Two templates T1 and T2 give Face = T1 + separator + T2 + separator.
                            // SetFaceHanvonEmployee splits that back into two face_data pairs.
                            employee.Face = employee.Face + reg[index + 1] + FACE_LINE_BREAK;
                        }
                        // Kept in step with the foreach, so reg[index + 1] is always the segment
                        // after lp.
                        index++;
                    }
                    // An enter type of 0 means no code was recognised. Card-and-photo users keep
                    // no face template, so Face is cleared in both cases.
                    if (employee.EnterType == 0 || employee.EnterType == FaceHanvonEmployeeEnterType.CardAndPhoto) {
                        employee.Face = "";
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return employee;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Makes one device call for the ID list, then one more per employee.
        /// </summary>
        public override FaceHanvonEmployee[] GetAllFaceHanvonEmployee() {
            List<FaceHanvonEmployee> resultList = new List<FaceHanvonEmployee>();
            // One GetEmployeeID call is made, then one GetEmployee call per id. The first failure
            // throws, and the employees already read are dropped with resultList.
            foreach (int id in GetAllFaceHanvonEmployeeIDs()) {
                resultList.Add(GetFaceHanvonEmployee(id));
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// One SetEmployee command per employee. The first failure stops the rest, and earlier ones
        /// stay written. An EnterType or PermissionType outside the switches sends no field for it.
        /// </summary>
        public override void SetFaceHanvonEmployee(FaceHanvonEmployee[] employeeList) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                // A null employeeList throws at the foreach and reaches the caller as a plain
                // Exception.
                foreach (FaceHanvonEmployee employee in employeeList) {
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.id, employee.Id.ToString()));
                    params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.name, employee.Name));
                    switch (employee.EnterType){
                        case FaceHanvonEmployeeEnterType.Card:
                            // The writer sends the two-digit form 0X08. GetFaceHanvonEmployee
                            // accepts both 0X08 and 0X8, so either device spelling reads back.
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "0X08"));
                            break;
                        case FaceHanvonEmployeeEnterType.CardAndFace:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "0X04"));
                            break;
                        case FaceHanvonEmployeeEnterType.CardAndPhoto:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "0X02"));
                            break;
                        case FaceHanvonEmployeeEnterType.Face:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.enter_type, "0X01"));
                            break;
                    }
                    switch (employee.PermissionType) {
                        case FaceHanvonEmployeePermissionType.AccessOnly:
                            // Permission codes mirror the reader exactly: 0XAA, 0X0 and 0X55. 0X0
                            // has a single digit, and the reader matches that exact text.
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.authority, "0XAA"));
                            break;
                        case FaceHanvonEmployeePermissionType.AttendanceAndAccess:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.authority, "0X0"));
                            break;
                        case FaceHanvonEmployeePermissionType.AttendanceOnly:
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.authority, "0X55"));
                            break;
                    }
                    // Face-only users get no card_num field. Others send an empty value when they
                    // have no card, rather than the 0Xffffffff marker used for administrators.
                    if (!employee.EnterType.Equals(FaceHanvonEmployeeEnterType.Face)) {
                        if (employee.CardNumber.Equals("")) {
                            // An employee without a card is sent card_num with an empty value.
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.card_num, ""));
                        }
                        else {
                            // ConvertDecimalToSerial turns the decimal CardNumber into the device
                            // form, and GetFaceHanvonEmployee converts it back with
                            // ConvertSerialToDecimal.
                            params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.card_num, employee.ConvertDecimalToSerial(employee.CardNumber, false)));
                        }
                    }
                    // Face data is only sent for modes that use a face. Without a stored face, 18
                    // blank 875-character templates are sent.
                    if (employee.EnterType == FaceHanvonEmployeeEnterType.CardAndFace || employee.EnterType == FaceHanvonEmployeeEnterType.Face) {
                        // A null Face throws here for the two face modes. Card and CardAndPhoto
                        // employees skip this block, so their Face is not read.
                        if (employee.Face.Equals("")) {
                            for (short i = 0; i < 18; i++) {
                                // These blank templates match the administrator writer: 18 of
                                // them, each 875 slash characters.
                                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.face_data, "/".PadRight(875, '/')));
                            }
                        }
                        else {
                            // RemoveEmptyEntries drops the empty piece after the trailing
                            // separator, so T1+sep+T2+sep sends exactly two face_data pairs.
                            foreach (string f in employee.Face.Split(new string[] { FACE_LINE_BREAK }, StringSplitOptions.RemoveEmptyEntries)) {
                                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.face_data, f.Replace(FACE_LINE_BREAK, "")));
                            }
                        }
                    }

                    // Example for a Card employee with id 7 and AccessOnly permission:
                    // SetEmployee(id="7" name="..." enter_type="0X08" authority="0XAA"
                    // card_num="..." ).
                    func = this.CreateFunction(FaceHanvonMethodsType.SetEmployee, params_values);
                    HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                    if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                        throw new FaceHanvonException(errorCode);
                    }
                    // A new list per employee, so the next command starts without this employee's
                    // pairs.
                    params_values = new List<FaceHanvonParams>();
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes one employee by id.
        /// </summary>
        public override void DeleteFaceHanvonEmployee(int id) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // Deletes a single employee. DeleteAllFaceHanvonEmployees clears them all in one
                // command instead.
                params_values.Add(new FaceHanvonParams(FaceHanvonParamsTagsType.id, id.ToString()));
                func = this.CreateFunction(FaceHanvonMethodsType.DeleteEmployee, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Sends DeleteAllEmployee(), removing every employee in one command.
        /// </summary>
        public override void DeleteAllFaceHanvonEmployees() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // DeleteAllEmployee takes no parameters, so the header alone addresses the device.
                func = this.CreateFunction(FaceHanvonMethodsType.DeleteAllEmployee, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                if (!CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion

        #region .:: PRIVATE METHODS :: .

        /// <summary>
        /// Reads employee IDs from the device. Every segment containing "id" is treated as an ID
        /// tag, so the value after it must parse as an integer or the whole read fails.
        /// </summary>
        private List<int> GetAllFaceHanvonEmployeeIDs() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                List<int> employeeIDList = new List<int>();

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                // GetEmployeeID is sent with no parameters.
                func = this.CreateFunction(FaceHanvonMethodsType.GetEmployeeID, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.id.ToString()) > -1) {
                            // Convert.ToInt32 takes the next segment. If the matching segment is
                            // the last one, reg[index + 1] is out of range, and the
                            // IndexOutOfRangeException reaches the caller as a plain Exception.
                            employeeIDList.Add(Convert.ToInt32(reg[index + 1]));
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                // IDs come back in reply order, and an id repeated in the reply appears twice in
                // the list.
                return employeeIDList;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Same parsing as the employee ID list, against GetManagerID.
        /// </summary>
        private List<int> GetAllFaceHanvonMasterIDs() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                List<int> masterIDList = new List<int>();

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();
                func = this.CreateFunction(FaceHanvonMethodsType.GetManagerID, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);

                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.id.ToString()) > -1) {
                            masterIDList.Add(Convert.ToInt32(reg[index + 1]));
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                // GetAllFaceHanvonMaster and DeleteAllFaceHanvonMaster both walk this list in the
                // order returned.
                return masterIDList;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Fills only the fields present in the reply; the others keep the caller's values. Tags
        /// are matched by substring, so each tag must not appear inside another tag's name or value
        /// segment.
        /// </summary>
        private void GetWiegandOut(ref short areaBit, ref int areaValue, ref short cardBit, ref FaceHanvonWiegandContentType contentType,
                                   ref short evenEnd, ref short evenStart, ref short interval, ref short oddEnd, ref short oddStart,
                                   ref short oemBit, ref int oemValue, ref FaceHanvonWiegandPatternType patternType, ref short pulseWidth, ref short siteCode) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                // GetWiegandOut takes no parameters, and all fourteen values come from one reply.
                func = this.CreateFunction(FaceHanvonMethodsType.GetWiegandOut, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // short.Parse throws OverflowException for a value outside -32768 to
                        // 32767, and the catch rewraps it. area_value and oem_value use int.Parse
                        // instead.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.area_bit.ToString()) > -1) {
                            areaBit = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.area_value.ToString()) > -1) {
                            areaValue = int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.card_bit.ToString()) > -1) {
                            cardBit = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.content.ToString()) > -1) {
                            // Only the exact text id gives UserID. card, an empty value or
                            // anything else becomes CardNumber.
                            if (reg[index + 1].Equals("id")) {
                                contentType = FaceHanvonWiegandContentType.UserID;
                            }
                            else {
                                contentType = FaceHanvonWiegandContentType.CardNumber;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.event_end.ToString()) > -1) {
                            evenEnd = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.event_start.ToString()) > -1) {
                            evenStart = short.Parse(reg[index + 1]);
                        }
                        // interval is matched by substring, so any segment containing interval
                        // sets it, and the last such segment wins.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.interval.ToString()) > -1) {
                            interval = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.odd_end.ToString()) > -1) {
                            oddEnd = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.odd_start.ToString()) > -1) {
                            oddStart = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.oem_bit.ToString()) > -1) {
                            oemBit = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.oem_value.ToString()) > -1) {
                            oemValue = int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.pattern.ToString()) > -1) {
                            // An unknown pattern leaves patternType as the caller set it.
                            if (reg[index + 1].Equals("w26")) {
                                patternType = FaceHanvonWiegandPatternType.w26;
                            }
                            else if (reg[index + 1].Equals("w26_site")) {
                                patternType = FaceHanvonWiegandPatternType.w26_site;
                            }
                            else if (reg[index + 1].Equals("w34")) {
                                patternType = FaceHanvonWiegandPatternType.w34;
                            }
                            else if (reg[index + 1].Equals("w34_site")) {
                                patternType = FaceHanvonWiegandPatternType.w34_site;
                            }
                            else if (reg[index + 1].Equals("customize")) {
                                patternType = FaceHanvonWiegandPatternType.customize;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.pulse_width.ToString()) > -1) {
                            pulseWidth = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.site_code.ToString()) > -1) {
                            siteCode = short.Parse(reg[index + 1]);
                        }
                        // Kept in step with the foreach, as in the other readers.
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// A status other than "enable" reads as disabled.
        /// </summary>
        private void GetMagneAlarm(ref bool dsaEnable, ref short dsaDelay, ref short dsaPeriod) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = this.CreateFunction(FaceHanvonMethodsType.GetMagneAlarm, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // The tag test is a substring match on status, while the value must equal
                        // enable exactly. disable or an empty value gives false.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.status.ToString()) > -1) {
                            if (reg[index + 1].Equals(FaceHanvonParamsTagsType.enable.ToString())) {
                                dsaEnable = true;
                            }
                            else {
                                dsaEnable = false;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.magne_delay.ToString()) > -1) {
                            // A missing magne_delay or magne_period leaves the caller's value in
                            // place.
                            dsaDelay = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.magne_period.ToString()) > -1) {
                            dsaPeriod = short.Parse(reg[index + 1]);
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Reads the values written by SetFRAlarm. An exact enable status gives true, and fr_times
        /// and fr_period are parsed as shorts into the caller's variables, which keep their values
        /// for any tag the reply lacks.
        /// </summary>
        private void GetFRAlarm(ref bool fraEnabled, ref short fraTimes, ref short fraPeriods) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = this.CreateFunction(FaceHanvonMethodsType.GetFRAlarm, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.status.ToString()) > -1) {
                            if (reg[index + 1].Equals(FaceHanvonParamsTagsType.enable.ToString())) {
                                fraEnabled = true;
                            }
                            else {
                                fraEnabled = false;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.fr_times.ToString()) > -1) {
                            fraTimes = short.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.fr_period.ToString()) > -1) {
                            fraPeriods = short.Parse(reg[index + 1]);
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Walks the reply in the order bell_number, bell_sound, alarm_time, bell_times, status.
        /// Fields missing from that order are skipped, and each bell is added once its block is
        /// read. Reading past the last field throws IndexOutOfRange, which aborts the call.
        /// </summary>
        private List<FaceHanvonBell> GetBell() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                List<FaceHanvonBell> result = new List<FaceHanvonBell>();

                devInfo = GetDeviceInfo();
                FaceHanvonBell bell;
                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetBell, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    // Unlike the other readers, index is advanced inside the body as fields are
                    // consumed, and the for statement adds one more step after each bell block.
                    for (index = 0; index < reg.Length; index++) {
                        // Example: the segments bell_number=, 1, bell_sound=, 2, alarm_time=,
                        // 07:05, bell_times=, 3, status=, enable give bell 1 with sound 2 at
                        // 07:05, ringing 3 times, enabled. index ends on enable, and the loop step
                        // moves past it.
                        if (reg[index].IndexOf(FaceHanvonParamsTagsType.bell_number.ToString()) > -1) {
                            bell = new FaceHanvonBell();
                            // The pre-increment reads the value after the tag, and the next line
                            // moves to the following tag.
                            bell.BellNumber = short.Parse(reg[++index]);
                            index++;
                            if (reg[index].IndexOf(FaceHanvonParamsTagsType.bell_sound.ToString()) > -1) {
                                bell.BellSound = short.Parse(reg[++index]);
                                index++;
                            }
                            if (reg[index].IndexOf(FaceHanvonParamsTagsType.alarm_time.ToString()) > -1) {
                                index++;
                                // Expects "HH:mm" with two-digit parts. "07:05" gives 7:05 on a
                                // 1900-01-01 placeholder date, while "7:5" would fail.
                                bell.AlarmTime = new DateTime(1900, 1, 1, int.Parse(reg[index].Substring(0, 2)), int.Parse(reg[index].Substring(3, 2)), 0);
                                index++;
                            }
                            if (reg[index].IndexOf(FaceHanvonParamsTagsType.bell_times.ToString()) > -1) {
                                bell.BellTimes = short.Parse(reg[++index]);
                                index++;
                            }
                            if (reg[index].IndexOf(FaceHanvonParamsTagsType.status.ToString()) > -1) {
                                index++;
                                // The value is matched by substring. disable does not contain
                                // enable, so it gives false, while enable gives true.
                                if (reg[index].IndexOf(FaceHanvonParamsTagsType.enable.ToString()) > -1) {
                                    bell.IsEnable = true;
                                }
                                else {
                                    bell.IsEnable = false;
                                }
                            }
                            // The bell is added even if some fields were missing, and those fields
                            // keep the FaceHanvonBell defaults.
                            result.Add(bell);
                        }
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return result;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Times go onto a 1900-01-01 placeholder date and need two-digit "HH:mm". Parts missing
        /// from the reply keep the caller's values.
        /// </summary>
        private void GetOnOffSchedule(ref bool turnOffEnabled, ref bool turnOnEnabled, ref DateTime turnOnTime, ref DateTime turnOffTime) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetOnOffSchedule, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // turn_on_status and turn_on_time are distinct names, so each test fires
                        // only on segments holding its own name. The value must equal enable
                        // exactly.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.turn_on_status.ToString()) > -1) {
                            if (reg[index + 1].Equals(FaceHanvonParamsTagsType.enable.ToString())) {
                                turnOnEnabled = true;
                            }
                            else {
                                turnOnEnabled = false;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.turn_on_time.ToString()) > -1) {
                            // Substring(0, 2) and Substring(3, 2) take the hour and minute of a
                            // value like 18:30. A shorter value such as 7:5 makes Substring throw,
                            // which ends the read.
                            turnOnTime = new DateTime(1900, 1, 1, int.Parse(reg[index + 1].Substring(0, 2)), int.Parse(reg[index + 1].Substring(3, 2)), 0);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.turn_off_status.ToString()) > -1) {
                            if (reg[index + 1].Equals(FaceHanvonParamsTagsType.enable.ToString())) {
                                turnOffEnabled = true;
                            }
                            else {
                                turnOffEnabled = false;
                            }
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.turn_off_time.ToString()) > -1) {
                            turnOffTime = new DateTime(1900, 1, 1, int.Parse(reg[index + 1].Substring(0, 2)), int.Parse(reg[index + 1].Substring(3, 2)), 0);
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Returns the first status found. A reply without one reads as disabled.
        /// </summary>
        private bool GetRemoveAlarm() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetRemoveAlarm, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // Returns on the first segment containing status, so later status tags in
                        // the reply are not examined.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.status.ToString()) > -1) {
                            if (reg[index + 1].Equals(FaceHanvonParamsTagsType.enable.ToString())) {
                                return true;
                            }
                            else {
                                return false;
                            }
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return false;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Returns the first interval found, or 0 when the reply has none.
        /// </summary>
        private int GetAttendanceInterval() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetAttendanceInterval, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.interval.ToString()) > -1) {
                            // int.Parse throws on an empty or non-numeric value, and the catch
                            // rewraps it. An empty interval therefore does not read as 0.
                            return int.Parse(reg[index + 1]);
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return 0;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Always returns true on success. Failure throws instead of returning false.
        /// </summary>
        private bool GetMAC_SN(ref string mac, ref string sn) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetMAC_SN, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // The tag tests are case-sensitive substring matches, and a later match
                        // overwrites an earlier one, so the last SN and the last MAC in the reply
                        // win.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.SN.ToString()) > -1) {
                            sn = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.MAC.ToString()) > -1) {
                            mac = reg[index + 1];
                        }
                        index++;
                    }
                    return true;
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Returns the first volume found, or 0 when the reply has none.
        /// </summary>
        private int GetVolume() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetVolume, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.volume.ToString()) > -1) {
                            // int.Parse throws on an empty value here, unlike GetDevInfo, which
                            // reads an empty volume as 0.
                            return int.Parse(reg[index + 1]);
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return 0;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Joins the date and time values into one string for Convert.ToDateTime, using the current
        /// culture. If either is missing or malformed the parse throws.
        /// </summary>
        private DateTime GetDateTime() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                DateTime result;

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = CreateFunction(FaceHanvonMethodsType.GetDateTime, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    // dateTime is built from two tags: date sets it, and time appends a space and
                    // its own value.
                    string dateTime = "";
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.date.ToString()) > -1) {
                            dateTime = reg[index + 1];
                        }
                        // Order matters. If time comes before date in the reply, the later date
                        // overwrites the joined text and the time is lost. Any segment containing
                        // time, such as start_time, would also append.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.time.ToString()) > -1) {
                            dateTime = (dateTime + " " + reg[index + 1]);
                        }
                        index++;
                    }
                    // A reply with neither tag leaves dateTime empty, so Convert.ToDateTime throws
                    // FormatException, which the catch rewraps.
                    result = Convert.ToDateTime(dateTime);
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return result;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Values are kept as the device sends them. Formatting happens in GetFaceHanvonStatus.
        /// </summary>
        private FaceNetInfo GetNetInfo() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                FaceNetInfo netInfo = new FaceNetInfo();

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = this.CreateFunction(FaceHanvonMethodsType.GetNetInfo, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // Tag and value segments are both tested, so ip matches any segment
                        // containing those two letters, and the last match sets Ip.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.ip.ToString()) > -1) {
                            netInfo.Ip = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.netmask.ToString()) > -1) {
                            netInfo.Mask = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.gateway.ToString()) > -1) {
                            netInfo.Gateway = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.commukey.ToString()) > -1) {
                            // Commukey is stored in netInfo, but GetFaceHanvonStatus copies only
                            // Ip, Mask and Gateway from it.
                            netInfo.Commukey = reg[index + 1];
                        }
                        index++;
                    }
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }

                return netInfo;
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Empty numeric fields are read as 0. Non-empty non-numeric ones throw. Tags are matched
        /// by substring, so a tag contained in a longer one, such as ip inside another name, also
        /// fires on that segment.
        /// </summary>
        private FaceInfo GetDevInfo() {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                FaceInfo result = new FaceInfo();

                devInfo = GetDeviceInfo();

                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                func = this.CreateFunction(FaceHanvonMethodsType.GetDeviceInfo, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        // The substring test also fires on any segment that holds dev_id inside a
                        // longer name.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.dev_id.ToString()) > -1) {
                            result.Dev_id = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.time.ToString()) > -1) {
                            // Convert.ToDateTime uses the current culture. Unlike the numeric
                            // fields, this one has no empty-value guard, so an empty time throws.
                            result.Time = Convert.ToDateTime(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.volume.ToString()) > -1) {
                            // An empty volume becomes 0, and a non-numeric one throws.
                            result.Volume = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.edition.ToString()) > -1) {
                            result.Edition = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.wiegen.ToString()) > -1) {
                            result.Weigen = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.ip.ToString()) > -1) {
                            result.Ip = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.gateway.ToString()) > -1) {
                            result.Gateway = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.netmask.ToString()) > -1) {
                            result.Netmask = reg[index + 1];
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.mac2.ToString()) > -1) {
                            // The MAC here is read from the mac2 tag.
                            result.Mac = reg[index + 1];
                        }
                        // The second test stops managernum from firing on max_managernum, which
                        // contains it. The segment max_managernum= therefore sets only
                        // Max_managernum.
                        if (lp.IndexOf(FaceHanvonParamsTagsType.managernum.ToString()) > -1 && lp.IndexOf(FaceHanvonParamsTagsType.max_managernum.ToString()) == -1) {
                            result.Managernum = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.max_managernum.ToString()) > -1) {
                            result.Max_managernum = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.real_cardregist.ToString()) > -1) {
                            // Real_cardregist is parsed as a long, while its capacity and the
                            // other counts are ints.
                            result.Real_cardregist = reg[index + 1].Equals("") ? 0 : long.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.max_cardregist.ToString()) > -1) {
                            result.Max_cardregist = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.real_facerecord.ToString()) > -1) {
                            result.Real_facerecord = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.max_facerecord.ToString()) > -1) {
                            result.Max_facerecord = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.real_faceregist.ToString()) > -1) {
                            result.Real_faceregist = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.max_faceregist.ToString()) > -1) {
                            result.Max_faceregist = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.real_photorecord.ToString()) > -1) {
                            result.Real_photorecord = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.max_photorecord.ToString()) > -1) {
                            result.Max_photorecord = reg[index + 1].Equals("") ? 0 : int.Parse(reg[index + 1]);
                        }
                        index++;
                    }
                    return result;
                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// The year 2000 is a placeholder because only month and day are kept. 2000 is a leap year,
        /// so a stored 2-29 still builds.
        /// </summary>
        private void GetDayLight(ref bool isEnable, ref DateTime start, ref DateTime end) {

            try {

                string devInfo, func;
                string pRecvBuf = "";
                System.IntPtr pRecvbuff = System.IntPtr.Zero;
                uint pRecvLen = 0;
                FaceHanvonErrorType errorCode = FaceHanvonErrorType.none;

                devInfo = GetDeviceInfo();
                List<FaceHanvonParams> params_values = new List<FaceHanvonParams>();

                // Start and end use separate FaceDayLight objects, so their parsed month and day
                // do not overwrite each other.
                FaceDayLight dayLightStart = new FaceDayLight();
                FaceDayLight dayLightEnd = new FaceDayLight();


                func = this.CreateFunction(FaceHanvonMethodsType.GetDayLight, params_values);
                HwDev_Execute(devInfo, devInfo.Length, func, func.Length, ref pRecvBuf, ref pRecvLen, null);
                if (CommonFun.isCmdExecSuccess(pRecvBuf, ref errorCode)) {

                    // The enabled flag is read from the whole reply, separately from the loop.
                    isEnable = CommonFun.isEnable(pRecvBuf);
                    string[] reg = CommonFun.lista_param(pRecvBuf);
                    int index = 0;
                    foreach (string lp in reg) {
                        if (lp.IndexOf(FaceHanvonParamsTagsType.start_time.ToString()) > -1) {
                            // The text after start_time goes to FaceDayLight.setDayLight, and its
                            // Month and Day then build the date.
                            dayLightStart.setDayLight(reg[index + 1]);
                            // The hour that SetDST writes is not carried into the result, so start
                            // holds midnight of the placeholder day.
                            start = new DateTime(2000, (int)dayLightStart.Month, (int)dayLightStart.Day);
                        }
                        if (lp.IndexOf(FaceHanvonParamsTagsType.end_time.ToString()) > -1) {
                            dayLightEnd.setDayLight(reg[index + 1]);
                            // A stored end of 1-1 builds January 1 of the placeholder year. The
                            // step back below lands on December 31 of the year before, so month
                            // and day still read 12-31.
                            end = new DateTime(2000, (int)dayLightEnd.Month, (int)dayLightEnd.Day);
                            // Reverses the extra day SetDST adds to the end. A device value of
                            // 10-21 reads back as 10-20.
                            end = end.AddDays(-1);
                        }
                        index++;
                    }


                }
                else {
                    throw new FaceHanvonException(errorCode);
                }
            }
            catch (Exception ex) {
                if (ex is FaceHanvonException)
                    throw ex;
                else
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion

    }

}
