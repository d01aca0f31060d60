/*
 * Gives ConcreteProtocol throwing bodies for AbstractProtocol members. Every member here fails at
 * once, without reading its arguments or doing any device work. NotImplementedException and
 * NotSupportedException are separate types, and neither derives from the other. A caller that must
 * tolerate both needs two handlers, or one catch on SystemException, their common base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;
using org.pelravio.brividex.watchComm.impl.InBio;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.Henry;
using org.pelravio.brividex.watchComm.impl.ZD2911;

namespace org.pelravio.brividex.watchComm.impl
{
    partial class ConcreteProtocol : AbstractProtocol
    {
        /// <summary>
        /// Defaults for the members only some protocols override. Face-terminal operations
        /// (taken from the other version of this class) throw NotImplementedException; the others
        /// throw NotSupportedException like the defaults in the other pieces.
        /// </summary>
        public override void AddPersonAllDataInList(ListPersonAllDataF300AC persons){
            // The throw is the whole body, so persons is never read. A null list and an empty list
            // end the same way, with nothing queued.
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Nothing is cleared. A caller that records success after this call never reaches that
        /// step, because the exception propagates first.
        /// </summary>
        public override void ClearAllRegisters(){
            throw new System.NotImplementedException();
        }
        public override void ClearPersonsData(){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// No list is returned, not even an empty one, so code that loops over the result must
        /// handle the exception rather than check Count.
        /// </summary>
        public override List<FaceLogRecordF300AC> GetALLRegisters(){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// In paired getters and setters such as GetAutoSleep and SetAutoSleep, both members throw.
        /// A read-modify-write sequence therefore stops at the read, and the setter is never
        /// reached.
        /// </summary>
        public override int GetAutoSleep(){
            throw new System.NotImplementedException();
        }
        public override DateTime GetDateTimeF300AC(){
            throw new System.NotImplementedException();
        }
        public override int GetDoorOpenTimeout(){
            throw new System.NotImplementedException();
        }
        public override TypeDoorSensor GetDoorSensorType(){
            throw new System.NotImplementedException();
        }
        public override TypeLanguage GetLanguage(){
            throw new System.NotImplementedException();
        }
        public override int GetLockReleaseTime(){
            throw new System.NotImplementedException();
        }
        public override string GetMasterPin(){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// PersonId is not checked. An unknown, empty or null id all produce this same exception
        /// rather than a lookup result.
        /// </summary>
        public override PersonAllDataF300AC GetPersonAllData(string PersonId){
            throw new System.NotImplementedException();
        }
        public override int GetReverifyTime(){
            throw new System.NotImplementedException();
        }
        public override int GetSoundVolume(){
            throw new System.NotImplementedException();
        }
        public override int GetSystemLogWarnings(){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// The range is not validated. A start greater than end, or negative bounds, still yields
        /// NotImplementedException rather than ArgumentOutOfRangeException. GetSystemLogsVb6
        /// behaves the same with its int bounds.
        /// </summary>
        public override List<SystemLogF300AC> GetSystemLogs(long start, long end){
            throw new System.NotImplementedException();
        }
        public override SystemLogF300AC[] GetSystemLogsVb6(int start, int end){
            throw new System.NotImplementedException();
        }
        public override int GetVerificationLogWarnings(){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Control returns at once through the throw, so no listening loop starts and no thread is
        /// held.
        /// </summary>
        public override void ListeningEvents(){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// No RangeID is produced here or by QueryRangeIDSystemLogs. A sequence that queries a
        /// range and then passes it to DeleteRegisterByRange or DeleteSystemLogsByRange therefore
        /// cannot start, and both delete members throw as well.
        /// </summary>
        public override RangeID QueryRangeIDRegisters(){
            throw new System.NotImplementedException();
        }
        public override RangeID QueryRangeIDSystemLogs(){
            throw new System.NotImplementedException();
        }
        public override void SetAutoSleep(int value){
            throw new System.NotImplementedException();
        }
        public override void SetDoorOpenTimeout(int value){
            throw new System.NotImplementedException();
        }
        public override void SetDoorSensorType(TypeDoorSensor value){
            throw new System.NotImplementedException();
        }
        public override void SetLanguage(TypeLanguage language){
            throw new System.NotImplementedException();
        }
        public override void SetLockReleaseTime(int value){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// The pin is neither stored nor passed on. The call ends before the argument is touched.
        /// </summary>
        public override void SetMasterPin(string Pin){
            throw new System.NotImplementedException();
        }
        public override void SetReverifyTime(int minutes){
            throw new System.NotImplementedException();
        }
        public override void SetSoundVolume(int vol){
            throw new System.NotImplementedException();
        }
        public override void SetSystemLogWarnings(int value){
            throw new System.NotImplementedException();
        }
        public override void SetVerificationLogWarnings(int max_log){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// SetWatchTamper throws NotImplementedException, while GetWatchTamper below throws
        /// NotSupportedException. A handler written for one half of the pair misses the other half.
        /// </summary>
        public override void SetWatchTamper(bool value){
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Suppose a caller calls StartDispatchPersonInList and then StopDispatchPersonInList from
        /// a finally block. Start throws first, and Stop then throws again from the finally. The
        /// caller sees the second exception in place of the first.
        /// </summary>
        public override void StartDispatchPersonInList(){
            throw new System.NotImplementedException();
        }
        public override void StopDispatchPersonInList(){
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// From here down, each member throws NotSupportedException with one shared message, so the
        /// message alone does not name the member that failed; the stack trace does.
        /// </summary>
        public override void Activation(bool active)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The cpf, login, password and the six permission flags are never read or kept. The call
        /// ends before any master entry is formed.
        /// </summary>
        public override void AddMaster(String cpf, String login, String password, String reference, bool permissionEmployee, bool permissionContributors, bool permissionConfig, bool permissionDateTime, bool permissionEvents, bool permissionManageData)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void AddPersonAuthorize(String personId, Int32 timezoneId, Int16 doorId)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void AddUserWithFace(PersonAllDataF300AC p)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void AlarmRing(bool active)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Both Begin members throw on the calling thread before anything starts, so afterwards
        /// there is no background work to wait for or cancel.
        /// </summary>
        public override void BeginProccessSystemLogs()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void BeginTaskCollectorRecords()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The inquiry text and credential number are not examined. A null header or an empty
        /// inquiry ends in the same exception.
        /// </summary>
        public override void ChangeInquiry(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit, long CredentialNumber, String Inquiry)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void ClearAllSystemLogs()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The ETypeClearProgramming value is not inspected. Every value, including one outside the
        /// enum's named members, gets the same exception, and nothing is cleared.
        /// </summary>
        public override void ClearProgramming(ETypeClearProgramming ClearProgramming)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// deleteAfter has no effect. The throw comes before any collection, so no records are
        /// fetched and none are removed. CollectPerInteval below takes the same path.
        /// </summary>
        public override ArrayList CollectNewRecordsPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override ArrayList CollectPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void ConfigureMessage(byte MessageCode, String Description)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// None of the four pen-drive conversion members touches the file system. filePath is not
        /// checked for existence or format, and no file is created, read or overwritten.
        /// </summary>
        public override void ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(String filePath, List<Zd2911EmployeeFingerPrintList> listEmployeeFingerPrintList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override Zd2911EmployeeFingerPrintList ConvertPenDriveDBFileToEmployeeFingerPrintList(String filePath)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override List<Zd2911EmployeeFingerPrintList> ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(String filePath)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(String filePath, Zd2911EmployeeFingerPrintList employeeFingerPrintList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void CredentialList(bool active)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void DeleteAllInBioTimeZones()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The delete and clear members remove nothing. Reaching the exception means this call left
        /// the device unchanged.
        /// </summary>
        public override void DeleteAllTransactions()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void DeleteInBioTimeZone(Int32 timeZoneId)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void DeleteRegisterByRange(RangeID range)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void DeleteSystemLogsByRange(RangeID range)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void ExcludeFaceById(String idPerson)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void ExcludePerson(String idPerson)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override List<PersonAllDataF300AC> GetAllPersons()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override PersonAuthorize[] GetAllPersonsAuthorizes()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// No array comes back, so there is nothing to hand to SetAutoChangeTimeMode, which throws
        /// too.
        /// </summary>
        public override AttendanceTimeF300AC[] GetAutoChangeTimeMode()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override BellF300AC[] GetBells()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override MicroPointIpCredential GetCredentialFromList(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit, long CredentialNumber)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override VersionInfoF300AC GetFirmwareVersion()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Reading, setting and deleting InBio time zones all throw here. No time zone id passed to
        /// AddPersonAuthorize can be listed or checked through this class.
        /// </summary>
        public override InBioTimeZone[] GetInBioTimeZone()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override MicroPointIpStatusMessage GetMicroPointIpStatus()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override PersonAuthorize[] GetPersonAuthorize(String personId)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override TypePhotoSetting GetPhotoShowSetting()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void GetRTLog()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// An optional parameter's default comes from the type the call is compiled against. A call
        /// through an AbstractProtocol reference uses the base declaration's default; a call
        /// through ConcreteProtocol uses the one written here. Either way the method throws.
        /// </summary>
        public override Dictionary<String, Object> GetStatusInDictionary(String inParams = "")
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The two GetTransactions overloads are chosen by argument type: a DateTime pair or a
        /// Boolean. Both throw, so neither the interval nor the onlyNews filter is applied.
        /// </summary>
        public override Transaction[] GetTransactions(DateTime begin, DateTime end)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override Transaction[] GetTransactions(Boolean onlyNews)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override bool GetWatchTamper()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override TypeWiegand GetWiegandType()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void IncludeFaceById(String idPerson, TemplateF300AC template)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The fingerPrint string is not decoded or length-checked, and referenceId is not matched
        /// against any person.
        /// </summary>
        public override void IncludeFingerPrint(String referenceId, EFingerPrintType fingerPrintType, String fingerPrint)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override ArrayList InquireRefPersonListForFingerPrintList()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Overload resolution sends an int or long argument to this version and a string to the
        /// next one. Both throw.
        /// </summary>
        public override List<PrintPointLiFingerPrint> InquiryFingerPrint(long employeeID)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override List<Template> InquiryFingerPrint(String referenceId)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override PrintPointLiFingerPrint[] InquiryFingerPrints(bool onlyNews)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override MRPRecord[] InquiryMRPRecords(DateTime startDate, long quantRecords, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Message(bool active)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void OpenDoorInBio(OutputType outType, Int16 doorId, Byte timeOpenSeconds)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Ping ends in an exception whether or not the device is reachable, so its outcome tells a
        /// caller nothing about the connection.
        /// </summary>
        public override void Ping()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void RemoveCredentialFromList(int NumberDigit, long CredentialNumber)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void RemovePersonAuthorize(String personId)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// ResetFactorySettings and RestartDevice send nothing. The device keeps its settings and
        /// its running state.
        /// </summary>
        public override void ResetFactorySettings()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void RestartDevice()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// SendCredential and SetCredentialListHeader both throw. A sequence that sets the header
        /// and then sends credentials fails at its first step.
        /// </summary>
        public override void SendCredential(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit, MicroPointIpCredential Credential)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SendMasterList(Queue<HenryMaster> masterQueue)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SendSettings(Int32 numberDigit, Boolean hasChecking, Boolean hasWay, EEntryDirection entryDirection, ETriggerType triggerType, Int32 personalizationCode, ENumberCardReaders numberCardReaders)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetAntiPassBackRule(bool twoWayReader, byte value)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Because of params, a call with no arguments passes an empty array. That call and one
        /// passing a null array both throw, since attendances is never read.
        /// </summary>
        public override void SetAutoChangeTimeMode(params AttendanceTimeF300AC[] attendances)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetBackupTime(short hour)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The two SetBells overloads are chosen at compile time by the array's declared element
        /// type, and both throw.
        /// </summary>
        public override void SetBells(BellF300AC[] bells)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetBells(Zd2911Bell[] bells)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetCameraLed(bool isOn)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetCredentialListHeader(MicroPointIpCredentialListHeader credentialListHeader)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetDefaultGate(String defaultGate)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetDevicePassword(String password)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetDoor4ToDoor2(bool enabled)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// None of the thirteen door settings is range-checked. A negative doorNumber, or an
        /// idTimeZoneForDoor that matches no zone, still ends in NotSupportedException.
        /// </summary>
        public override void SetDoorConfig(short doorNumber, String forcePassWord, String supperPassWord, bool closeAndLock, impl.InBio.DoorSensorTypeEnum doorSensorType, byte driverTime, byte detectorTime, VerifyModeTypeEnum verifyMode, bool multiCardOpenDoor, bool firtCardOpenDoor, int idTimeZoneForDoor, bool keepOpenTimeZone, int punchInterTime)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetInBioTimeZone(InBioTimeZone timeZone)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetInBioTimeZoneList(InBioTimeZone[] timeZones)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetInterLock(short value)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The network setters don't parse their input. A malformed address, or a port outside 0 to
        /// 65535, gets no format or range error before the throw.
        /// </summary>
        public override void SetIpAddress(String ipAddress)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetIpAddressServer(String ipAddress)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetMCUWatchDog(bool active)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetPhotoShowSetting(TypePhotoSetting setting)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetSubNetAddress(String subNet)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetUdpPort(Int32 port)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetUdpPortServer(Int32 port)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetWiegandType(TypeWiegand value)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Sleep()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// This pair behaves like the dispatch pair above: a Stop called from a finally block
        /// throws again after a failed Start.
        /// </summary>
        public override void StartExcludePersonInList()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void StopExcludePersonInList()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The Zd2911 employee members take UInt64 ids, so negative ids cannot be passed. Zero and
        /// UInt64.MaxValue pass the signature and simply reach the exception.
        /// </summary>
        public override void Zd2911EmployeeSetCardId(UInt64 id, UInt64 cardId)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911EmployeeSetName(UInt64 id, String name)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911EmployeeSetPassword(UInt64 id, String password)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911EmployeeSetPrivilege(UInt64 id, ZD2911PrivilegeType privilege)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911EnableAlarmInStandBy(bool enable)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911ExcludeAllEmployee()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911ExcludeEmployee(UInt64 id)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// An empty employeeIdList is not treated as a no-op; it throws just like a non-empty list.
        /// </summary>
        public override void Zd2911ExcludeEmployeeList(List<UInt64> employeeIdList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911ExcludeFingerPrint(UInt64 employeeID, ZD2911FingerPrintType fingerPrintType)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override Zd2911Bell[] Zd2911GetBells()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// deleteAfter and onlyNews are ignored, and dateBegin is not compared with dateEnd, so
        /// reversed dates give the same exception.
        /// </summary>
        public override List<Zd2911EventSystem> Zd2911GetEventsSystem(DateTime dateBegin, DateTime dateEnd, bool deleteAfter, bool onlyNews)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override List<Zd2911MessageUser> Zd2911GetMessageUserList()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override Zd2911RecordsInfo Zd2911GetRecordsInformation()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override String Zd2911GetSystemMessages(ZD2911SystemMessagesType systemMessagesType)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override List<Zd2911TimerOnOff> Zd2911GetTimerOnOffList()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override List<Zd2911Employee> Zd2911InquireEmployeeList()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override Zd2911FingerPrint Zd2911InquireFingerPrint(UInt64 employeeID, ZD2911FingerPrintType fingerPrintType)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override Zd2911Employee Zd2911InquiryEmployeeById(UInt64 id)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetAmountForLogsWarning(ZD2911LogsType logType, Int32 amount)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetEmployee(Zd2911Employee employee)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The list-taking setters never enumerate their lists. Null entries inside a list go
        /// unnoticed, and so does a null list.
        /// </summary>
        public override void Zd2911SetEmployeeList(List<Zd2911Employee> employeeList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetFingerPrint(Zd2911FingerPrint fingerPrint)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetFingerPrintList(List<Zd2911FingerPrint> fingerPrintList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetLanguage(ZD2911LanguageType language)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetMaxAmountSupervisor(byte amount)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetMessageUserList(List<Zd2911MessageUser> messageUserList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetReverifyTime(Int32 timeMinutes)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The two biometric security-level setters accept any byte from 0 to 255 at the signature.
        /// No value is compared with a valid range before the throw.
        /// </summary>
        public override void Zd2911SetSecurityLevelBiometricOneToN(byte level)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetSecurityLevelBiometricOneToOne(byte level)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetStandbyTime(byte timeMinutes)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetSystemMessages(ZD2911SystemMessagesType systemMessagesType, String message)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetTimerOnOffList(List<Zd2911TimerOnOff> timerOnOffList)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void Zd2911SetVerifyMode(ZD2911VerificationModeType mode)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// setFunction and setHoliday are overrides like the rest despite their lower-case names.
        /// Their collections are never enumerated.
        /// </summary>
        public override void setFunction(FunctionCollection functionCollection)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        public override void setHoliday(HolidayCollection holidayCollection)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }
    }
}
