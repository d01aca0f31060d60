/*
 * Runs one face-access terminal over an encrypted TCP link and offers it through the
 * ConcreteProtocol interface. ServerControlStart parses the key, wraps the accepted socket and
 * starts negotiation. on_connection_negotiated then stores a started FaceAccessDevice in Comm, and
 * the device-facing methods read and write that shared object, so they expect negotiation to have
 * succeeded. Most public members set type, forward one device call and rethrow any failure as
 * FaceF300ACException with an error code for that operation. Record collection, system-log
 * walking, person-list sending or deletion, and firmware upgrade run on new threads and report
 * through the Raise events. ListeningEvents turns device callbacks into the same events, each
 * tagged with watchAddress.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using org.pelravio.brividex.watchComm.api;
using System.IO;
using Inttelix.Device.Connection;
using Inttelix.Device.FaceAccess;
using System.Windows.Forms;
using Inttelix.Device.Util;
using Inttelix.Device;
using org.pelravio.brividex.watchComm.business;
using System.Threading;
using System.Net.NetworkInformation;

namespace org.pelravio.brividex.watchComm.impl.FaceF300AC
{
    /// <summary>
    /// Protocol for the face-access terminals. Every call goes through Comm.FaceAccessDevice, which
    /// exists only after on_connection_negotiated has run. Long jobs (records, system logs, person
    /// lists, firmware) run on their own threads and report back through the Raise events instead
    /// of throwing.
    /// </summary>
    class FaceF300ACProtocol : ConcreteProtocol
    {
        /// <summary>
        /// Number of bytes copied from each stored face when persons are read back. GetAllPersons
        /// and GetPersonAllData both write exactly this many bytes, so a face shorter than this
        /// makes the read throw.
        /// </summary>
        private const int SIZE_TEMPLATE = 27664;

        /// <summary>
        /// Holds the persons sent or removed by the list tasks. AddPersonAllDataInList replaces the
        /// whole instance, so set it before starting a task.
        /// </summary>
        private ListPersonAllDataF300AC LstPerson;
        /// <summary>
        /// Checked before each person in StartTaskDispatchPerson. Setting it stops the loop between
        /// persons, never in the middle of one.
        /// </summary>
        private Boolean FlagStopTransmissionListPerson = false;
        /// <summary>
        /// Stop flag for StartTaskExcludePersonList. The loop checks it before each person,
        /// StopExcludePersonInList sets it and StartExcludePersonInList clears it, so a stop ends
        /// the run between two persons.
        /// </summary>
        private Boolean FlagStopExcludePersonList = false;

        /// <summary>
        /// Kept so that transport_on_error and transport_on_disconnect can abort a running
        /// dispatch. They set it back to null afterwards, and each StartDispatchPersonInList call
        /// overwrites it with the new thread.
        /// </summary>
        private System.Threading.Thread ThreadDispatchPerson = null;
        /// <summary>
        /// Reference to the newest exclusion thread, replaced on every StartExcludePersonInList
        /// call. The transport handlers do not touch it, so an exclusion run continues after a
        /// transport error.
        /// </summary>
        private System.Threading.Thread ThreadExcludePersonList = null;
        /// <summary>
        /// Newest firmware thread from either UpdateFirmware overload. A second call replaces the
        /// reference and does not wait for the first transfer.
        /// </summary>
        private System.Threading.Thread ThreadUpdateFirmware = null;
        /// <summary>
        /// Shared by InitCapture, UnlockDoor and VerifyError for their one-shot device calls. Each
        /// call overwrites it, so it always points at the most recently started of these helpers.
        /// </summary>
        private System.Threading.Thread ThreadAux = null;
        /// <summary>
        /// Thread started by BeginTaskCollectorRecords and replaced on each call.
        /// </summary>
        private System.Threading.Thread ThreadProccessRecords = null;
        /// <summary>
        /// Thread started by BeginProccessSystemLogs and replaced on each call.
        /// </summary>
        private System.Threading.Thread ThreadProccessSystemLogs = null;

        /// <summary>
        /// An address of 0 keeps the inherited watchAddress. QueryRoomId can later overwrite it
        /// with the device's room id.
        /// </summary>
        public FaceF300ACProtocol(IComm comm, int address)
        {
            // Comm has to be stored first because every later line of the constructor reads or
            // writes flags on it.
            this.Comm = comm;
            // Clears the flags for the other terminal families on the shared Comm, so that Comm no
            // longer marks those families while this protocol is in use.
            Comm.Zkemkeeper = false;
            Comm.FaceHanvon = false;

            if (LstPerson != null)
            {
                LstPerson = null;
            }

            // A fresh list is created so that both list tasks can read LstPerson.Count before
            // AddPersonAllDataInList has been called.
            LstPerson = new ListPersonAllDataF300AC();

            if (address != 0)
            {
                this.watchAddress = address;
            }

            // type is set here only when Comm already reports a face-access device. Otherwise it
            // is set later by on_connection_negotiated and by each device method, all of which
            // assign it again.
            if (Comm.FaceAccess)
            {
                this.type = WatchProtocolType.FaceAccess;
            }
        }

        /// <summary>
        /// Turns "a-b-c-d", where each part is an unsigned 32-bit decimal, into a 16-byte key with
        /// each part stored high byte first. For example, the part "258" becomes 00 00 01 02.
        /// Anything other than four parts, or a part that is negative, non-numeric or above
        /// 4294967295, throws KEYCRYPTINVALID.
        /// </summary>
        private byte[] parse_encryption_key(string text)
        {
            // Split keeps empty parts, so "1--2-3" gives four tokens and passes the count check.
            // It then fails at TryParse on the empty second part.
            String[] tokens = text.Split('-');

            if (tokens.Length != 4)
            {
                throw new FaceF300ACException("Chave de criptografia no formato inválido.", FaceF300ACException.TypeErrorCode.KEYCRYPTINVALID);
            }

            // Sixteen bytes, that is four groups of four bytes, one group for each decimal part.
            byte[] key = new byte[16];

            for (int i = 0; i < 4; i++)
            {
                UInt32 digit;

                // TryParse uses the default integer style, which allows surrounding whitespace, so
                // " 258 " is accepted the same as "258".
                if (!UInt32.TryParse(tokens[i], out digit))
                {
                    throw new FaceF300ACException("Chave de criptografia no formato inválido.", FaceF300ACException.TypeErrorCode.KEYCRYPTINVALID);
                }

                // Big-endian order here must match format_encryption_key, or a formatted key will
                // not parse back to the same bytes.
                key[i * 4 + 0] = (byte)(digit >> 24);
                key[i * 4 + 1] = (byte)(digit >> 16);
                key[i * 4 + 2] = (byte)(digit >> 8);
                // The byte casts keep only the low 8 bits of each shift. For 258 the shift by 8
                // leaves 1 and the shift by 0 leaves 258, which is stored as 2, giving 00 00 01
                // 02.
                key[i * 4 + 3] = (byte)(digit >> 0);
            }

            // The returned array is the key that SecureTransport uses in ServerControlStart.
            return key;
        }

        /// <summary>
        /// Inverse of parse_encryption_key. Each 4-byte group is read high byte first and printed
        /// as a zero-padded 10-digit number, which is wide enough for the largest UInt32
        /// (4294967295). For example, bytes 00 00 01 02 print as "0000000258".
        /// </summary>
        private string format_encryption_key(byte[] key)
        {
            // Reads exactly bytes 0 to 15, so a shorter array throws IndexOutOfRangeException and
            // any bytes after the sixteenth are ignored.
            StringBuilder result = new StringBuilder();

            for (int i = 0; i < 4; i++)
            {
                // Casting each byte to uint keeps the expression unsigned, so a top byte of 0x80
                // or more gives a value above 2147483647 and not a negative int.
                UInt32 digit = ((uint)key[i * 4 + 0] << 24) |
                                ((uint)key[i * 4 + 1] << 16) |
                                    ((uint)key[i * 4 + 2] << 8) |
                                        ((uint)key[i * 4 + 3] << 0);

                // Ten-digit zero padding reads back to the same number, because
                // parse_encryption_key ignores the leading zeros. For example, "0000000258" parses
                // to 258.
                result.AppendFormat("{0:0000000000}", digit);

                // Dashes go only between groups, giving the four-part shape that the parser
                // requires.
                if (i != 3)
                {
                    result.Append("-");
                }
            }

            // Example: four groups of 00 00 01 02 give
            // "0000000258-0000000258-0000000258-0000000258".
            return result.ToString();
        }

        /// <summary>
        /// Signature of the device work that the background helpers pass to
        /// FaceAccessControlHelper. The argument is the device that Comm holds when the helper
        /// runs.
        /// </summary>
        private delegate void FaceAccessControlHandler(FaceAccessDevice device);

        /// <summary>
        /// Runs the handler against the device current at the time of the call. This is read on the
        /// worker thread, not when the thread is created.
        /// </summary>
        private void FaceAccessControlHelper(FaceAccessControlHandler handler)
        {
            // If Comm has been given a new device since the thread was created, the handler gets
            // the new one. If none has been negotiated, it gets whatever Comm holds, which may be
            // null.
            handler(Comm.FaceAccessDevice);
        }

        /// <summary>
        /// Wraps the accepted TCP socket in an encrypted transport keyed from
        /// Comm.EncryptionKeyComm. A badly formed key throws before any negotiation starts.
        /// Negotiation finishes asynchronously in on_connection_negotiated.
        /// </summary>
        public override void ServerControlStart()
        {
            // TCPLClient must already hold the accepted connection. Its underlying Socket is
            // handed to the transport as is.
            Socket socket = Comm.TCPLClient.Client;

            // The key is parsed before the transport is built, so a bad key leaves the socket
            // unwrapped and the exception reaches the caller directly.
            byte[] encryption_key = parse_encryption_key(Comm.EncryptionKeyComm);

            SecureTransport transport = new SecureTransport(socket, encryption_key);

            // The handlers are attached to this transport directly, because ListeningEvents can
            // only reach a transport through an existing device, and on a first connection none
            // exists yet.
            transport.on_disconnect += new DisconnectionHandler(transport_on_disconnect);
            transport.on_error += new ErrorHandler(transport_on_error);

            // Called before negotiation completes. At this point the handlers are attached only if
            // Comm already holds a device from an earlier session.
            ListeningEvents();
            // ServerControlStart returns without waiting. The result of the negotiation arrives
            // only in on_connection_negotiated.
            transport.begin_negotiate_server(on_connection_negotiated);
        }

        /// <summary>
        /// Callback for the negotiation started in ServerControlStart. On success the device takes
        /// over the transport. On error, or when the peer is another device type, the finally block
        /// disposes the transport.
        /// </summary>
        private void on_connection_negotiated(SecureTransport transport, Exception error)
        {
            try
            {
                // A failed negotiation ends here silently. The finally block still disposes the
                // transport.
                if (error != null) return;

                // The peer type reported during negotiation decides the path. Only a peer matching
                // FaceAccessDevice.device_type is turned into a device.
                if (transport.remote_peer_type == Inttelix.Device.FaceAccess.FaceAccessDevice.device_type)
                {
                    // Setting Comm.FaceAccess to true is what later lets ListeningEvents attach
                    // the device handlers.
                    Comm.FaceAccess = true;
                    this.type = WatchProtocolType.FaceAccess;

                    // The new device replaces any device Comm held before. Handlers added to an
                    // earlier device stay on that old object.
                    Comm.FaceAccessDevice = new Inttelix.Device.FaceAccess.FaceAccessDevice(transport);

                    // start() runs before the connected event is raised, so anything reacting to
                    // OnDeviceConectedRaiseEvent finds a started device in Comm.
                    Comm.FaceAccessDevice.start();
                }
                else
                {
                    // Thrown inside the try, so the finally block still disposes the transport
                    // before the exception leaves the callback.
                    throw new FaceF300ACException("Equipamento não suportado.", FaceF300ACException.TypeErrorCode.COMMAND_NO_SUPPORTED);
                }

                // Ownership has passed to FaceAccessDevice. Clearing the local stops the finally
                // block from disposing a transport the device is now using.
                transport = null;

                // Comm is cast to TCPComm for the event. Any other IComm type throws
                // InvalidCastException here, after transport has been cleared, so the finally
                // block leaves the device's transport alone.
                OnDeviceConectedRaiseEvent((TCPComm)Comm);
            }
            catch (FaceF300ACException ex)
            {
                // Only FaceF300ACException is caught and rethrown. Other exceptions pass through
                // unchanged, and both kinds still run the finally block.
                throw ex;
            }
            finally
            {
                // transport is non-null here only after a negotiation error, an unsupported peer,
                // or a throw before ownership passed to the device.
                if (transport != null)
                {
                    transport.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads room_id from the device and re-attaches the event handlers. A non-empty id becomes
        /// watchAddress and must be numeric. Otherwise int.Parse throws, and that is reported as
        /// QUERYROOMID.
        /// </summary>
        public override string QueryRoomId()
        {
            // Every failure in the body, including reading room_id with no device in Comm, comes
            // out as QUERYROOMID.
            try
            {
                string strRoomId = "";

                this.type = WatchProtocolType.FaceAccess;

                // room_id is read from the device. A null FaceAccessDevice throws
                // NullReferenceException here, which the catch wraps.
                strRoomId = Comm.FaceAccessDevice.room_id;

                // ListeningEvents runs before the id is parsed, so the handlers are attached even
                // when a non-numeric id then makes this method throw.
                ListeningEvents();

                // An empty id leaves watchAddress as it was, whether it came from the constructor
                // or from an earlier call.
                if (strRoomId != "")
                {
                    // Example: room id "12" sets watchAddress to 12, and every Raise event after
                    // that carries 12.
                    watchAddress = int.Parse(strRoomId);
                }

                return strRoomId;
            }
            catch (Exception ex)
            {
                // Only the message of the original exception survives. Its type and stack are not
                // carried into the FaceF300ACException.
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.QUERYROOMID);
            }
        }

        /// <summary>
        /// Sets the capture channels on a background thread, so the call returns before the device
        /// is updated. Failures raise the transport error event, not an exception here. Plain modes
        /// enable one channel and disable the other two. The Or modes enable the listed channels
        /// and leave the unlisted ones as they were. The Idle modes disable one channel only.
        /// </summary>
        public override void InitCapture(TypeModeFaceF300AC mode, bool withPrompt)
        {
            try
            {
                // type is set on the calling thread. The device is only touched later, on
                // ThreadAux.
                this.type = WatchProtocolType.FaceAccess;

                // ThreadAux is replaced on every call, so only the latest helper thread stays
                // referenced.
                ThreadAux = new System.Threading.Thread(delegate()
                {
                    // The helper passes in the device, but the switch below writes through
                    // Comm.FaceAccessDevice, read again on this worker thread each time.
                    FaceAccessControlHelper(delegate(FaceAccessDevice device)
                    {
                        try
                        {
                            // withPrompt chooses Prompt over Accept for every mode except
                            // FaceOrCardContiguous, which always uses ContiguousAccept.
                            Inttelix.Device.FaceAccess.CaptureMode capture_mode = withPrompt ? CaptureMode.Prompt : CaptureMode.Accept;
                            // A single Disable value is shared by every branch that switches a
                            // channel off.
                            Inttelix.Device.FaceAccess.CaptureMode disable_mode = CaptureMode.Disable;

                            // A mode with no case here leaves all channels unchanged and raises no
                            // error.
                            switch (mode)
                            {
                                // Example: Face with withPrompt true sets face to Prompt and both
                                // PIN and card to Disable.
                                case TypeModeFaceF300AC.Face:
                                    Comm.FaceAccessDevice.face_capture_mode = capture_mode;
                                    Comm.FaceAccessDevice.pin_input_mode = disable_mode;
                                    Comm.FaceAccessDevice.card_capture_mode = disable_mode;
                                    break;

                                // Card follows the same pattern as Face: card gets the capture
                                // mode, and face and PIN are disabled.
                                case TypeModeFaceF300AC.Card:
                                    Comm.FaceAccessDevice.face_capture_mode = disable_mode;
                                    Comm.FaceAccessDevice.pin_input_mode = disable_mode;
                                    Comm.FaceAccessDevice.card_capture_mode = capture_mode;
                                    break;

                                case TypeModeFaceF300AC.PIN:
                                    Comm.FaceAccessDevice.face_capture_mode = disable_mode;
                                    Comm.FaceAccessDevice.pin_input_mode = capture_mode;
                                    Comm.FaceAccessDevice.card_capture_mode = disable_mode;
                                    break;

                                // CardIdle touches only the card channel and leaves face and PIN
                                // as earlier calls set them.
                                case TypeModeFaceF300AC.CardIdle:
                                    Comm.FaceAccessDevice.card_capture_mode = disable_mode;
                                    break;

                                case TypeModeFaceF300AC.FaceIdle:
                                    Comm.FaceAccessDevice.face_capture_mode = disable_mode;
                                    break;

                                case TypeModeFaceF300AC.PINIdle:
                                    Comm.FaceAccessDevice.pin_input_mode = disable_mode;
                                    break;

                                // The Or modes never disable the channels they leave out. For
                                // example, FaceOrCard after PIN leaves PIN input still enabled.
                                case TypeModeFaceF300AC.FaceOrCard:
                                    Comm.FaceAccessDevice.face_capture_mode = capture_mode;
                                    Comm.FaceAccessDevice.card_capture_mode = capture_mode;
                                    break;

                                case TypeModeFaceF300AC.FaceOrPIN:
                                    Comm.FaceAccessDevice.face_capture_mode = capture_mode;
                                    Comm.FaceAccessDevice.pin_input_mode = capture_mode;
                                    break;

                                case TypeModeFaceF300AC.FaceOrCardOrPIN:
                                    Comm.FaceAccessDevice.face_capture_mode = capture_mode;
                                    Comm.FaceAccessDevice.card_capture_mode = capture_mode;
                                    Comm.FaceAccessDevice.pin_input_mode = capture_mode;
                                    break;

                                // withPrompt is ignored here. Both channels get ContiguousAccept,
                                // and PIN input is left as it was.
                                case TypeModeFaceF300AC.FaceOrCardContiguous:
                                    Comm.FaceAccessDevice.face_capture_mode = CaptureMode.ContiguousAccept;
                                    Comm.FaceAccessDevice.card_capture_mode = CaptureMode.ContiguousAccept;
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The failure becomes a DISCONNECTED transport error. Because
                            // transport_on_error aborts any running person dispatch, a capture
                            // failure also stops a list transfer.
                            transport_on_error(device.transport, ex);
                        }
                    });
                });

                // Start returns at once. The outer catch therefore sees only failures in creating
                // or starting the thread, never device errors.
                ThreadAux.Start();
            }
            catch (Exception ex)
            {
                // Reached only when the thread cannot be created or started.
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.INITCAPTURE);
            }
        }

        /// <summary>
        /// Runs on a background thread. The caller gets no result, and errors surface only through
        /// transport_on_error.
        /// </summary>
        public override void UnlockDoor(int timeout)
        {
            try
            {
                // The method returns before the door is unlocked. Callers that need confirmation
                // have to rely on the device events.
                this.type = WatchProtocolType.FaceAccess;

                ThreadAux = new System.Threading.Thread(delegate()
                {
                    FaceAccessControlHelper(delegate(FaceAccessDevice device)
                    {
                        try
                        {
                            // timeout goes to the device unchanged. Unlike the numeric setters
                            // below, no range check is made here.
                            device.unlock_door(timeout);
                        }
                        catch (Exception ex)
                        {
                            // Reported like the capture failures: DISCONNECTED, and any running
                            // dispatch thread is aborted first.
                            transport_on_error(device.transport, ex);
                        }
                    });
                });

                ThreadAux.Start();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.UNLOCKDOOR);
            }
        }

        /// <summary>
        /// Same threading rule as UnlockDoor. timeout is passed to the device unchanged.
        /// </summary>
        public override void VerifyError(int timeout)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                ThreadAux = new System.Threading.Thread(delegate()
                {
                    FaceAccessControlHelper(delegate(FaceAccessDevice device)
                    {
                        try
                        {
                            // The device is read when the thread runs, not when VerifyError is
                            // called, so the call goes to whatever device Comm holds at that
                            // moment.
                            device.show_verify_error(timeout);
                        }
                        catch (Exception ex)
                        {
                            transport_on_error(device.transport, ex);
                        }
                    });
                });

                ThreadAux.Start();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.VERIFYERROR);
            }
        }

        /// <summary>
        /// Keeps the caller's list by reference. Because both list tasks read LstPerson on every
        /// iteration, replacing it while a task runs changes what that task reads next.
        /// </summary>
        public override void AddPersonAllDataInList(ListPersonAllDataF300AC persons)
        {
            this.LstPerson = persons;
        }

        /// <summary>
        /// idPerson must be a decimal Int64. Otherwise Convert throws, and that is reported as
        /// EXCLUDEPERSON.
        /// </summary>
        public override void ExcludePerson(string idPerson)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // This UserVersion is replaced by the get_user result on the next line.
                Inttelix.Device.FaceAccess.UserVersion uservrs = new Inttelix.Device.FaceAccess.UserVersion();

                // A non-numeric or overflowing id fails in Convert.ToInt64 before any device call,
                // and is reported as EXCLUDEPERSON.
                uservrs = Comm.FaceAccessDevice.get_user(Convert.ToInt64(idPerson));

                // Deletion takes the object returned by get_user, not the bare id.
                // StartTaskExcludePersonList calls this method once for each person in the list.
                Comm.FaceAccessDevice.delete_user(uservrs);
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.EXCLUDEPERSON);
            }
        }

        /// <summary>
        /// Acts only when the user exists on the device. For an unknown id nothing is sent and no
        /// error is raised. Any existing face is deleted before the new one is added, so the user
        /// ends up with exactly the given template.
        /// </summary>
        public override void IncludeFaceById(string idPerson, TemplateF300AC template)
        {
            try
            {
                Inttelix.Device.FaceAccess.UserInfo userinfo = new Inttelix.Device.FaceAccess.UserInfo();
                Inttelix.Device.FaceAccess.FaceData faceData = new Inttelix.Device.FaceAccess.FaceData();

                this.type = WatchProtocolType.FaceAccess;

                // The id is parsed once and reused for the user lookup, the face lookup and the
                // new FaceData.
                Int64 long_idPerson = Convert.ToInt64(idPerson);

                // get_user returning null is the "unknown id" case, which skips everything below
                // without an error.
                userinfo = Comm.FaceAccessDevice.get_user(long_idPerson);

                if (userinfo != null)
                {
                    faceData = Comm.FaceAccessDevice.get_face(long_idPerson);

                    if (faceData != null)
                    {
                        Inttelix.Device.FaceAccess.FaceVersion faceversion = Comm.FaceAccessDevice.get_face(long_idPerson);

                        if (faceversion != null)
                        {
                            Comm.FaceAccessDevice.delete_face(faceversion);
                        }
                    }

                    // A new FaceData is built, so no fields of the fetched face carry over. Only
                    // id and data are set.
                    faceData = new Inttelix.Device.FaceAccess.FaceData();
                    faceData.id = long_idPerson;
                    // The template bytes go to the device as given. No length check is made
                    // against SIZE_TEMPLATE on this path.
                    faceData.data = template.data;

                    // The version returned by add_face is not kept here, unlike in
                    // AddUserWithFace.
                    Comm.FaceAccessDevice.add_face(faceData);
                }
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.INCLUDEFACEBYID);
            }
        }

        /// <summary>
        /// Silent no-op when the user or the face is absent.
        /// </summary>
        public override void ExcludeFaceById(string idPerson)
        {
            try
            {
                // The id is parsed first, so an invalid id throws EXCLUDEFACEBYID before the
                // device is contacted.
                Int64 long_idPerson = Convert.ToInt64(idPerson);

                Inttelix.Device.FaceAccess.UserInfo userinfo = new Inttelix.Device.FaceAccess.UserInfo();
                Inttelix.Device.FaceAccess.FaceVersion faceData = new Inttelix.Device.FaceAccess.FaceVersion();

                this.type = WatchProtocolType.FaceAccess;

                userinfo = Comm.FaceAccessDevice.get_user(long_idPerson);

                if (userinfo != null)
                {
                    // The fetched version object is what delete_face needs. A null result means
                    // the user has no face, and nothing is deleted.
                    faceData = Comm.FaceAccessDevice.get_face(long_idPerson);

                    if (faceData != null)
                    {
                        Comm.FaceAccessDevice.delete_face(faceData);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.EXCLUDEFACEBYID);
            }
        }

        /// <summary>
        /// Fetches user and face separately for each user version, so one slow device round-trip is
        /// paid twice per person.
        /// </summary>
        public override List<PersonAllDataF300AC> GetAllPersons()
        {
            try
            {
                List<PersonAllDataF300AC> lstPersons = new List<PersonAllDataF300AC>();

                Inttelix.Device.FaceAccess.UserInfo userinfo = new Inttelix.Device.FaceAccess.UserInfo();
                Inttelix.Device.FaceAccess.FaceData faceData = new Inttelix.Device.FaceAccess.FaceData();

                this.type = WatchProtocolType.FaceAccess;

                // all_user_version gives the ids. Each id is then looked up in full with get_user
                // and get_face.
                foreach (var userVersion in Comm.FaceAccessDevice.all_user_version)
                {
                    // If get_user returns null for a listed id, reading userinfo.id throws. The
                    // whole call then fails as GETALLPERSONS and drops the persons already read.
                    userinfo = Comm.FaceAccessDevice.get_user(userVersion.id);

                    faceData = Comm.FaceAccessDevice.get_face(userVersion.id);

                    PersonAllDataF300AC personData = new PersonAllDataF300AC();

                    // PersonNumber is the decimal text of the numeric id, which is the form
                    // AddUserWithFace parses back with long.Parse.
                    personData.PersonNumber = userinfo.id.ToString();
                    personData.PersonName = userinfo.name;
                    personData.PasswordAccess = userinfo.pin;

                    // CardData stays null for users without a card, and callers such as
                    // StartTaskCollectorRecords test for that.
                    if (userinfo.card_id != null)
                    {
                        personData.CardData = new CardF300AC();
                        personData.CardData.CardId = userinfo.card_id;
                    }

                    // A user without validity dates is reported as valid from and until the moment
                    // of reading, not as unlimited.
                    if (userinfo.valid_from == null)
                    {
                        personData.ValidFrom = DateTime.Now;
                    }
                    else
                    {
                        personData.ValidFrom = userinfo.valid_from.Value;
                    }

                    if (userinfo.valid_until == null)
                    {
                        personData.ValidUntil = DateTime.Now;
                    }
                    else
                    {
                        personData.ValidUntil = userinfo.valid_until.Value;
                    }

                    // Only users with a stored face get TemplateData. For the others it stays
                    // null.
                    if (faceData != null)
                    {
                        personData.TemplateData = new TemplateF300AC();

                        // The stream starts empty and grows as the template is written.
                        MemoryStream mem_str = new MemoryStream();

                        BinaryWriter writer = new BinaryWriter(mem_str);

                        // Copies the first SIZE_TEMPLATE bytes of the stored face. Any bytes past
                        // 27664 are not copied.
                        writer.Write(faceData.data, 0, SIZE_TEMPLATE);

                        writer.Flush();

                        // GetBuffer hands back the stream's own array, not a copy of it.
                        personData.TemplateData.data = mem_str.GetBuffer();
                    }

                    // Every listed user is added, with or without a face.
                    lstPersons.Add(personData);
                }

                return lstPersons;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETALLPERSONS);
            }
        }

        /// <summary>
        /// Same mapping as GetAllPersons for a single id. Null validity dates become DateTime.Now.
        /// </summary>
        public override PersonAllDataF300AC GetPersonAllData(string PersonId)
        {
            try
            {
                // The id is parsed before any device call, so bad text fails as GETPERSONALLDATA
                // without reaching the device.
                Int64 long_idPerson = Convert.ToInt64(PersonId);

                PersonAllDataF300AC personData = new PersonAllDataF300AC();

                Inttelix.Device.FaceAccess.UserInfo userinfo = new Inttelix.Device.FaceAccess.UserInfo();
                Inttelix.Device.FaceAccess.FaceData faceData = new Inttelix.Device.FaceAccess.FaceData();

                this.type = WatchProtocolType.FaceAccess;

                // There is no null check on the user here, unlike IncludeFaceById. An unknown id
                // makes the id read throw, and StartTaskCollectorRecords catches that and reports
                // person "0".
                userinfo = Comm.FaceAccessDevice.get_user(long_idPerson);

                personData.PersonNumber = userinfo.id.ToString();
                personData.PersonName = userinfo.name;
                personData.PasswordAccess = userinfo.pin;

                if (userinfo.card_id != null)
                {
                    personData.CardData = new CardF300AC();
                    personData.CardData.CardId = userinfo.card_id;
                }

                if (userinfo.valid_from == null)
                {
                    personData.ValidFrom = DateTime.Now;
                }
                else
                {
                    personData.ValidFrom = userinfo.valid_from.Value;
                }

                if (userinfo.valid_until == null)
                {
                    personData.ValidUntil = DateTime.Now;
                }
                else
                {
                    personData.ValidUntil = userinfo.valid_until.Value;
                }

                // The face is read after the user fields are filled, so a failure in get_face
                // still discards the whole result.
                faceData = Comm.FaceAccessDevice.get_face(long_idPerson);

                if (faceData != null)
                {
                    personData.TemplateData = new TemplateF300AC();

                    MemoryStream mem_str = new MemoryStream();

                    BinaryWriter writer = new BinaryWriter(mem_str);

                    // Same SIZE_TEMPLATE copy as GetAllPersons. A shorter stored face makes this
                    // call throw GETPERSONALLDATA.
                    writer.Write(faceData.data, 0, SIZE_TEMPLATE);

                    writer.Flush();

                    personData.TemplateData.data = mem_str.GetBuffer();
                }

                return personData;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETPERSONALLDATA);
            }
        }

        /// <summary>
        /// Exceptions are not wrapped here. StartTaskDispatchPerson catches them per person. The
        /// user is added before the face, because the face is keyed by the user id. The versions
        /// returned by the device are kept on the objects that were sent.
        /// </summary>
        public override void AddUserWithFace(PersonAllDataF300AC p)
        {
            Inttelix.Device.FaceAccess.UserInfo newuser = new Inttelix.Device.FaceAccess.UserInfo();
            Inttelix.Device.FaceAccess.FaceData faceData = new Inttelix.Device.FaceAccess.FaceData();

            // long.Parse throws on a non-numeric PersonNumber before anything is sent. The
            // dispatch loop reports that against this person.
            newuser.id = long.Parse(p.PersonNumber);
            if (p.CardData != null)
            {
                // card_id is set only when CardData exists. Otherwise it keeps the default of a
                // new UserInfo.
                newuser.card_id = p.CardData.CardId;
            }
            newuser.name = p.PersonName;
            newuser.pin = p.PasswordAccess;
            // ValidFrom and ValidUntil are always sent, so a person copied from GetAllPersons
            // without dates gets "now" as both limits.
            newuser.valid_from = p.ValidFrom;
            newuser.valid_until = p.ValidUntil;

            // add_user is called first. If it throws, no face is attempted for this person.
            newuser.version = Comm.FaceAccessDevice.add_user(newuser);

            // A person without a template is added without a face.
            if (p.TemplateData != null)
            {
                // The face is keyed by the numeric user id sent just above, which ties the
                // template to that user.
                faceData.id = newuser.id;
                faceData.data = p.TemplateData.data;

                // If add_face fails, the user stays on the device without a face. The dispatch
                // loop reports the error but does not remove the user.
                faceData.version = Comm.FaceAccessDevice.add_face(faceData);
            }
        }

        /// <summary>
        /// Raises one event per system log in the device range. The upper id passed with each event
        /// is range.End - 1.
        /// </summary>
        private void StartTaskProccessSystemLogs()
        {
            try
            {
                // Loop index and count for the log list. They live outside the loop because each
                // event needs the current position.
                int contador = 0;
                int iSize = 0;

                // The result of GetALLRegisters is not used. Its verification range and log
                // queries still run, and a failure there ends this task as DOWNLOADALTERFACEDATA.
                GetALLRegisters();

                // The range is passed to GetSystemLogs unchanged, without the clamp of a negative
                // start that GetALLRegisters applies.
                RangeID range = QueryRangeIDSystemLogs();

                if (range != null)
                {
                    // GetSystemLogs wraps its own errors as GETSYSTEMLOG, and the outer catch here
                    // reports them again under DOWNLOADALTERFACEDATA.
                    List<SystemLogF300AC> listlogs = this.GetSystemLogs(range.Start, range.End);

                    if (listlogs != null)
                    {
                        iSize = listlogs.Count;

                        for (contador = 0; contador < iSize; contador++)
                        {
                            // A new empty person for every log, so data looked up for one log
                            // never appears in the next event.
                            PersonAllDataF300AC cardAdd = new PersonAllDataF300AC();

                            try
                            {
                                // Only user and face changes have a person id in param1 that is
                                // worth looking up. Other log types carry an empty
                                // PersonAllDataF300AC.
                                if (listlogs[contador].type == business.SystemLogF300AC.SystemLogType.FaceAdded ||
                                    listlogs[contador].type == business.SystemLogF300AC.SystemLogType.FaceModified ||
                                    listlogs[contador].type == business.SystemLogF300AC.SystemLogType.UserAdded ||
                                    listlogs[contador].type == business.SystemLogF300AC.SystemLogType.UserModified)
                                {
                                    // param1 is turned into decimal text, which GetPersonAllData
                                    // parses back into a long id.
                                    cardAdd = GetPersonAllData(listlogs[contador].param1.ToString());
                                }

                                // Example: a range of 10 to 15 sends 14 as the upper id with every
                                // event, along with each log's own id.
                                OnProccessSystemLogsRaiseEvent(this.watchAddress,
                                                                Convert.ToInt32(listlogs[contador].id),
                                                                Convert.ToInt32(range.End - 1),
                                                                cardAdd,
                                                                listlogs[contador].type);
                            }
                            catch (Exception)
                            {
                                // A failed lookup still raises the event for this log. It carries
                                // whatever cardAdd held, so one bad entry does not stop the loop.
                                OnProccessSystemLogsRaiseEvent(this.watchAddress,
                                                                Convert.ToInt32(listlogs[contador].id),
                                                                Convert.ToInt32(range.End - 1),
                                                                cardAdd,
                                                                listlogs[contador].type);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-log try, such as the range or log queries, end the task.
                // They are reported once, with no events for the remaining logs.
                OnTransportErrorRaiseEvent(this.watchAddress, new FaceF300ACException(e.Message, FaceF300ACException.TypeErrorCode.DOWNLOADALTERFACEDATA));
            }
        }

        /// <summary>
        /// Raises one event per verification log. The id of the last log fetched is passed as the
        /// upper bound with each event.
        /// </summary>
        private void StartTaskCollectorRecords()
        {
            try
            {
                int contador = 0;
                int iSize = 0;

                // GetALLRegisters queries the verification range itself, so this task needs no
                // range argument. A 0 to 0 range gives an empty list and no events.
                List<FaceLogRecordF300AC> listlogs = this.GetALLRegisters();

                if (listlogs != null)
                {
                    // The count is read once. Both the loop and the upper id use that value.
                    iSize = listlogs.Count;

                    for (contador = 0; contador < iSize; contador++)
                    {
                        try
                        {
                            // The record's IdPersonVb6 is used as the person id for the lookup and
                            // again in the event.
                            PersonAllDataF300AC cardAdd = GetPersonAllData(listlogs[contador].IdPersonVb6);

                            // "0" stands for "no card" when the person has no card data.
                            string str_CardId = cardAdd.CardData != null ? cardAdd.CardData.GetCardIdVb6() : "0";

                            // Example: logs with ids 7, 8 and 9 give events (7,9), (8,9) and
                            // (9,9), since the upper id always comes from listlogs[iSize - 1].
                            OnCollectorRecordsRaiseEvent(this.watchAddress,
                                                            Convert.ToInt32(listlogs[contador].IdLog),
                                                            Convert.ToInt32(listlogs[iSize - 1].IdLog),
                                                            listlogs[contador].IdPersonVb6,
                                                            str_CardId,
                                                            listlogs[contador].DateTimeRecord,
                                                            listlogs[contador].status);
                        }
                        catch (Exception)
                        {
                            // The person lookup failed. The record is still reported, with person
                            // "0" and an empty card, so that the sequence of ids stays complete.
                            OnCollectorRecordsRaiseEvent(this.watchAddress,
                                                            Convert.ToInt32(listlogs[contador].IdLog),
                                                            Convert.ToInt32(listlogs[iSize - 1].IdLog),
                                                            "0",
                                                            "",
                                                            listlogs[contador].DateTimeRecord,
                                                            listlogs[contador].status);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Raised once when the register query fails. No record events are raised in that
                // case.
                OnTransportErrorRaiseEvent(this.watchAddress, new FaceF300ACException(e.Message, FaceF300ACException.TypeErrorCode.GETALLREGISTERS));
            }
        }

        /// <summary>
        /// Sends LstPerson one person at a time. Progress counts are 1-based, with the total as
        /// LstPerson.Count. A failure is reported with that person's 1-based index and the loop
        /// moves on to the next person.
        /// </summary>
        private void StartTaskDispatchPerson()
        {
            // Index shared by the loop test and by the 1-based numbers in both events.
            int contador = 0;

            // LstPerson and the stop flag are read again on every pass. Example: a stop while the
            // second of five persons is sent still reports 2 of 5, then the loop exits before
            // person 3.
            for (contador = 0; contador < LstPerson.Count && FlagStopTransmissionListPerson == false; contador++)
            {
                try
                {
                    // Persons are taken through GetPersonFaceData here, while the exclusion task
                    // indexes LstPerson directly.
                    this.AddUserWithFace(LstPerson.GetPersonFaceData(contador));

                    // Progress is raised only after a successful add, so a failed person produces
                    // an error event and no progress event.
                    this.PersonListTransmissionProgressRaiseEvent(this.watchAddress, LstPerson.Count, contador + 1);
                }
                catch (Exception e)
                {
                    // Only the message of the original failure is kept. It is reported under
                    // TASKDISPATCHPERSON whatever the cause was.
                    this.PersonListTransmissionErrorRaiseEvent(this.watchAddress, contador + 1, new FaceF300ACException(e.Message, FaceF300ACException.TypeErrorCode.TASKDISPATCHPERSON));
                }
            }
        }

        /// <summary>
        /// Removes each person in LstPerson by PersonNumber. It uses the same 1-based progress and
        /// per-person error rules as the dispatch task.
        /// </summary>
        private void StartTaskExcludePersonList()
        {
            // Same loop shape as StartTaskDispatchPerson, but it uses its own stop flag.
            int contador = 0;

            for (contador = 0; contador < LstPerson.Count && FlagStopExcludePersonList == false; contador++)
            {
                try
                {
                    // ExcludePerson wraps its errors as EXCLUDEPERSON. The catch below wraps them
                    // again as TASKEXCLUDEPERSONLIST and keeps only the message.
                    this.ExcludePerson(LstPerson[contador].PersonNumber);

                    // Example: three persons with the second failing give progress 1 of 3, error
                    // at 2, then progress 3 of 3.
                    this.PersonListExcludeProgressRaiseEvent(this.watchAddress, LstPerson.Count, contador + 1);
                }
                catch (Exception ex)
                {
                    this.PersonListExcludeErrorRaiseEvent(this.watchAddress, contador + 1, new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.TASKEXCLUDEPERSONLIST));
                }
            }
        }

        /// <summary>
        /// There are two phases. The transfer phase sends MTU-sized chunks until the writer reports
        /// completion, with progress in bytes against total_length. The write phase begins after
        /// start() and polls every 200 ms, with progress reported against 100. Any failure raises
        /// the transport error event with UPDATEFIRMWARE.
        /// </summary>
        private void StartTaskUpdateFirmware(Inttelix.Device.Util.Firmware firmware)
        {
            try
            {
                // type is set on the firmware thread, because this method runs only from the
                // UpdateFirmware overloads.
                this.type = WatchProtocolType.FaceAccess;

                // The writer uses the device's transport, the same link that every other device
                // command uses during the upgrade.
                Inttelix.Device.Util.FirmwareWriter writer = new Inttelix.Device.Util.FirmwareWriter(Comm.FaceAccessDevice.transport, firmware);

                while (!writer.transfer_complete)
                {
                    // The chunk size is the transport port's RecommendedMtu, read again on each
                    // pass.
                    writer.transfer(Comm.FaceAccessDevice.transport.port.RecommendedMtu);

                    int progress = writer.transferred;

                    // Example: if each call moves 1000 bytes of a 1000000-byte image, about a
                    // thousand events are raised, with progress rising from 1000 to 1000000.
                    OnTranferFirmwareDataProgressRaiseEvent(this.watchAddress, writer.total_length, progress);
                }

                // The image must be fully transferred before start(). The status loop only reports
                // the device's own write progress.
                writer.start();

                // status is filled by check_status on every poll and is forwarded as a percentage
                // of 100.
                int status;

                while (!writer.check_status(out status))
                {
                    int progress = status;

                    // A status is reported only while check_status returns false. The value from
                    // the final, completing poll is not raised.
                    OnWriteFirmwareDataProgressRaiseEvent(this.watchAddress, 100, progress);

                    // Each poll waits 200 ms, so the device is asked about five times a second
                    // until it reports the write done.
                    Thread.Sleep(200);
                }

                // Raised only after check_status returns true. An exception anywhere before this
                // skips it and reports UPDATEFIRMWARE instead.
                OnUpdateFirmwareCompletedRaiseEvent(this.watchAddress);
            }
            catch (Exception ex)
            {
                OnTransportErrorRaiseEvent(this.watchAddress, new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.UPDATEFIRMWARE));
            }
        }

        /// <summary>
        /// Returns at once. Records arrive only through OnCollectorRecordsRaiseEvent, and failures
        /// arrive through the transport error event.
        /// </summary>
        public override void BeginTaskCollectorRecords()
        {
            // The lambda only calls the task. Everything the task needs is read from the instance
            // when the thread runs.
            System.Threading.ThreadStart threadSt = new System.Threading.ThreadStart(() => { StartTaskCollectorRecords(); });

            ThreadProccessRecords = new System.Threading.Thread(threadSt);
            ThreadProccessRecords.Start();
        }

        /// <summary>
        /// Same pattern as BeginTaskCollectorRecords. Each call starts another thread, even when
        /// one is still walking the logs.
        /// </summary>
        public override void BeginProccessSystemLogs()
        {
            System.Threading.ThreadStart threadSt = new System.Threading.ThreadStart(() => { StartTaskProccessSystemLogs(); });

            ThreadProccessSystemLogs = new System.Threading.Thread(threadSt);
            ThreadProccessSystemLogs.Start();
        }

        /// <summary>
        /// Resets the stop flag before starting, so a stop from an earlier run does not cancel this
        /// one.
        /// </summary>
        public override void StartDispatchPersonInList()
        {
            FlagStopTransmissionListPerson = false;

            // The task reads LstPerson when it runs, so the list set by AddPersonAllDataInList
            // before this call is the one sent.
            System.Threading.ThreadStart threadSt = new System.Threading.ThreadStart(() => { StartTaskDispatchPerson(); });

            ThreadDispatchPerson = new System.Threading.Thread(threadSt);
            ThreadDispatchPerson.Start();
        }

        /// <summary>
        /// Only sets the flag. The person being sent finishes, then the thread leaves its loop.
        /// Nothing here waits for it to end.
        /// </summary>
        public override void StopDispatchPersonInList()
        {
            FlagStopTransmissionListPerson = true;
        }

        /// <summary>
        /// Same flag-reset rule as StartDispatchPersonInList, applied to the exclusion task.
        /// </summary>
        public override void StartExcludePersonInList()
        {
            FlagStopExcludePersonList = false;

            // Works on the same LstPerson field as the dispatch task, so a single list can be sent
            // and later removed.
            System.Threading.ThreadStart threadSt = new System.Threading.ThreadStart(() => { StartTaskExcludePersonList(); });

            ThreadExcludePersonList = new System.Threading.Thread(threadSt);
            ThreadExcludePersonList.Start();
        }

        /// <summary>
        /// Same between-persons stop rule as StopDispatchPersonInList, for the exclusion task.
        /// </summary>
        public override void StopExcludePersonInList()
        {
            FlagStopExcludePersonList = true;
        }

        public override void Reset()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // One forwarded call. Any failure, including a missing device, is reported as
                // RESET.
                Comm.FaceAccessDevice.reset_state();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.RESET);
            }
        }

        public override void Sleep()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // One forwarded call. Any failure is reported as SLEEP.
                Comm.FaceAccessDevice.sleep();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SLEEP);
            }
        }

        public override String GetMasterPin()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;
                // Read from the device on every call. Nothing is cached in this class.
                return Comm.FaceAccessDevice.master_pin;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETMASTERPIN);
            }
        }

        public override void SetMasterPin(String Pin)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Pin is not checked here. The device setter receives it unchanged, and anything
                // it throws is reported as SETMASTERPIN.
                Comm.FaceAccessDevice.master_pin = Pin;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETMASTERPIN);
            }
        }

        /// <summary>
        /// The file is read and parsed on the caller's thread, so open and parse errors are thrown
        /// here as UPDATEFIRMWARE. Only the transfer runs in the background.
        /// </summary>
        public override void UpdateFirmware(String filePath)
        {
            try
            {
                Inttelix.Device.Util.Firmware firmware = null;

                // FileShare.Read lets other readers open the file meanwhile. The using block
                // closes it before the thread starts, so the task works only from the parsed
                // Firmware object.
                using (FileStream file_stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    firmware = Inttelix.Device.Util.Firmware.from_stream(file_stream);
                }

                // The lambda captures firmware, so the background task uses the object parsed
                // here.
                System.Threading.ThreadStart threadSt = new System.Threading.ThreadStart(() => { StartTaskUpdateFirmware(firmware); });

                ThreadUpdateFirmware = new System.Threading.Thread(threadSt);
                ThreadUpdateFirmware.Start();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.UPDATEFIRMWARE);
            }
        }

        /// <summary>
        /// Same as the file overload, but for firmware already held in memory.
        /// </summary>
        public override void UpdateFirmware(byte[] fileData)
        {
            try
            {
                Inttelix.Device.Util.Firmware firmware = null;

                // The MemoryStream wraps fileData without copying it. from_stream reads from it on
                // the caller's thread, before the transfer thread starts.
                Stream file_stream = new MemoryStream(fileData);

                firmware = Inttelix.Device.Util.Firmware.from_stream(file_stream);

                System.Threading.ThreadStart threadSt = new System.Threading.ThreadStart(() => { StartTaskUpdateFirmware(firmware); });

                ThreadUpdateFirmware = new System.Threading.Thread(threadSt);
                ThreadUpdateFirmware.Start();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.UPDATEFIRMWARE);
            }
        }

        /// <summary>
        /// start and end come straight from the device. GetSystemLogs, ClearAllSystemLogs and
        /// StartTaskProccessSystemLogs use them unchanged.
        /// </summary>
        public override RangeID QueryRangeIDSystemLogs()
        {
            try
            {
                Int64 start;
                // Both values are out parameters, so get_system_log_range assigns them whatever
                // their starting values are.
                Int64 end = 0;

                RangeID rangeLogs = new RangeID();

                this.type = WatchProtocolType.FaceAccess;

                // Start and End are returned exactly as the device reports them. Callers decide
                // how to treat an empty or negative range.
                Comm.FaceAccessDevice.get_system_log_range(out start, out end);

                rangeLogs.Start = start;
                rangeLogs.End = end;

                return rangeLogs;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.QUERYIDRANGESYSLOGS);
            }
        }

        public override RangeID QueryRangeIDRegisters()
        {
            try
            {
                Int64 start;
                Int64 end = 0;

                RangeID rangeLogs = new RangeID();

                this.type = WatchProtocolType.FaceAccess;

                // Used by GetALLRegisters and ClearAllRegisters. GetALLRegisters treats a 0 to 0
                // range as empty.
                Comm.FaceAccessDevice.get_verification_log_range(out start, out end);

                rangeLogs.Start = start;
                rangeLogs.End = end;

                return rangeLogs;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.QUERYIDRANGEREGISTERS);
            }
        }

        public override void ClearPersonsData()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Clears in one device call, with none of the per-person progress or error events
                // of the list tasks.
                Comm.FaceAccessDevice.clear_data();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.CLEARDATA);
            }
        }

        /// <summary>
        /// The range is read just before deleting. Logs written between the two calls may not be
        /// covered.
        /// </summary>
        public override void ClearAllRegisters()
        {
            try
            {
                RangeID range = new RangeID();
                // A failed range query is wrapped twice: first as QUERYIDRANGEREGISTERS, then as
                // CLEARALLREGISTERS with the same message.
                range = this.QueryRangeIDRegisters();

                this.type = WatchProtocolType.FaceAccess;

                // The queried range goes to the device as is, without the negative-start clamp
                // that GetALLRegisters applies.
                Comm.FaceAccessDevice.delete_verification_logs(range.Start, range.End);
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.CLEARALLREGISTERS);
            }
        }

        public override void DeleteRegisterByRange(RangeID range)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The caller's Start and End are passed unchecked. A null range throws
                // NullReferenceException, which is reported as DELETEREGISTERBYID.
                Comm.FaceAccessDevice.delete_verification_logs(range.Start, range.End);
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.DELETEREGISTERBYID);
            }
        }

        public override void DeleteSystemLogsByRange(RangeID range)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Same rule for system logs. A null range is reported as DELETESYSLOGSBYID.
                Comm.FaceAccessDevice.delete_system_logs(range.Start, range.End);
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.DELETESYSLOGSBYID);
            }
        }

        public override void ClearAllSystemLogs()
        {
            try
            {
                RangeID range = new RangeID();
                // The double wrapping of a failed range query applies here too, ending as
                // CLEARALLSYSLOGS.
                range = this.QueryRangeIDSystemLogs();

                this.type = WatchProtocolType.FaceAccess;

                Comm.FaceAccessDevice.delete_system_logs(range.Start, range.End);
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.CLEARALLSYSLOGS);
            }
        }

        /// <summary>
        /// The device logs are copied into SystemLogF300AC one for one, keeping id, param1, time
        /// and type.
        /// </summary>
        public override List<SystemLogF300AC> GetSystemLogs(Int64 start, Int64 end)
        {
            // The list is built before the try, but it is only returned on success. Any failure
            // throws instead of returning a partial list.
            List<SystemLogF300AC> lstLog = new List<SystemLogF300AC>();

            try
            {
                this.type = WatchProtocolType.FaceAccess;

                Inttelix.Device.FaceAccess.SystemLog[] logArray = Comm.FaceAccessDevice.get_system_logs(start, end);

                foreach (var item in logArray)
                {
                    // type is cast by numeric value, so the device enum and
                    // SystemLogF300AC.SystemLogType must keep the same numbering for the FaceAdded
                    // and UserAdded checks to match.
                    lstLog.Add(new SystemLogF300AC() { id = item.id, param1 = item.param1, time = item.time, type = (SystemLogF300AC.SystemLogType)item.type });
                }

                return lstLog;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETSYSTEMLOG);
            }
        }

        public override void SetDateTimeF300AC(DateTime datetime)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The DateTime is written as given. No conversion between local time and UTC is
                // done here.
                Comm.FaceAccessDevice.time = datetime;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETDATETIME);
            }
        }

        public override DateTime GetDateTimeF300AC()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The device time is returned as received from the property, with no adjustment.
                return Comm.FaceAccessDevice.time;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETDATETIME);
            }
        }

        /// <summary>
        /// A negative start is treated as 0. A range of 0 to 0 means no logs, and an empty list is
        /// returned without asking the device for logs.
        /// </summary>
        public override List<FaceLogRecordF300AC> GetALLRegisters()
        {
            try
            {
                List<FaceLogRecordF300AC> LstRecord = new List<FaceLogRecordF300AC>();

                RangeID rangeLogs = new RangeID();

                // The range is queried fresh on every call, so new logs are included up to the
                // moment of the query.
                rangeLogs = this.QueryRangeIDRegisters();

                if (rangeLogs.Start < 0)
                {
                    rangeLogs.Start = 0;
                }

                if (rangeLogs.Start == 0 && rangeLogs.End == 0)
                {
                    return LstRecord;
                }

                this.type = WatchProtocolType.FaceAccess;

                // Example: a range of -3 to 20 becomes 0 to 20 before the query, while 0 to 5 is
                // fetched normally and only 0 to 0 is skipped.
                foreach (var item in Comm.FaceAccessDevice.get_verification_logs(rangeLogs.Start, rangeLogs.End))
                {
                    // Each record keeps its id, user, photo flag and time. status is cast by value
                    // to FaceLogRecordF300AC.VerificationStatus.
                    LstRecord.Add(new FaceLogRecordF300AC() { IdLog = item.id, IdPerson = item.user, PhotoCaptured = item.has_photo, status = (FaceLogRecordF300AC.VerificationStatus)item.status, DateTimeRecord = item.time });
                }

                return LstRecord;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETALLREGISTERS);
            }
        }

        public override TypeLanguage GetLanguage()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The device int is cast straight to TypeLanguage, so a value outside 0 to 2 comes
                // back as an unnamed enum value and not as an error.
                return (TypeLanguage)Comm.FaceAccessDevice.language;
            }
            catch (FaceF300ACException ex)
            {
                // Rethrows a FaceF300ACException raised inside the try, so the general catch below
                // does not wrap it again and its own error code is kept. The same pattern is used
                // by the setters and getters that follow.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETDATETIME);
            }
        }

        public override void SetLanguage(TypeLanguage language)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Only TypeLanguage values 0 to 2 are accepted. Others throw SETLANGUAGE before
                // anything reaches the device.
                if ((int)language < 0 || (int)language > 2)
                {
                    throw new FaceF300ACException("Parâmetro inválido.", FaceF300ACException.TypeErrorCode.SETLANGUAGE);
                }

                // The enum is sent as its int value. SetLanguage has already rejected anything
                // outside 0 to 2.
                Comm.FaceAccessDevice.language = (int)language;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETLANGUAGE);
            }
        }

        public override int GetSoundVolume()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Returned as the device reports it. SetSoundVolume's 0 to 10 limit is not applied
                // when reading.
                return Comm.FaceAccessDevice.sound_volume;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETSOUNDVOLUME);
            }
        }

        public override void SetSoundVolume(int vol)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Volume range is 0 to 10 inclusive.
                if (vol < 0 || vol > 10)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 10.", FaceF300ACException.TypeErrorCode.SETSOUNDVOLUME);
                }

                // Example: 7 is stored, while 11 or -1 throws SETSOUNDVOLUME before the device is
                // touched.
                Comm.FaceAccessDevice.sound_volume = vol;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETSOUNDVOLUME);
            }
        }

        public override int GetReverifyTime()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The value is in minutes, matching the parameter of SetReverifyTime.
                return Comm.FaceAccessDevice.reverify_time;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETREVERIFYTIME);
            }
        }

        public override void SetReverifyTime(int minutes)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Example: 30 is stored, while 256 or -1 throws SETREVERIFYTIME before anything is
                // sent.
                if (minutes < 0 || minutes > 255)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 255.", FaceF300ACException.TypeErrorCode.SETREVERIFYTIME);
                }

                Comm.FaceAccessDevice.reverify_time = minutes;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETREVERIFYTIME);
            }
        }

        public override int GetVerificationLogWarnings()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Returned as stored on the device, with no range applied on read.
                return Comm.FaceAccessDevice.verification_log_warning;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETVERIFICATIONLOGWARN);
            }
        }

        public override void SetVerificationLogWarnings(int max_log)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Accepted range is 0 to 2000 inclusive. SetSystemLogWarnings below allows only 0
                // to 200.
                if (max_log < 0 || max_log > 2000)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 2000.", FaceF300ACException.TypeErrorCode.SETVERIFICATIONLOGWARN);
                }

                // Reached only for 0 to 2000. Example: 2000 is stored, 2001 throws
                // SETVERIFICATIONLOGWARN.
                Comm.FaceAccessDevice.verification_log_warning = max_log;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETVERIFICATIONLOGWARN);
            }
        }

        public override TypeStatusF300AC GetVerifyMode()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The device int is cast directly, so unknown values pass through as unnamed
                // TypeStatusF300AC values.
                return (TypeStatusF300AC)Comm.FaceAccessDevice.verify_mode;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETVERIFYMODE);
            }
        }

        public override void SetVerifyMode(TypeStatusF300AC capture_state)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // No range check here, unlike the numeric setters. Any TypeStatusF300AC value,
                // named or not, is sent as its int.
                Comm.FaceAccessDevice.verify_mode = (int)capture_state;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETVERIFYMODE);
            }
        }

        public override void SetAutoSleep(int value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Auto sleep accepts 0 to 9999 inclusive.
                if (value < 0 || value > 9999)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 9999.", FaceF300ACException.TypeErrorCode.SETAUTOSLEEP);
                }

                // Reached only for 0 to 9999. Example: 9999 is stored, 10000 throws SETAUTOSLEEP.
                Comm.FaceAccessDevice.auto_sleep = value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETAUTOSLEEP);
            }
        }

        public override int GetAutoSleep()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Read back without the 0 to 9999 check that SetAutoSleep applies.
                return Comm.FaceAccessDevice.auto_sleep;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETAUTOSLEEP);
            }
        }

        public override void SetSystemLogWarnings(int value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                if (value < 0 || value > 200)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 200.", FaceF300ACException.TypeErrorCode.SETSYSTEMLOGWARN);
                }

                // Reached only for 0 to 200, a tenth of the limit SetVerificationLogWarnings
                // allows.
                Comm.FaceAccessDevice.system_log_warning = value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETSYSTEMLOGWARN);
            }
        }

        public override int GetSystemLogWarnings()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Read back without the 0 to 200 check that the setter applies.
                return Comm.FaceAccessDevice.system_log_warning;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETSYSTEMLOGWARN);
            }
        }

        public override void SetLockReleaseTime(int value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Sets door_open_time. The accepted range is 0 to 255 inclusive, the same as for
                // SetDoorOpenTimeout.
                if (value < 0 || value > 255)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 255.", FaceF300ACException.TypeErrorCode.SETLOCKRELEASETIME);
                }

                // Example: 5 is stored in door_open_time, while 300 throws SETLOCKRELEASETIME.
                Comm.FaceAccessDevice.door_open_time = value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETLOCKRELEASETIME);
            }
        }

        public override int GetLockReleaseTime()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Reads door_open_time, the property SetLockReleaseTime writes, and not
                // door_open_timeout.
                return Comm.FaceAccessDevice.door_open_time;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETLOCKRELEASETIME);
            }
        }

        public override void SetDoorOpenTimeout(int value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                if (value < 0 || value > 255)
                {
                    throw new FaceF300ACException("Parâmetro inválido. Informe valor de 0 a 255.", FaceF300ACException.TypeErrorCode.SETDOOROPENTIMEOUT);
                }

                // Writes door_open_timeout, a different property from the one behind
                // SetLockReleaseTime, with the same 0 to 255 limit.
                Comm.FaceAccessDevice.door_open_timeout = value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETDOOROPENTIMEOUT);
            }
        }

        public override int GetDoorOpenTimeout()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Counterpart of SetDoorOpenTimeout. It reads door_open_timeout, not
                // door_open_time.
                return Comm.FaceAccessDevice.door_open_timeout;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETDOOROPENTIMEOUT);
            }
        }

        public override void SetWatchTamper(bool value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The flag is written straight to the device. Its errors are reported as
                // SETWATCHTAMPER.
                Comm.FaceAccessDevice.watch_tamper = value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETWATCHTAMPER);
            }
        }

        public override bool GetWatchTamper()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                return Comm.FaceAccessDevice.watch_tamper;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETWATCHTAMPER);
            }
        }

        public override void SetDoorSensorType(TypeDoorSensor value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The enum's numeric value is what the device receives, so TypeDoorSensor's
                // numbering must match the device's codes.
                Comm.FaceAccessDevice.door_sensor_type = (int)value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETDOORSENSORTYPE);
            }
        }

        public override TypeDoorSensor GetDoorSensorType()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Cast back by value. A device code with no TypeDoorSensor name is returned as an
                // unnamed enum value.
                return (TypeDoorSensor)Comm.FaceAccessDevice.door_sensor_type;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETDOORSENSORTYPE);
            }
        }

        public override void SetWiegandType(TypeWiegand value)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Sent as the numeric value of TypeWiegand, under the same numbering rule as the
                // door sensor type.
                Comm.FaceAccessDevice.wiegand_type = (int)value;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETWIEGANDTYPE);
            }
        }

        public override TypeWiegand GetWiegandType()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Cast back by value, like GetDoorSensorType.
                return (TypeWiegand)Comm.FaceAccessDevice.wiegand_type;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETWIEGANDTYPE);
            }
        }

        public override void RestartDevice()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // One forwarded call. A failure is thrown to the caller as RESTART.
                Comm.FaceAccessDevice.restart();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.RESTART);
            }
        }

        public override void Ping()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // A failed ping is thrown to the caller as PING. It is not raised through the
                // transport error event here.
                Comm.FaceAccessDevice.ping();
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.PING);
            }
        }

        public override void SetBells(BellF300AC[] bells)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                if (bells != null)
                {
                    // Always sends NumBells slots. Slots past bells.Length stay null, and
                    // bells.Length is passed so that the device knows how many slots are filled.
                    // An empty or null array never reaches the device as "no bells" in the null
                    // case, because null skips the call entirely.
                    Inttelix.Device.FaceAccess.Bell[] bellArray = new Inttelix.Device.FaceAccess.Bell[Inttelix.Device.FaceAccess.FaceAccessDevice.NumBells];

                    // Example, if NumBells is 8: three bells given fill slots 0 to 2, slots 3 to 7
                    // stay null, and 3 is sent as the count.
                    for (int contador = 0; contador < Inttelix.Device.FaceAccess.FaceAccessDevice.NumBells; contador++)
                    {
                        // A Bell is created on every pass, but it is stored only for slots that
                        // have input.
                        Inttelix.Device.FaceAccess.Bell cellData = new Inttelix.Device.FaceAccess.Bell();

                        // An input longer than NumBells is cut to NumBells slots, and bells.Length
                        // is still passed as the count.
                        if (contador < bells.Length)
                        {
                            cellData.enabled = bells[contador].enabled;
                            cellData.hour = bells[contador].hour;
                            cellData.minute = bells[contador].minute;
                            // tone is sent as the numeric value of BellF300AC.TypeTone.
                            cellData.tone = (int)bells[contador].tone;

                            bellArray[contador] = cellData;
                        }
                    }

                    // The array always has NumBells entries, so the device gets a fixed-size table
                    // plus the count of filled slots.
                    Comm.FaceAccessDevice.set_bells(bellArray, bells.Length);
                }
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETBELLS);
            }
        }

        public override BellF300AC[] GetBells()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                BellF300AC[] bellsArray = new BellF300AC[Inttelix.Device.FaceAccess.FaceAccessDevice.NumBells];

                // get_bells replaces this array through its out parameter, so the instance
                // allocated here is not used after the call.
                Inttelix.Device.FaceAccess.Bell[] bellArray = new Inttelix.Device.FaceAccess.Bell[Inttelix.Device.FaceAccess.FaceAccessDevice.NumBells];

                int quantity;

                // Slots at or after quantity come back as default BellF300AC objects, never as
                // null.
                Comm.FaceAccessDevice.get_bells(out bellArray, out quantity);

                // Example: a quantity of 2 gives two filled entries and NumBells minus 2 default
                // entries. A quantity above the returned array's length throws, and that is
                // reported as GETBELLS.
                for (int contador = 0; contador < Inttelix.Device.FaceAccess.FaceAccessDevice.NumBells; contador++)
                {
                    bellsArray[contador] = new BellF300AC();

                    if (contador < quantity)
                    {
                        bellsArray[contador].enabled = bellArray[contador].enabled;
                        bellsArray[contador].hour = bellArray[contador].hour;
                        bellsArray[contador].minute = bellArray[contador].minute;
                        // tone is cast back by value to BellF300AC.TypeTone, mirroring the int
                        // cast in SetBells.
                        bellsArray[contador].tone = (BellF300AC.TypeTone)bellArray[contador].tone;
                    }
                }

                return bellsArray;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETBELLS);
            }
        }

        public override void SetAutoChangeTimeMode(params AttendanceTimeF300AC[] attendances)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // With params, a call with no arguments passes an empty array and not null, so it
                // still sends NumAttendanceTimeSections slots, all of them null.
                if (attendances != null)
                {
                    // Always sends NumAttendanceTimeSections slots. Slots past attendances.Length
                    // stay null. Passing null leaves the device setting unchanged.
                    Inttelix.Device.FaceAccess.AttendanceTimeSection[] attendanceArray = new Inttelix.Device.FaceAccess.AttendanceTimeSection[Inttelix.Device.FaceAccess.FaceAccessDevice.NumAttendanceTimeSections];

                    for (int contador = 0; contador < Inttelix.Device.FaceAccess.FaceAccessDevice.NumAttendanceTimeSections; contador++)
                    {
                        Inttelix.Device.FaceAccess.AttendanceTimeSection attendanceItem = new Inttelix.Device.FaceAccess.AttendanceTimeSection();

                        if (contador < attendances.Length)
                        {
                            attendanceItem.enabled = attendances[contador].enabled;
                            attendanceItem.end_hour = attendances[contador].end_hour;
                            attendanceItem.end_minute = attendances[contador].end_minute;
                            attendanceItem.start_hour = attendances[contador].start_hour;
                            attendanceItem.start_minute = attendances[contador].start_minute;
                            // status goes to the device as the int value of the enum.
                            attendanceItem.status = (int)attendances[contador].status;

                            attendanceArray[contador] = attendanceItem;
                        }
                    }

                    // Unlike SetBells, no count is sent. The device sees a full-size array with
                    // null slots for the sections not given.
                    Comm.FaceAccessDevice.attendance_time_section = attendanceArray;
                }
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETAUTOCHANGETIMEMODE);
            }
        }

        public override AttendanceTimeF300AC[] GetAutoChangeTimeMode()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                AttendanceTimeF300AC[] attendance = new AttendanceTimeF300AC[Inttelix.Device.FaceAccess.FaceAccessDevice.NumAttendanceTimeSections];

                // The property is read once. The loop below only indexes this local array.
                Inttelix.Device.FaceAccess.AttendanceTimeSection[] attendanceItem = Comm.FaceAccessDevice.attendance_time_section;

                // Assumes the device returns at least NumAttendanceTimeSections sections. Fewer
                // would throw, and that is reported as GETAUTOCHANGETIMEMODE.
                for (int contador = 0; contador < Inttelix.Device.FaceAccess.FaceAccessDevice.NumAttendanceTimeSections; contador++)
                {
                    attendance[contador] = new AttendanceTimeF300AC();

                    attendance[contador].enabled = attendanceItem[contador].enabled;
                    attendance[contador].end_hour = attendanceItem[contador].end_hour;
                    attendance[contador].end_minute = attendanceItem[contador].end_minute;
                    attendance[contador].start_hour = attendanceItem[contador].start_hour;
                    attendance[contador].start_minute = attendanceItem[contador].start_minute;
                    // status is cast back by value to TypeAttendanceStatus, mirroring the int cast
                    // in SetAutoChangeTimeMode.
                    attendance[contador].status = (AttendanceTimeF300AC.TypeAttendanceStatus)attendanceItem[contador].status;
                }

                return attendance;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETAUTOCHANGETIMEMODE);
            }
        }

        public override void SetCameraLed(bool isOn)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // The bool picks one of two separate device calls. There is no single LED property
                // to write.
                if (isOn)
                {
                    Comm.FaceAccessDevice.camera_led_on();
                }
                else
                {
                    Comm.FaceAccessDevice.camera_led_off();
                }
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETCAMERALED);
            }
        }

        public override void SetPhotoShowSetting(TypePhotoSetting setting)
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                // Sent as the int value of TypePhotoSetting. GetPhotoShowSetting casts it back by
                // value.
                Comm.FaceAccessDevice.photo_setting = (int)setting;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.SETPHOTOSETTING);
            }
        }

        public override TypePhotoSetting GetPhotoShowSetting()
        {
            try
            {
                this.type = WatchProtocolType.FaceAccess;

                return (TypePhotoSetting)Comm.FaceAccessDevice.photo_setting;
            }
            catch (FaceF300ACException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETPHOTOSETTING);
            }
        }

        public override VersionInfoF300AC GetFirmwareVersion()
        {
            try
            {
                VersionInfoF300AC version = new VersionInfoF300AC();

                Inttelix.Device.Util.VersionInfo info = new Inttelix.Device.Util.VersionInfo();

                this.type = WatchProtocolType.FaceAccess;

                // version is read once and three fields are copied. A null result throws
                // NullReferenceException, which is reported as GETFIRMWAREVERSION.
                info = Comm.FaceAccessDevice.version;

                version.model = info.model;
                version.version_number = info.version_number;
                version.version_string = info.version_string;

                return version;
            }
            catch (Exception ex)
            {
                throw new FaceF300ACException(ex.Message, FaceF300ACException.TypeErrorCode.GETFIRMWAREVERSION);
            }
        }

        /// <summary>
        /// Handlers are removed before being added, so repeated calls (from ServerControlStart and
        /// QueryRoomId) leave each handler attached once. Removing a handler that is not attached
        /// does nothing.
        /// </summary>
        public override void ListeningEvents()
        {
            //Remove the events handling
            if (Comm.FaceAccessDevice != null)
            {
                // Each -= builds a new delegate over the same method and instance. Delegate
                // equality matches it to the one added earlier, so the removal takes effect.
                Comm.FaceAccessDevice.on_capture_card -= new CardCaptureHandler(device_on_capture_card);
                Comm.FaceAccessDevice.on_capture_face -= new FaceCaptureHandler(device_on_capture_face);
                Comm.FaceAccessDevice.on_capture_pin -= new PinCaptureHandler(device_on_capture_pin);
                Comm.FaceAccessDevice.on_pin_cancel -= new PinInputCancellationHandler(device_on_pin_cancel);
                Comm.FaceAccessDevice.on_system_log -= new SystemLogHandler(device_on_system_log);
                Comm.FaceAccessDevice.on_verification_log -= new VerificationLogHandler(device_on_verification_log);
                // For a first session ServerControlStart attached these two directly to the
                // transport. Removing them here lets a later QueryRoomId add them back without
                // leaving a second copy.
                Comm.FaceAccessDevice.transport.on_disconnect -= new DisconnectionHandler(transport_on_disconnect);
                Comm.FaceAccessDevice.transport.on_error -= new ErrorHandler(transport_on_error);
            }

            //Add the events handling
            if (Comm.FaceAccess == true)
            {
                // Adding depends on Comm.FaceAccess, which on_connection_negotiated sets together
                // with the new device.
                Comm.FaceAccessDevice.on_capture_card += new CardCaptureHandler(device_on_capture_card);
                Comm.FaceAccessDevice.on_capture_face += new FaceCaptureHandler(device_on_capture_face);
                Comm.FaceAccessDevice.on_capture_pin += new PinCaptureHandler(device_on_capture_pin);
                Comm.FaceAccessDevice.on_pin_cancel += new PinInputCancellationHandler(device_on_pin_cancel);
                Comm.FaceAccessDevice.on_system_log += new SystemLogHandler(device_on_system_log);
                Comm.FaceAccessDevice.on_verification_log += new VerificationLogHandler(device_on_verification_log);
                Comm.FaceAccessDevice.transport.on_disconnect += new DisconnectionHandler(transport_on_disconnect);
                Comm.FaceAccessDevice.transport.on_error += new ErrorHandler(transport_on_error);
            }
        }

        private void device_on_capture_pin(String data)
        {
            // The captured PIN text is forwarded as received, tagged with watchAddress.
            OnCapturePinRaiseEvent(watchAddress, data);
        }

        private void device_on_capture_card(byte[] data)
        {
            CardF300AC cardData = new CardF300AC();

            // The raw card bytes are kept alongside the numeric id derived from them.
            cardData.data = data;
            // CardId is the decimal text of the card number, parsed as a long. Non-numeric text
            // throws inside the event callback.
            cardData.CardId = long.Parse(cardData.ToStrNumber());

            OnCaptureCardRaiseEvent(watchAddress, cardData);
        }

        private void device_on_capture_face(byte[] data)
        {
            TemplateF300AC templateData = new TemplateF300AC();

            // The face bytes are passed on without copying or a size check. SIZE_TEMPLATE applies
            // only when persons are read back.
            templateData.data = data;

            OnCaptureFaceRaiseEvent(watchAddress, templateData);
        }

        /// <summary>
        /// Any transport error aborts a running person dispatch before the error is reported.
        /// Exclusion and firmware threads are not touched.
        /// </summary>
        private void transport_on_error(Inttelix.Device.Connection.SecureTransport transport, System.Exception error)
        {
            // The field is checked and then cleared, so a second error or a later disconnect does
            // not try to abort the same thread again.
            if (ThreadDispatchPerson != null)
            {
                ThreadDispatchPerson.Abort();
                ThreadDispatchPerson = null;
            }

            // Every transport error is reported with the DISCONNECTED code, whatever its cause,
            // including the device-call failures forwarded from InitCapture, UnlockDoor and
            // VerifyError.
            OnTransportErrorRaiseEvent(watchAddress, new FaceF300ACException(error.Message, FaceF300ACException.TypeErrorCode.DISCONNECTED));
        }

        /// <summary>
        /// Same abort rule as transport_on_error, followed by the disconnect event.
        /// </summary>
        private void transport_on_disconnect(Inttelix.Device.Connection.SecureTransport transport)
        {
            if (ThreadDispatchPerson != null)
            {
                ThreadDispatchPerson.Abort();
                ThreadDispatchPerson = null;
            }

            // Raised after the dispatch thread is handled, so listeners never see a disconnect
            // while this handler still holds a running dispatch reference.
            OnTransportDisconnectRaiseEvent(watchAddress);
        }

        private void device_on_pin_cancel()
        {
            // Forwards the cancelled PIN entry with watchAddress and no further data.
            OnPinCancelRaiseEvent(watchAddress);
        }

        /// <summary>
        /// Log ids are narrowed to int for the event. Ids above int.MaxValue wrap.
        /// </summary>
        private void device_on_system_log(long log_id)
        {
            // Example: log id 2147483648 reaches the event as -2147483648.
            OnSystemLogRaiseEvent(watchAddress, (int)log_id);
        }

        private void device_on_verification_log(long log_id)
        {
            // Uses the same unchecked narrowing to int as device_on_system_log.
            OnVerificationLogRaiseEvent(watchAddress, (int)log_id);
        }

        private void device_on_power_key()
        {
            OnPowerKeyRaiseEvent(watchAddress);
        }
    }
}
