/*
 * Decodes the raw bytes of a device status reply into a snapshot of paper state, flags, operating
 * modes, generation and power settings, battery, firmware and the last print start and end times.
 * The internal constructor does all the decoding by moving one index forward through the array,
 * and only the array length decides how far it reads. A five-byte reply yields only the paper
 * state, the two flags and both modes from a shared byte. Longer replies add the REP mode,
 * generation and power-source bytes, then the battery group past nine bytes, the firmware past
 * fifteen, and twelve timestamps past sixteen. Any group that is not read keeps its default value,
 * so callers can tell an absent group from a real zero only by the reply length.
 */
using System;
using System.Runtime.InteropServices;



using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;


namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// These attributes publish the class to COM under a fixed GUID with a dual interface built
    /// from its public members, so adding, removing or reordering public members changes the
    /// interface that COM clients bind to.
    /// </summary>
    [Guid("DBF99C7C-5052-4e64-A461-9ABF0465F402")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ImmediateStatusResponse : AbstractMessage
    {
        private BobbinStateType _bobbinState;
        private bool _hasNewFingerprints;
        private bool _hasMarkingPoints;
        /// <summary>
        /// _mrpState and _repState are decoded together from byte 4 in a five-byte reply, and from
        /// bytes 4 and 5 separately in any longer reply.
        /// </summary>
        private MRPStateType _mrpState;
        private REPStateType _repState;
        /// <summary>
        /// The next three fields come from bytes 6, 7 and 8 of a long reply and keep their enum
        /// default after a five-byte reply.
        /// </summary>
        private AFDGenerationType _afdGeneration;
        private RIMGenerationType _rimGeneration;
        private AlimentationType _alimentationType;
        /// <summary>
        /// The battery level and _timeUtilyBattery are set only when the reply is longer than nine
        /// bytes; otherwise they keep their default values.
        /// </summary>
        private BatteryLevel _batteryLevel;
        private int _timeUtilyBattery;
        /// <summary>
        /// The initializer runs before the constructor body, so this value survives the early
        /// return of a five-byte reply and any reply too short to carry the firmware bytes.
        /// </summary>
        private org.pelravio.brividex.watchComm.impl.printpoint.EFirmwareType _firmwareType = org.pelravio.brividex.watchComm.impl.printpoint.EFirmwareType.MiniREPSuprema;

        /// <summary>
        /// These six AFD times are filled in the order Start1, End1, Start2, End2, Start3, End3
        /// from bytes 16 to 57, and they stay DateTime.MinValue when the reply is sixteen bytes or
        /// shorter.
        /// </summary>
        private DateTime _lastAFDStart1; private DateTime _lastAFDEnd1; private DateTime _lastAFDStart2;
        private DateTime _lastAFDEnd2; private DateTime _lastAFDStart3; private DateTime _lastAFDEnd3;

        /// <summary>
        /// These six RIM times follow the same order, filled from bytes 58 to 99, right after the
        /// AFD times.
        /// </summary>
        private DateTime _lastRIMStart1; private DateTime _lastRIMEnd1; private DateTime _lastRIMStart2;
        private DateTime _lastRIMEnd2; private DateTime _lastRIMStart3; private DateTime _lastRIMEnd3;
        

        /// <summary>
        /// The first five properties have no setter, so after construction they can only report
        /// what the constructor decoded.
        /// </summary>
        public BobbinStateType BobbinState
        {
            get { return _bobbinState; }
        }

        public bool HasNewFingerprints
        {
            get { return _hasNewFingerprints; }
        }

        public bool HasMarkingPoints
        {
            get { return _hasMarkingPoints; }
        }

        public REPStateType RepState
        {
            get { return _repState; }
        }

        public MRPStateType MRPState
        {
            get { return _mrpState; }
        }

        /// <summary>
        /// From here on each property also has a setter, so a caller can overwrite a decoded value
        /// after construction, and nothing in this class checks the new value.
        /// </summary>
        public AFDGenerationType AFDGeneration
        {
            get { return _afdGeneration; }
            set { _afdGeneration = value; }
        }

        public RIMGenerationType RIMGeneration
        {
            get { return _rimGeneration; }
            set { _rimGeneration = value; }
        }

        public AlimentationType AlimentationType
        {
            get { return _alimentationType; }
            set { _alimentationType = value; }
        }

        public BatteryLevel BatteryLevel
        {
            get { return _batteryLevel; }
            set { _batteryLevel = value; }
        }

        /// <summary>
        /// This holds the number decoded from the battery group's four time bytes (bytes 10 to 13),
        /// or 0 when the reply is too short to include that group.
        /// </summary>
        public int TimeUtilyBattery
        {
            get { return _timeUtilyBattery; }
            set { _timeUtilyBattery = value; }
        }

        /// <summary>
        /// This reports MiniREPSuprema both when the device sent that code and when the reply
        /// stopped before bytes 14 and 15.
        /// </summary>
        public org.pelravio.brividex.watchComm.impl.printpoint.EFirmwareType FirmwareType
        {
            get { return _firmwareType; }
            set { _firmwareType = value; }
        }

        #region AFD's last Start & End Print
        /// <summary>
        /// Start1 pairs with End1, and so on. Each value is a decoded time, the fallback used for
        /// an impossible date, or DateTime.MinValue when the reply ends before byte 16.
        /// </summary>
        public DateTime LastAFDStart1
        {
            get { return _lastAFDStart1; }
            set { _lastAFDStart1 = value; }
        }

        public DateTime LastAFDEnd1
        {
            get { return _lastAFDEnd1; }
            set { _lastAFDEnd1 = value; }
        }

        public DateTime LastAFDStart2
        {
            get { return _lastAFDStart2; }
            set { _lastAFDStart2 = value; }
        }

        public DateTime LastAFDEnd2
        {
            get { return _lastAFDEnd2; }
            set { _lastAFDEnd2 = value; }
        }

        public DateTime LastAFDStart3
        {
            get { return _lastAFDStart3; }
            set { _lastAFDStart3 = value; }
        }

        public DateTime LastAFDEnd3
        {
            get { return _lastAFDEnd3; }
            set { _lastAFDEnd3 = value; }
        }
        #endregion

        #region RIM's last Start & End Print
        /// <summary>
        /// These times can take the same three kinds of value as the AFD times, but are decoded
        /// from the 42 bytes that follow them.
        /// </summary>
        public DateTime LastRIMStart1
        {
            get { return _lastRIMStart1; }
            set { _lastRIMStart1 = value; }
        }

        public DateTime LastRIMEnd1
        {
            get { return _lastRIMEnd1; }
            set { _lastRIMEnd1 = value; }
        }

        public DateTime LastRIMStart2
        {
            get { return _lastRIMStart2; }
            set { _lastRIMStart2 = value; }
        }

        public DateTime LastRIMEnd2
        {
            get { return _lastRIMEnd2; }
            set { _lastRIMEnd2 = value; }
        }

        public DateTime LastRIMStart3
        {
            get { return _lastRIMStart3; }
            set { _lastRIMStart3 = value; }
        }

        public DateTime LastRIMEnd3
        {
            get { return _lastRIMEnd3; }
            set { _lastRIMEnd3 = value; }
        }
        #endregion

        /// <summary>
        /// Decodes a status reply whose fields are read in a fixed order; the length of the reply
        /// decides which optional groups are present, so the order of reads must match the device
        /// layout exactly.
        /// </summary>
        internal ImmediateStatusResponse(byte[] data)
        {
            // These six locals are scratch values shared by all twelve timestamps, and each decode
            // overwrites every one of them before it builds a DateTime.
            int day, month, year, hour, minute, second;
            // yearTemp is shared by every timestamp. Both of its bytes are rewritten before each
            // in-place reverse, so the order left by the previous reversal never carries over.
            byte[] yearTemp = new byte[2], temp;            
            // aux is a one-byte buffer reused for every single-byte field, so each value must be
            // converted before the next data[i++] overwrites it.
            byte[] aux = new byte[1];            

            // Byte 0 is the paper roll state: 0 means Ok, 1 means Low, and any other value counts
            // as Finished.
            int i = 0;
            // i is the only cursor and every read moves it forward by one, so adding or removing a
            // read shifts the position of every field after it.
            aux[0] = data[i++];
            _bobbinState = Util.BCDtoInt64(aux) == 0 ? BobbinStateType.OK :
                Util.BCDtoInt64(aux) == 1 ? BobbinStateType.LittlePaper : BobbinStateType.NoPaper;
            aux[0] = data[i++];
            // Any nonzero value counts as true, for this flag and the next.
            _hasNewFingerprints = (Util.BCDtoInt64(aux) == 0 ? false : true);
            aux[0] = data[i++];
            _hasMarkingPoints = (Util.BCDtoInt64(aux) == 0 ? false : true);
            // Byte 3 is skipped and never decoded.
            i++;

            // Byte 4 is read before the length check because both the short and the long layout
            // use it.
            aux[0] = data[i++];

            // A five-byte reply packs both modes into this single byte, and parsing stops here, so
            // every field after it keeps its default value.
            if (data.Length == 5)
            {

                // The combined code decides both modes at once, and REP is NormalOperation only
                // for code 0.
                ulong mMRP = Util.BCDtoInt64(aux);
                // Codes above 3 leave both modes at their default value. The check for less than
                // zero can never be true for a ulong.
                if (mMRP > 3 || mMRP < 0)
                {
                    return;
                }
                // For example, a byte that decodes to 2 sets REP to Maintenance and MRP to
                // WithoutEmployer, and a code of 4 or more has already returned above with both
                // modes unset.
                switch ((int)mMRP)
                {
                    case 0:
                        _repState = REPStateType.NormalOperation;
                        _mrpState = MRPStateType.NormalOperation;
                        break;
                    case 1:
                        _repState = REPStateType.Maintenance;
                        _mrpState = MRPStateType.NormalOperation;
                        break;
                    case 2:
                        _repState = REPStateType.Maintenance;
                        _mrpState = MRPStateType.WithoutEmployer;
                        break;
                    case 3:
                        _repState = REPStateType.Maintenance;
                        _mrpState = MRPStateType.WithoutInitialActivation;
                        break;
                    default:
                        break;
                }
                return;
            }
            else
            {

                // In the long layout byte 4 is the MRP mode alone. A value not defined in
                // MRPStateType is replaced by Unknown, which is found by comparing the enum name
                // strings.
                bool _isexist = false;
                _mrpState = (MRPStateType)(short)Util.BCDtoInt64(aux);
                // Enum.ToString gives the member name for a defined value and plain digits
                // otherwise. So if 9 is not a member, a code of 9 yields "9", matches no name, and
                // the loop ends with _isexist still false.
                foreach (object obj in Enum.GetValues(typeof(MRPStateType)))
                {
                    if (obj.ToString() == _mrpState.ToString())
                    {
                        _isexist = true;
                        break;
                    }
                }
                if (!_isexist)
                {
                    _mrpState = MRPStateType.Unknown;
                }

                // Byte 5 exists only in the long layout, which is why it is read inside this
                // branch and not before the length check.
                aux[0] = data[i++];
                // The REP mode gets no such check, so an undefined code is stored as a bare
                // number.
                _repState = (REPStateType)(short)Util.BCDtoInt64(aux);
            }
            // These three fields are read whenever the reply is not five bytes long, so a reply of
            // six to eight bytes makes the indexing run past the end of the array.
            aux[0] = data[i++];
            // After these three reads i is 9, the index where the optional battery group starts.
            _afdGeneration = (AFDGenerationType)(short)Util.BCDtoInt64(aux);
            aux[0] = data[i++];
            _rimGeneration = (RIMGenerationType)(short)Util.BCDtoInt64(aux);
            aux[0] = data[i++];
            _alimentationType = (AlimentationType)(short)Util.BCDtoInt64(aux);
            
            temp = new byte[4];

            // The battery group is five bytes: one for the level (0 Ok, 1 Low, anything else
            // Critical) and four BCD bytes for the time.
            if (data.Length > 9)
            {
                // The battery group takes bytes 9 to 13 and leaves i at 14, where the firmware
                // field starts.
                aux[0] = data[i++];
                _batteryLevel = Util.BCDtoInt64(aux) == 0 ? BatteryLevel.Regular :
                    Util.BCDtoInt64(aux) == 1 ? BatteryLevel.Small : BatteryLevel.VerySmall;
                temp = new byte[4];
                temp[0] = data[i++];
                temp[1] = data[i++];
                temp[2] = data[i++];
                temp[3] = data[i++];
                // The four time bytes come least significant first and are reversed before the BCD
                // conversion.
                Array.Reverse(temp);
                // Example: bytes b0 b1 b2 b3 as received are converted in the order b3 b2 b1 b0,
                // so the last byte on the wire supplies the highest digits of the value.
                _timeUtilyBattery = (int)Util.BCDtoInt64(temp);
            }

            // The two firmware bytes are also least significant first. If they are absent, the
            // firmware type stays at MiniREPSuprema.
            if (data.Length > 15)
            {
                // These are bytes 14 and 15. After them i is 16, where the first timestamp starts.
                temp = new byte[2];
                temp[0] = data[i++];
                temp[1] = data[i++];

                Array.Reverse(temp);
                // The decoded number is cast to EFirmwareType with no range check, so a code not
                // listed in the enum is kept as a bare number, as with the REP mode.
                _firmwareType = (org.pelravio.brividex.watchComm.impl.printpoint.EFirmwareType)
                                    int.Parse(Util.BCDtoInt64(temp).ToString());
            }

            #region Get AFD's last Start & End print
            // Each timestamp is seven BCD bytes in the order day, month, year (two bytes,
            // reversed), hour, minute, second. A date that does not exist is replaced by
            // 2000-01-01 instead of failing the whole parse.
            if (data.Length > 16)
            {

                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                // After the reverse, the second year byte on the wire comes first, so it supplies
                // the high digits of the year and the first byte supplies the low digits.
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                // Only the DateTime constructor is inside the try. It throws for values such as
                // month 13, day 31 in a thirty-day month or hour 24, and the catch turns those
                // into the fallback. A failure in the conversions above is not caught here.
                try
                {
                    _lastAFDStart1 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    // The fallback has a time of midnight, so the decoded hour, minute and second
                    // are dropped together with the bad date.
                    _lastAFDStart1 = new DateTime(2000, 1, 1);
                }

                // The other five AFD times repeat the same seven-byte pattern, each starting where
                // the one before ended: End1 at byte 23, Start2 at 30, End2 at 37, Start3 at 44
                // and End3 at 51.
                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastAFDEnd1 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastAFDEnd1 = new DateTime(2000, 1, 1);
                }

                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastAFDStart2 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastAFDStart2 = new DateTime(2000, 1, 1);
                }

                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastAFDEnd2 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastAFDEnd2 = new DateTime(2000, 1, 1);
                }

                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastAFDStart3 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastAFDStart3 = new DateTime(2000, 1, 1);
                }

                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastAFDEnd3 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastAFDEnd3 = new DateTime(2000, 1, 1);
                }
            }
            #endregion

            #region Get RIM's last Start & End print
            // This uses the same length test as the AFD block, so both blocks of six timestamps
            // are read together, 84 bytes after the firmware field.
            if (data.Length > 16)
            {

                // RIM Start1 starts at byte 58, right after AFD End3, and the six RIM times end at
                // byte 99, so the full layout spans 100 bytes.
                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastRIMStart1 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastRIMStart1 = new DateTime(2000, 1, 1);
                }


                // Each timestamp has its own try, so an impossible date in one of them sets only
                // that field to the fallback and decoding goes on with the next seven bytes.
                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());                
                try
                {
                    _lastRIMEnd1 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastRIMEnd1 = new DateTime(2000, 1, 1);
                }


                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastRIMStart2 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastRIMStart2 = new DateTime(2000, 1, 1);
                }


                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastRIMEnd2 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastRIMEnd2 = new DateTime(2000, 1, 1);
                }


                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastRIMStart3 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastRIMStart3 = new DateTime(2000, 1, 1);
                }


                day = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                month = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());

                yearTemp[0] = data[i++];
                yearTemp[1] = data[i++];
                Array.Reverse(yearTemp);
                year = int.Parse(Util.BCDtoInt64(yearTemp).ToString());

                hour = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                minute = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                second = int.Parse(Util.BCDtoInt64(new byte[1] { data[i++] }).ToString());
                try
                {
                    _lastRIMEnd3 = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                    _lastRIMEnd3 = new DateTime(2000, 1, 1);
                }
            }
            #endregion
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        public override int GetSize()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the status and power fields are listed here; the firmware type and print times are
        /// left out.
        /// </summary>
        public override string ToString()
        {
            // Each field goes on its own line below the header, and the lines are joined with "\n"
            // rather than Environment.NewLine, so the text is the same on every platform.
            string retorno = "Immediate Status Responde";
            retorno += "\nBobbin State: " + _bobbinState.ToString();
            retorno += "\nHas New Fingerprints: " + _hasNewFingerprints.ToString();
            retorno += "\nHas Marking Points: " + _hasMarkingPoints.ToString();
            retorno += "\nMRP State: " + _mrpState.ToString();
            retorno += "\nREP State: " + _repState.ToString();
            retorno += "\nAFD Generation Type: " + _afdGeneration.ToString();
            retorno += "\nRIM Generation Type: " + _rimGeneration.ToString();
            retorno += "\nAlimentation Type: " + _alimentationType.ToString();
            retorno += "\nBattery Level: " + _batteryLevel.ToString();
            // The battery time is printed as the plain decoded number, with no unit or formatting.
            retorno += "\nTime Utily Battery: " + _timeUtilyBattery.ToString();

            return retorno;
        }
    }
}
