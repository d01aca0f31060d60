using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.modem;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.ZD2911;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl.printpointli;
using org.pelravio.brividex.watchComm.impl.InBio;
using org.pelravio.brividex.watchComm.impl.face;
using org.pelravio.brividex.watchComm.impl.faceHanvon;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.impl.NU1100;
using org.pelravio.brividex.watchComm.impl;
using System;

using System.Collections;
using System.Collections.Generic;


namespace org.pelravio.brividex.watchComm.api
{
    
	/// <summary>
	/// One contract spans many terminal families, and each family uses only some members, as the
	/// regions and doc comments show. Every implementer must define every member, so adding or
	/// changing a signature here breaks all implementations at once.
	/// </summary>
	public interface IWatchComm
	{

        /// <summary>
        /// Initially it works with CV-3708
        /// </summary>
        void AddConfiguration(EConfigurationType configurationType, object field1);

        /// <summary>
        /// Initially it works with CV-3708
        /// </summary>
        void AddConfiguration(EConfigurationType configurationType, object field1, object field2);

        /// <summary>
        /// Initially it works with CV-3708
        /// </summary>
        void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3);

        /// <summary>
        /// Initially it works with CV-3708
        /// </summary>
        void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3, object field4);

        /// <summary>
        /// Initially it works with CV-3708
        /// </summary>
        void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3, object field4, object field5);
        /// <summary>
        /// Partial configurations are queued with up to three fields. The one-, two- and
        /// three-field overloads must agree on field order for the same ParcialConfigurationType.
        /// </summary>
        void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1);
        /// <summary>
        /// Two-field form of AddParcialConfiguration. field1 keeps the same meaning as in the
        /// one-field form.
        /// </summary>
        void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1, object field2);
        /// <summary>
        /// Three-field form. No overload accepts more than three fields.
        /// </summary>
        void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1, object field2, object field3);
        /// <summary>
        /// The three permission flags are positional booleans of the same type. Swapping two
        /// arguments compiles but grants the wrong permission.
        /// </summary>
        void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision);
        /// <summary>
        /// Adds hasBobbinChangePermisision after the other three flags. The positional-boolean
        /// caution from the shorter overload applies here too.
        /// </summary>
        void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision, bool hasBobbinChangePermisision);
        /// <summary>
        /// Adds ResponsibleCPF as the last argument. AddMasterWithCpf has the same flags but is
        /// keyed by CPF instead of PIS.
        /// </summary>
        void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision, bool hasBobbinChangePermisision, string ResponsibleCPF);


        /// <summary>
        /// Include an employee's credential information into the credentials list.
        /// </summary>
        /// <param name="cardCode"> Credential code</param>
        /// <param name="pis"> PIS </param>
        /// <param name="version"> Credential's version</param>
        /// <exception cref="CredentialException"></exception>
        void AddCredential(string cardCode, string pis, byte version);
        /// <summary>
        /// This is the CPF-keyed counterpart of AddCredential(cardCode, pis, version), with the
        /// same argument order. The member name is spelled differently from AddCredential.
        /// </summary>
        void AddCredencialWithCpf(string cardCode, string cpf, byte version);


        /// <summary>
        /// Include an employee to the Employees list using an employees ID. This employee has already an existent credential.
        /// </summary>
        /// <param name="pis"> PIS </param>
        void AddEmployee(string pis);
        /// <summary>
        /// CPF-keyed counterpart of AddEmployee(string pis). String and string are the same type.
        /// </summary>
        void AddEmployeeWithCpf(String cpf);

        /// <summary>
        /// Include an employee with Authentication
        /// </summary>
        /// <param name="pis"> PIS </param>
        /// <param name="name"> Name </param>
        /// <param name="password"> Password </param>
        void AddEmployee(string pis, string name, string password);
        /// <summary>
        /// CPF-keyed counterpart of AddEmployee(pis, name, password), with the same argument order.
        /// </summary>
        void AddEmployeeWithCpf(String cpf, string name, string password);

        /// <summary>
        /// Include an employee with Authentication and with cost number
        /// </summary>
        /// <param name="pis">PIS </param>
        /// <param name="name">Name </param>
        /// <param name="password">Password </param>
        /// <param name="costCenter">CostNumber </param>
        void AddEmployee(string pis, string name, string password, int costCenter);

        /// <summary>
        /// Include an employee with only ID field. To be used with services cost center, licences or permission.
        /// </summary>
        void AddEmployee(long id);


        /// <summary>
        /// Include an employee with all fields (ID, PIS, CPF, Credential, Name, Password and cost center).
        /// </summary>
        /// <param name="isMaster">default in default firmware false</param>
        void AddEmployee(long id, string pis, string cpf, string credential, string name, string password,bool isMaster);

        /// <summary>
        /// Include an employee with all fields (ID, Credential, Name, Password) this method should used by machine integration.
        /// Where WatchComm allow you to specify the employee's ID and Credential in format from 1 to 7 numbers.
        /// </summary>
        void AddEmployee(long employeeID,string credential, string name, string password, bool isMaster);

        /// <summary>
        /// Includes an employee with all resources.
        /// </summary>
        /// <param name="pis">PIS.</param>
        /// <param name="name">User's name.</param>
        /// <param name="password">Employee password.</param>
        /// <param name="credentials">Employee credentials.</param>
        /// <param name="fingerprints">Fingerprints that are registered for the employee.</param>
        void AddFullEmployee(string pis, string name, string password, PrintPointCredential[] credentials, org.pelravio.brividex.watchComm.impl.printpoint.PrintPointFingerPrintMessage[] fingerprints);

        /// <summary>
        /// Include an employee in Timepoint CV9814 with its time permissions and time slots.
        /// </summary>
        /// <param name="pis">PIS.</param>
        /// <param name="removalStart">Start date for employee exlcusion in Timepoint CV9814.</param>
        /// <param name="removalEnd">End date for employee exlcusion in Timepoint CV9814.</param>
        /// <param name="weekPermissionCode">Week day working permission code in Timepoint CV9814.</param>
        /// <param name="saturdayPermissionCode">Saturday working permission code in Timepoint CV9814. </param>
        /// <param name="sundayPermissionCode">Sunday working permission code in Timepoint CV9814.</param>
        /// <param name="holidayPermissionCode">Holiday working permission code in Timepoint CV9814.</param>
        /// <param name="verifyTimeSlots">Determins if to verify the time slot or not.</param>
        /// <param name="sundayTimeSlots">Sunday time slots (2 slots) that employees must respect.</param>
        /// <param name="mondayTimeSlots">Monday time slots (2 slots) that employees must respect.</param>
        /// <param name="tuesdayTimeSlots">Tuesday time slots (2 slots) that employees must respect.</param>
        /// <param name="wednesdayTimeSlots">Wednesday time slots (2 slots) that employees must respect.</param>
        /// <param name="thursdayTimeSlots">Thursday time slots (2 slots) that employees must respect.</param>
        /// <param name="fridayTimeSlots">Friday time slots (2 slots) that employees must respect.</param>
        /// <param name="saturdayTimeSlots">Saturday time slots (2 slots) that employees must respect.</param>
        void AddTimePointCV9814Employee(string pis,
                                        string name,
                                        string password,
                                        DateTime removalStart,
                                        DateTime removalEnd,
                                        short weekPermissionCode,
                                        short saturdayPermissionCode,
                                        short sundayPermissionCode,
                                        short holidayPermissionCode,
                                        bool verifyTimeSlots,
                                        TimeSlot[] sundayTimeSlots,
                                        TimeSlot[] mondayTimeSlots,
                                        TimeSlot[] tuesdayTimeSlots,
                                        TimeSlot[] wednesdayTimeSlots,
                                        TimeSlot[] thursdayTimeSlots,
                                        TimeSlot[] fridayTimeSlots,
                                        TimeSlot[] saturdayTimeSlots);

		/// <summary>
		/// Create a new instance of the watch comm communication class.
		/// </summary>
		/// <param name="protocolType">The protocol type.</param>
		/// <param name="comm">The comm implementation.</param>
		/// <param name="watchAddress">The address of the watch you will be trying to communicate with.</param>
        /// <param name="firmwareVersion">Firmware's version</param>
        void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string firmwareVersion);


        /// <summary>
        /// The card format is given as text here. The int-based ConfigureCard overloads set length
        /// and checking instead.
        /// </summary>
        void ConfigureCard(String format);

        /// <summary>
		/// Create a new instance of the watch comm communication class.
		/// </summary>
		/// <param name="protocolType">The protocol type.</param>
		/// <param name="comm">The comm implementation.</param>
		/// <param name="watchAddress">The address of the watch you will be trying to communicate with.</param>
        /// <param name="connectionType">The type of connection with the device. E.g. TCP/IP, serial, PenDrive</param>
        /// <param name="firmwareVersion">Firmware's version</param>
        void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, WatchConnectionType connectionType, string firmwareVersion);

		/// <summary>
		/// Create a new instance of the watch comm communication class.
		/// </summary>
		/// <param name="protocolType">The protocol type.</param>
		/// <param name="comm">The comm implementation.</param>
		/// <param name="watchAddress">The address of the watch you will be trying to communicate with.</param>
        /// <param name="accessKey">The key to access a device id ZD2911</param>
        /// <param name="firmwareVersion">Firmware version.</param>
        void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, string firmwareVersion);

		/// <summary>
		/// Create a new instance of the watch comm communication class.
		/// </summary>
		/// <param name="protocolType">The protocol type.</param>
		/// <param name="comm">The comm implementation.</param>
		/// <param name="watchAddress">The address of the watch you will be trying to communicate with.</param>
        /// <param name="accessKey">The key to access a device id ZD2911</param>
        /// <param name="connectionType">The type of connection with the device. E.g. TCP/IP, serial, PenDrive</param>
        /// <param name="firmwareVersion">Firmware version.</param>
        void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion);

		/// <summary>
		/// Opens the communication with the watch.
		/// </summary>
		void OpenConnection();

		/// <summary>
		/// Closes the communication with the watch.
		/// </summary>
		void CloseConnection();

        /// <summary>
        /// Restore Collect bufferpoint to a previosly saved position.
        /// </summary>
        void RestoreCollectBufferPoint();

        /// <summary>
        /// Restores last bufferpoint's position set by you.
        /// </summary>
        void GetOldStatus();

        /// <summary>
        /// Starts a backup collection with no date bound.
        /// </summary>
        void StartBackupCollect();

        /// <summary>
        /// Same as the parameterless StartBackupCollect, but starting from startDate.
        /// </summary>
        void StartBackupCollect(DateTime startDate);

        /// <summary>
        /// Gets the status of the watch.
        /// </summary>
		AbstractStatusMessage GetStatus();

        /// <summary>
        /// Returns the device MAC address as a GetMACResponse.
        /// </summary>
        GetMACResponse GetMAC();

        /// <summary>
        /// The type is fully qualified here, in the same way as the other status getters.
        /// </summary>
        org.pelravio.brividex.watchComm.business.ImmediateStatusResponse GetImmediateStatus();

        /// <summary>
        /// Get the Watch's print point status.
        /// </summary>
        /// <returns>A <see cref="org.pelravio.brividex.watchComm.impl.printpoint.PrintPointStatusMessage"/> containing the status of the watch.</returns>
        org.pelravio.brividex.watchComm.impl.printpoint.PrintPointStatusMessage GetPrintPointStatus();

        /// <summary>
        /// Get the Watch's print point status.
        /// </summary>
        /// <returns>A <see cref="org.pelravio.brividex.watchComm.impl.printpointli.PrintPointLiStatus"/> containing the status of the watch.</returns>
        org.pelravio.brividex.watchComm.impl.printpointli.PrintPointLiStatus GetPrintPointLiStatus();

        /// <summary>
        /// Status getter for the BioLite family. Each family has its own status type and getter.
        /// </summary>
        BioLiteStatus GetBioLiteStatus();

        /// <summary>
        /// Status getter for the ZD2911 family. Unlike the other getters, the family name comes
        /// first in the member name.
        /// </summary>
        org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911Status Zd2911GetStatus();

        /// <summary>
        /// Status getter for the Face family.
        /// </summary>
        FaceStatus GetFaceStatus();

        /// <summary>
        /// Status getter for the FaceHanvon family.
        /// </summary>
        FaceHanvonStatus GetFaceHanvonStatus();

        /// <summary>
        /// The IP address, mask and gateway are passed as text. Any format validation happens in
        /// the implementation.
        /// </summary>
        void SetNetInfo(String ipAddress, String mask, String gateway, String key);

        /// <summary>
        /// The relay time is given in seconds, as a 16-bit value.
        /// </summary>
        void SetRelayTime(Int16 seconds);

        /// <summary>
        /// Each time applies only when its matching enabled flag is true.
        /// </summary>
        void SetOnOffSchedule(bool turnOnEnabled, bool turnOffEnabled, DateTime turnOnTime, DateTime turnOffTime);

        /// <summary>
        /// The attendance interval is given in minutes, as a 16-bit value.
        /// </summary>
        void SetAttendanceInterval(Int16 minutes);

        /// <summary>
        /// The volume is a 16-bit value. Its allowed range is set by the implementation.
        /// </summary>
        void SetVolume(Int16 volume);

        /// <summary>
        /// dsaDelay and dsaPeriod go with dsaEnable in this call.
        /// </summary>
        void SetMagneAlarm(Boolean dsaEnable, Int16 dsaDelay, Int16 dsaPeriod);

        /// <summary>
        /// fraTimes and fraPeriod go with fraEnabled in this call.
        /// </summary>
        void SetFRAlarm(Boolean fraEnabled, Int16 fraTimes, Int16 fraPeriod);

        /// <summary>
        /// A single flag turns the removal alarm on or off.
        /// </summary>
        void SetRemoveAlarm(Boolean enableAlarm);

        /// <summary>
        /// The MAC address and serial number are sent together in one call.
        /// </summary>
        void SetMAC_SN(String macAddress, String serialNumber);

        /// <summary>
        /// Opens the door with no parameters. OpenDoorInBio takes the door id and open time
        /// explicitly.
        /// </summary>
        void OpenDoor();

        /// <summary>
        /// Takes no arguments. Every implementation defines what it initializes.
        /// </summary>
        void InitDevice();

        /// <summary>
        /// Fourteen positional parameters, many of them Int16. Adjacent pairs such as
        /// evenEnd/evenStart and oddEnd/oddStart are easy to swap without a compile error.
        /// </summary>
        void SetWiegandOut(Int16 areaBit, Int32 areaValue, Int16 cardBit, FaceHanvonWiegandContentType contentType, Int16 evenEnd, Int16 evenStart, Int16 interval, Int16 oddEnd, Int16 oddStart, Int16 oemBit, Int32 oemValue, FaceHanvonWiegandPatternType patternType, Int16 pulseWidth, Int16 siteCode);

        /// <summary>
        /// The method name is singular but it takes an array of bells.
        /// </summary>
        void SetBell(FaceHanvonBell[] bells);

        /// <summary>
        /// Returns the log records between startDateTime and endDateTime.
        /// </summary>
        FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords(DateTime startDateTime, DateTime endDateTime);

        /// <summary>
        /// Overload without a time range.
        /// </summary>
        FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords();

        /// <summary>
        /// Deletes the FaceHanvon log records. There is no range parameter.
        /// </summary>
        void DeleteFaceHanvonLogRecords();

        /// <summary>
        /// Sends a list of masters in one call.
        /// </summary>
        void SetFaceHanvonMaster(FaceHanvonMaster []masterList);

        /// <summary>
        /// Returns a single master by its Int32 id.
        /// </summary>
        FaceHanvonMaster GetFaceHanvonMaster(Int32 id);

        /// <summary>
        /// Returns every master as an array.
        /// </summary>
        FaceHanvonMaster[] GetAllFaceHanvonMaster();

        /// <summary>
        /// Deletes a single master by id.
        /// </summary>
        void DeleteFaceHanvonMaster(Int32 id);

        /// <summary>
        /// Deletes every master.
        /// </summary>
        void DeleteAllFaceHanvonMaster();

        /// <summary>
        /// Sends a list of employees in one call.
        /// </summary>
        void SetFaceHanvonEmployee(FaceHanvonEmployee[] employeeList);

        /// <summary>
        /// Returns a single employee by its Int32 id.
        /// </summary>
        FaceHanvonEmployee GetFaceHanvonEmployee(Int32 id);

        /// <summary>
        /// Returns every employee as an array.
        /// </summary>
        FaceHanvonEmployee[] GetAllFaceHanvonEmployee();

        /// <summary>
        /// Deletes a single employee by id.
        /// </summary>
        void DeleteFaceHanvonEmployee(Int32 id);

        /// <summary>
        /// Deletes every employee.
        /// </summary>
        void DeleteAllFaceHanvonEmployees();

        /// <summary>
        /// Collect all last clock points registered after the last collected point
        /// </summary>
    	/// <returns>An <see cref="ArrayList" /> with all the retrieved messages.</returns>
		ArrayList CollectAll();

        /// <summary>
        /// Returns an AbstractMessage, so callers must check the concrete type.
        /// </summary>
        AbstractMessage GetCurrentPunch();

        /// <summary>
        /// Pairs with RestoreCollectBufferPoint, which returns to a saved position.
        /// </summary>
        void SaveBufferPoint();

        /// <summary>
        /// Collect the last registered clock point. 
        /// </summary>
        /// <returns>An <see cref="AbstractMessage"/> containing the retrieved message.</returns>
		AbstractMessage CollectWithoutRemoving();
		
        /// <summary>
        /// Print a ticket listing an specific employee card code, name and ID.
        /// </summary>
        /// <param name="cardCode">Card Code.</param>
        /// <param name="name">User's name.</param>
        /// <param name="id">User's ID.</param>
		void ProgrammPrinterTicket(string cardCode, string name, string id);

        /// <summary>
        /// Remove the most recent registered punch. 
        /// </summary>
        /// <returns>An <see cref="AbstractMessage"/> containing information about the removed punch</returns>
         AbstractMessage RemoveCurrentPunch();

        /// <summary>
        /// Sets the watch date/time and optionally the DST (Daylight Saving Time).
        /// </summary>
        /// <param name="date">The date and time to be used by the watch, or null to not update the watch date and time.</param>
        /// <param name="dstBegin">DST beginning, or null to use the same value used in the last configurations.</param>
        /// <param name="dstEnd">DST end, or null to use the same value used in the last configurations.</param>
        void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd);

		/// <summary>
		/// Sets the watch/electonic card's DST (Daylight Saving Time).
		/// </summary>
		/// <param name="dstBegin">DST beginning.</param>
		/// <param name="dstEnd">DST end.</param>
		void SetDST(DateTime dstBegin, DateTime dstEnd);
        
        /// <summary>
        /// Removes the DST (Daylight Saving Time).
		/// </summary>
		void RemoveDST();

        /// <summary>
        /// Sets the watch to work in a 1 to N use mode.
        /// </summary>
		void Set1ToN();

        /// <summary>
        /// Sets the 3708 to work in a 1 to 1 use mode.
        /// </summary>
		void Set1To1();       

        /// <summary>
        /// Sets the watch date/time and DST (Daylight Saving Time).
        /// </summary>
        /// <param name="date">The date and time to be used by the watch</param>
        /// <param name="dstBegin">DST beginning</param>
        /// <param name="dstEnd">DST end</param>
		void SetDateTimeAndDST(DateTime date, DateTime dstBegin, DateTime dstEnd);
		
        /// <summary>
		/// Sets the watch date/time, without a DST (Daylight Saving Time).
		/// </summary>
		/// <param name="date">The date and time to be used by the watch.</param>
		void SetDateTime(DateTime date);

        /// <summary>
        /// Sets the watch date/time, without a DST (Daylight Saving Time).
        /// </summary>
        /// <param name="date">The date and time to be used by the watch or null to not update the date/time.</param>
        void SetDateTime(DateTime? date);
		
        #region Printpoint 2
		/// <summary>
		/// Sets the watch date/time, without a DST (Daylight Saving Time).
		/// </summary>
		/// <param name="date">The date and time to be used by the watch.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param> 
		/// <exception cref="MessageCommFailureException">Exception thrown if a failure happens while communicating with the watch.</exception>
		/// <exception cref="WatchCommNotOpenedYetException">Exception thrown if the communication with the watch wasn't yet opened.</exception>
        void SetDateTime(DateTime date, string responsibleCPF);

        /// <summary>
        /// It starts the employees programming. All employees in the list will be replaced at the end of programming turning all employees previous deleted. 
        /// </summary>
        void EmployeesTotalProgrammingBegin();

        /// <summary>
        /// It ends the employees programming. All employees in the list will be replaced at the end of programming turning all employees previous deleted. 
        /// </summary>
        void EmployeesTotalProgrammingEnd();

        /// <summary>
        /// Clears the Master List.
        /// </summary>
        void ClearMasterList();
		
		/// <summary>
		/// Clears the clock credentials list.
		/// </summary>
		void ClearClockCredentialsList();
        
        /// <summary>
        /// Clears the clock credentials list of an specific employee.
        /// </summary>
        /// <param name="pis">The Brazilian PIS.</param>
        void ClearCredentialsListOfSpecificEmployee(string pis);

        /// <summary>
        /// Clears the clock credentials list of an specific employee.
        /// </summary>
        /// <param name="pis">The Brazilian PIS.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ClearCredentialsListOfSpecificEmployee(string pis, string responsibleCPF);

        /// <summary>
        /// Clears the clock credentials list.
        /// </summary>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ClearClockCredentialsList(string responsibleCPF);

		/// <summary>
		/// Clears the clock employees list.
		/// </summary>
		void ClearClockEmployeesList();

        /// <summary>
        /// Clears the clock employees list.
        /// </summary>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ClearClockEmployeesList(string responsibleCPF);
		
		/// <summary>
		/// Clears the display message.
		/// </summary>
		void ClearDisplayMessage();
		
		/// <summary>
        /// Clear Cost Center's List 
        /// </summary>
		void ClearCostCenterList();
        /// <summary>
        /// Determines if REP with Printpoint I or II have log activatied to print clock denied in a thermal paper printer. The detected 
        /// clock denied could be Licences or identification.
        /// </summary>
        /// <param name="enable">True for enable and False for disable log</param>
        void EnableLogDeniedAccess(bool enable);
		
		/// <summary>
		/// Excludes the fingerprint list for printpoint2.
		/// </summary>
		void ExcludeFingerPrintList();

        /// <summary>
        /// Excludes the fingerprint list for printpoint2.
        /// </summary>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ExcludeFingerPrintList(string responsibleCPF);
		
		
		/// <summary>
		/// Exlude fingerprint for employee without the employee.
		/// </summary>
		void ExcludeFingerPrintWithoutEmployee();
		
		/// <summary>
        /// Programms the recycled element sample rate 
        /// </summary>
        /// <param name="rate">Sample lottery rate</param>
        /// <param name="inout">Detect sample lottery in_out</param>
		void ProgramLotterySampleRate(byte rate, byte inout);
		
		/// <summary>
        /// Programs trigger type used in the recyceled code.
        /// </summary>
        /// <param name="type">Clock trigger type</param>
        /// <param name="time">The parallel time for tracker.</param>
		void ProgramTriggerType(byte type, int time);
		
		/// <summary>
        /// Teste the hardware bio/rec
        /// </summary>
        /// <returns>Values between 0x00 and 0xFF where each byte is a different leitura. As example if it is 0X03 it's all flowing, but if it's 0x01 or 0x02 is most probable a failure happen.</returns>
		HardwareTestCollectionResponse[] HardwareTestCollection();
		
		/// <summary>
        /// Programs the biometry reader used (1 or 2)
        /// </summary>
        /// <param name="reader1">If 1st reader is active</param>
        /// <param name="reader2">If 2nd reader is active</param>
		void ProgramBiometricReaderUse(Boolean reader1, Boolean reader2);
		
		/// <summary>
		/// Programs the card.
		/// </summary>
		/// <param name="idLength">Length of the Identification Number.</param>
		/// <param name="hasChecking">Determine if has checking or not.</param>
        void ConfigureCard(int idLength, bool hasChecking);

        /// <summary>
		/// Programs the card's alternative identification number
		/// </summary>
		/// <param name="idLenghtMinimum">Minimum length of the Identification.</param>
        /// <param name="idLenghtMaximum">Maximum length of Identification.</param>
		/// <param name="hasChecking">Determine if has checking or not.</param>
		/// <param name="way"> Number way false = crescent, true = decrecent</param>
        void ConfigureCard(int idLenghtMinimum , int idLenghtMaximum , bool hasChecking , bool way);
		
		/// <summary>
		/// Programs the activation.
		/// </summary>
		/// <param name="active">Determines if it is or not, respectively true/false</param>
		/// <param name="controlled">Determines if it is or not controlled, respectively true/false</param>
		void Activation(bool active, bool controlled);
		
		/// <summary>
		/// Sets the credential list. Before using this method you should have set a Card Collection instance to the WatchComm instance by using 
		/// <see cref="IWatchComm.setCardList(CardCollection)"/> to set an instance.
		/// </summary>
		/// <param name="CardCollection">Collection with the empoyee credentials.</param>
		void setCardList(CardCollection CardCollection);

        /// <summary>
        /// Sets the credential list. Before using this method you should have set a Card Collection instance to the WatchComm instance by using 
        /// <see cref="IWatchComm.setCardList(CardCollection , bool)"/> to set an instance.
        /// </summary>
        /// <param name="CardCollection">Collection with the empoyee credentials.</param>
        /// <param name="usesPrinter">Determine if programs include or not the use of a printer.</param>
        void setCardList(CardCollection CardCollection, bool usesPrinter);
		
		
		/// <summary>
		/// Configure a message using a message number code and a description of what message is that. Excepetions can be thrown.
		/// </summary>
		/// <param name="MessageType">Type of the message.</param>
		/// <param name="MessageCode">Message code.</param>
		/// <param name="Description">Description of the message.</param>
    	/// <exception cref="InvalidMessageFieldException">Exception thrown if one of a field of the message is invalid.</exception> 
		/// <exception cref="MessageCommFailureException">Exception thrown if a failure happens while communicating with the watch.</exception>
		/// <exception cref="WatchCommNotOpenedYetException">Exception thrown if the communication with the watch wasn't yet opened.</exception>
		void ConfigureMessage(TypeMessageConfigurantion MessageType, byte MessageCode, string Description);
		
		/// <summary>
		/// Configure a message using a message number code and a description of what message is that, passing an action function.
		/// </summary>
		/// <param name="MessageType">Type of the message.</param>
		/// <param name="MessageCode">Message code.</param>
		/// <param name="Description">Description of the message.</param>
		/// <param name="typeFunction">Type of the function</param>
    	/// <exception cref="InvalidMessageFieldException">Exception thrown if one of a field of the message is invalid.</exception> 
		/// <exception cref="MessageCommFailureException">Exception thrown if a failure happens while communicating with the watch.</exception>
		/// <exception cref="WatchCommNotOpenedYetException">Exception thrown if the communication with the watch wasn't yet opened.</exception>
		void ConfigureMessage(TypeMessageConfigurantion MessageType, byte MessageCode, string Description, TypeActionFunction typeFunction);
		
		/// <summary>
		/// Masters the specified Id.
		/// </summary>
		/// <param name="Id">The employee id.</param>
		/// <param name="PassWord">The employee password.</param>
		/// <param name="PenDriveProgramming">If he has or not PenDrive Programming Permission</param>
		/// <param name="DateTimeUpdated">If he has or not Date Time Updated Permission</param>
		/// <param name="ProgrammingTechnical">If he has or not Programming Technical Permission</param>
		void Master(int Id, int PassWord, bool PenDriveProgramming, bool DateTimeUpdated , bool ProgrammingTechnical);
        /// <summary>
        /// Clears the programming of the REP.
        /// </summary>
		/// <param name="ClearProgramming">The REP's programmings.</param>
		void ClearProgramming(TypeClearProgramming ClearProgramming);

        /// <summary>
        /// Repositioning MRP records pointer.
        /// </summary>
		void RepositioningMRPRecordsPointer();

		/// <summary>
        /// Changes the state of the REP for maintenance
        /// </summary>
        void REPPlacesInMaintenance();
		
		/// <summary>
        /// Cleans the REP's essential variables including essential addresses, access information, alarms, which bells are enabled in Face Timepoint CV9814R, etc.
        /// </summary>
		void CleanEssentialVariables();

        /// <summary>
        /// Rebuild employees table in non-volatile memory.
        /// </summary>
        void RebuildEmployeesTable();

        /// <summary>
        /// Includes the iris for the specific Employee.
        /// </summary>
        /// <param name="pis">PIS of the Employee in the REP.</param>
        /// <param name="eye">Eye.</param>
        /// <param name="iris">Iris Template</param>
        void IncludeIris(string pis, EFingerPrintEye eye, string iris);


       /// <summary>
        /// Includes the fingerprint for printpoint two.
        /// </summary>
        /// <param name="pis">PIS to associate with the employee's fingerprint.</param>
        /// <param name="fingerPrint">Employee fingerprint content.</param>
        /// <param name="fingerPrintTypeOne">First fingerprint type of Fingerprint content.</param>
        /// <param name="fingerPrintTypeTwo">second fingerprint type of Fingerprint content.</param>
        /// <param name="sensor">Fingerprint sensor.</param>
        void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor);

        /// <summary>
        /// Includes the fingerprint for printpoint two.
        /// </summary>
        /// <param name="pis">PIS to associate with the employee's fingerprint.</param>
        /// <param name="fingerPrint">Employee fingerprint content.</param>
        /// <param name="fingerPrintTypeOne">First fingerprint type of Fingerprint content.</param>
        /// <param name="fingerPrintTypeTwo">second fingerprint type of Fingerprint content.</param>
        /// <param name="sensor">Fingerprint sensor.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor, string responsibleCPF);

        /// <summary>
        /// Includes the fingerprint for printpoint two.
        /// </summary>
        /// <param name="pis">PIS to associate with the employee's fingerprint.</param>
        /// <param name="fingerPrint">Employee fingerprint content.</param>
        /// <param name="fingerPrintHandOne">Left or right hand of Fingerprint content.</param>
        /// <param name="fingerPrintHandTwo">Left or right hand of Fingerprint content.</param>
        void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo);

        /// <summary>
        /// Includes the fingerprint for printpoint two.
        /// </summary>
        /// <param name="pis">PIS to associate with the employee's fingerprint.</param>
        /// <param name="fingerPrint">Employee fingerprint content.</param>
        /// <param name="fingerPrintHandOne">Left or right hand of Fingerprint content.</param>
        /// <param name="fingerPrintHandTwo">Left or right hand of Fingerprint content.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, string responsibleCPF);

		/// <summary>
        /// Includes the FingerPrint in printpoint I for an specific Employee.
        /// </summary>
        /// <param name="employeeID">Employee ID used to insert in the printpoint memory.</param>
        /// <param name="fingerPrintType">Fingerprint type.</param>
        /// <param name="fingerPrint">Fingerprint content.</param>
		void IncludeFingerPrint(int employeeID, EFingerPrintType fingerPrintType, string fingerPrint);
		
		/// <summary>
		/// Includes cost center.
		/// </summary>
        /// <param name="costCenterID">Cost center ID to include.</param>
        /// <param name="costCenterDescription">Cost Center's description.</param>
		void IncludeCostCenter(int costCenterID, string costCenterDescription);
		
		/// <summary>
        /// Includes credential list
        /// </summary>
        /// <param name="usesVersion">Determine if it adds version in card's data</param>
		void IncludeCredentialList(bool usesVersion);

        /// <summary>
        /// Includes credential list
        /// </summary>
        /// <param name="usesVersion">Determine if it adds version in card's data</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeCredentialList(bool usesVersion, string responsibleCPF);
		
		/// <summary>
		/// Includes the list of employees to comply with Printpoint I and Printpoint II standard. Before using this method you should have set an Employee Collection instance to the WatchComm instance by using 
        /// <see cref="WatchComm.setEmployeeList(EmployeeCollection)"/> to set an instance.
		/// </summary>
        /// <param name="usesPassword">Determine if it adds password or not</param>
        /// <param name="isTotalProgramming">Determine if total programming is going to be used</param>
        /// 
        void IncludeEmployeesList(bool usesPassword, bool isTotalProgramming);

        /// <summary>
        /// Includes the list of employees to comply with Printpoint I and Printpoint II standard. Before using this method you should have set an Employee Collection instance to the WatchComm instance by using 
        /// <see cref="WatchComm.setEmployeeList(EmployeeCollection)"/> to set an instance.
        /// </summary>
        /// <param name="usesPassword">Determine if it adds password or not</param>
        /// <param name="isTotalProgramming">Determine if total programming is going to be used</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeEmployeesList(bool usesPassword, bool isTotalProgramming, string responsibleCPF);

        /// <summary>
        /// Includes the list of employees to comply with Timepoint CV9814 standard.
        /// </summary>
        void IncludeTimePointCV9814EmployeesList();
		
		/// <summary>
        /// Includes the list of employees to comply with Printpoint II full standard. Before using this method you should have set an Employee Collection instance to the WatchComm instance by using 
        /// <see cref="WatchComm.setEmployeeList(EmployeeCollection)"/> to set an instance.
        /// </summary>
        /// <param name="usesPassword">If include password or not in programming</param>
		void IncludeFullEmployeesList(bool usesPassword);

        /// <summary>
        /// Includes the list of employees to comply with Printpoint II full standard. Before using this method you should have set an Employee Collection instance to the WatchComm instance by using 
        /// <see cref="WatchComm.setEmployeeList(EmployeeCollection)"/> to set an instance.
        /// </summary>
        /// <param name="usesPassword">If include password or not in programming</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeFullEmployeesList(bool usesPassword, string responsibleCPF);
        /// <summary>
		/// Includes the list of employees with cost number to comply with Printpoint I. Before using this method you should have set an Cost Center Collection instance to the WatchComm instance by using 
        /// <see cref="WatchComm.setEmployeeList(EmployeeCollection)"/> to set an instance.
		/// </summary>
		void IncludeEmployeesListWithCostCenter();
		
		/// <summary>
		/// Includes the list of employees to comply with standard of Timepoint or Printpoint 2. Before using this method you should have set an Employee Collection instance to the WatchComm instance by using 
        /// <see cref="WatchComm.setEmployeeList(EmployeeCollection)"/> to set an instance.
		/// </summary>
        void IncludeEmployeesList();

        /// <summary>
        /// Includes the holidays.
        /// </summary>
        /// <param name="holidays">Holidays to be included on watch's holiday list.</param>
        void IncludeHolidaysList(DateTime[] holidays);

        /// <summary>
        /// Include a time permission on REP, used for Timepoint CV9814R only.
        /// </summary>
        /// <param name="permissionCode">Time permission code referencing a list containing several permission .</param>
        /// <param name="permissionSlots">Time slots (two intervals) in which employees must clock a point.</param>
        void IncludePermission(short permissionCode, TimeSlot[] permissionSlots);
 
        /// <summary>
        /// Removes a time permission saved in REP, used for Timepoint CV9814R only.
        /// </summary>
        /// <param name="permissionCode">Time permission code to be removed from REP.</param>
		void RemovePermission(short permissionCode);

        /// <summary>
        /// Removes all time permissions saved in REP, used for Timepoint CV9814R only.
        /// </summary>
        void CleansPermissionList();
		
		/// <summary>
        /// Sends message to display.
        /// </summary>
        /// <param name="code">Message code</param>
        /// <param name="message">Message content</param>
		void SendDisplayMessage(short code,String message);
		
		/// <summary>
        /// Sends the settings to the watch.
        /// </summary>
        void SendSettings();
		
		/// <summary>
        /// Sends the partial settings to the watch.
        /// </summary>
        void SendParcialSettings();

        /// <summary>
        /// Sends the master list.
        /// </summary>
        void SendMasterList();
		
        /// <summary>
        /// Send package containing the address to change the employer.
        /// </summary>
        void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, String name, string address);

        /// <summary>
        /// Send package containing the address to change the employer.
        /// </summary>
        /// <param name="employerType">Indentify if the REP owner is company or individual.</param>
        /// <param name="cpf_cnpj">Individual or Company indentification (see employerType).</param>
        /// <param name="cei">CEI.</param>
        /// <param name="name">Company or individual name.</param>
        /// <param name="address">Employer address.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address, string responsibleCPF);

        /// <summary>
		/// Sends the device to the Boot Loader state.
		/// </summary>
		void ActivateBootLoader();
		
		/// <summary>
        /// Program the list capacity
        /// </summary>
        /// <param name="size">Capacity</param>
		void ProgramListCapability(int size);
		
		/// <summary>
        /// Request to update list
        /// </summary>
		RandomNumberResponse InquiryRandomNumberForUpdateListCapability();

        /// <summary>
		/// Updates list capability.
		/// </summary>
        /// <param name="serialNumber">serial number</param>
        /// <param name="randomNumber">Random number</param>
        /// <param name="sizeList">Capacity of the list.</param>
		void SendUpdateListCapability(long serialNumber, RandomNumberResponse randomNumber, int sizeList);

        /// <summary>
        /// Sends the activation message with the first activation configuration
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="password">The password.</param>
		void FirstActivation(String serialNumber, String password);

        /// <summary>
        /// Sends the activation message with the first activation configuration
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="password">The password.</param>
        /// <param name="repModel">REP's model to be activated. The System accept the following models: cv3708, cv9814r, bio.</param>
        void FirstActivation(String serialNumber, String password,String repModel);

        /// <summary>
        /// Activation has overloads taking (bool), (bool, bool), (string) and no arguments. The
        /// argument types alone decide which one runs, so a change of literal type switches the
        /// overload.
        /// </summary>
        void Activation(String password);

		/// <summary>
		/// The parameterless Activation overload. It is distinct from Activation(bool) and
		/// Activation(bool, bool).
		/// </summary>
		void Activation();

		/// <summary>
		/// Takes only a password, unlike ReplaceMRP, which also takes a serial number.
		/// </summary>
		void ExchangeSealREP(string password);

        /// <summary>
        /// Send the necessary commands to the 3708 to do an MRP replacement operation.
        /// </summary>
        /// <param name="serialNumber">serial number of the new card</param>
        /// <param name="password">password of the new card</param>
        void ReplaceMRP(String serialNumber, String password);
                
        /// <summary>
        /// Send the necessary commands to the 3708 to do an MRP replacement operation.
        /// </summary>
        /// <param name="serialNumber">serial number of the new card</param>
        /// <param name="password">password of the new card</param>
        /// <param name="repModel">REP's model to be activated. The System accept the following models: cv3708, cv9814r, bio.</param>
        void ReplaceMRP(String serialNumber, String password,string repModel);
        #endregion

        #region Printpoint 3
        /// <summary>
        /// The MAC address is sent as six separate text parts, in the order given.
        /// </summary>
        void SendMacAddress(string macAddressPart1, string macAddressPart2, string macAddressPart3, String macAddressPart4, string macAddressPart5, string macAddressPart6);
        #endregion

        /// <summary>
        /// Collects the message of fingerprints of employee.
        /// </summary>
		/// <param name="inquiryFingerPrintType">The type of fingerprint template to be collected from REP. Two options founded the PIS and the System Id.</param>
        /// <exception cref="UnexpectedMessageException">Exception that can be thrown if we receive an unwanted message. i.e. message with unexpected checksum.</exception> 
        /// <exception cref="MessageCommFailureException">Exception thrown if a failure happens while communicating with the watch.</exception>
        /// <exception cref="WatchCommNotOpenedYetException">Exception thrown if the communication with the watch wasn't yet opened.</exception>
        PrintPointFingerPrintMessage InquiryFingerPrint(InquiryFingerPrintType inquiryFingerPrintType);

        /// <summary>
        /// Collects the message of fingerprints of employee.
        /// </summary>
        PrintPointLiFingerPrint[] InquiryFingerPrint(int employeeID);

        /// <summary>
        /// Collects the message of iris of employee.
        /// </summary>
        PrintPointFingerPrintMessage InquiryIris(InquiryFingerPrintType inquiryFingerPrintType);


        /// <summary>
        /// Collects the fingerprint from BioPoint.
        /// </summary>
        /// <returns>An instance of the <see cref="BioPointFingerPrintMessage"/> object.</returns>
        BioPointFingerPrintMessage InquiryBioPointFingerPrint();

        /// <summary>
        /// Get Face Fingerprint Template from RHT Watch.
        /// </summary>
        /// <param name="employeeID">Employee ID to be retrieved</param>
        /// <returns>An array of fingerprint templates</returns>
        FaceFingerPrint[] InquiryFaceFingerPrint(long employeeID);
		
		/// <summary>
        /// Collects the message of last event of the printpoint.
        /// </summary>
        /// <returns>An instance of the <see cref="PrintPointEvent"/> object with the printpoint's event data.</returns>
		PrintPointEvent InquiryPrintPointEvent();
		
		/// <summary>
        /// Collects the message of last event of the print point and remove it from the printpoint.
        /// </summary>
        /// <returns>An instance of the <see cref="PrintPointEvent"/> object with the printpoint's event data.</returns>
		PrintPointEvent ConfirmReceiptPrintPointEvent();
		
		/// <summary>
        /// Collects the mrp record event log received.
        /// </summary>
        /// <returns>An instance of the <see cref="PrintPointMRPEventLog"/> object with the printpoint's mrp record event log data.</returns>
        PrintPointMRPEventLog InquiryPrintPointMRPEventLog();
		
		/// <summary>
        /// Confirms the fingerPrint messages
        /// </summary>
        /// <returns>An instance of the <see cref="PrintPointFingerPrintMessage"/> object with the printpoint's fingerPrint data.</returns>
		PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint();

        /// <summary>
        /// Confirms the BioPoint fingerPrint messages
        /// </summary>
        /// <returns>An instance of the <see cref="BioPointFingerPrintMessage"/> object with the BioPoint's fingerPrint data.</returns>
        BioPointFingerPrintMessage ConfirmationReceiptBioPointFingerPrint();
		
		/// <summary>
        /// Confirms the receipt of MRPRecords
        /// </summary>
		/// <returns>Confirms the receipt of MRP Records</returns>
        MRPRecord[] ConfirmationReceiptMRPRecords();

        /// <summary>
        /// Confirms the receipt of Event Records from Timepoint CV9814.
        /// </summary>
        /// <returns>Returns the Event Records of Timepoint CV9814.</returns>
        TimePointCV9814EventRecords[] ConfirmationReceiptTimePointCV9814EventRecords();
		
		/// <summary>
        /// Confirm the Printpoint employee list reception 
		/// </summary>
		/// <returns>An array of type PrintPointEmployee with the printpoint's employee list data.</returns>
        PrintPointEmployee[] ConfirmationReceiptEmployeeList();
		
		/// <summary>
        /// Confirms the Printpoint credential list reception
		/// </summary>
		/// <returns>A generic list of type PrintPointCredential with the credential list data confirmed.</returns>
        List<PrintPointCredential> ConfirmationReceiptCredentialsList();
		
        /// <summary>
		/// Collects the PrintPoint company message.
		/// </summary>
		/// <returns>An instance of the <see cref="PrintPointEmployerMessage" /> object with all information recovered from the equipment.</returns>
		PrintPointEmployerMessage InquiryEmployeer();
		
		/// <summary>
		/// Collects the serial number of REP memory
		/// </summary>
		/// <returns>An instance of the <see cref="PrintPointInquirySerialNumberOfREPAndMemoryResponse" /> object with all information recovered from the equipment.</returns>
        PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory();

        /// <summary>
        /// Collects the serial number and the password of MRP
        /// </summary>
        /// <returns>The serial number of MRP</returns>
        string InquirySerialNumber();

        /// <summary>
        /// Collects the card format
        /// </summary>
        /// <returns>The employee's card code format</returns>
        String InquiryCardFormat();
		
		/// <summary>
        /// Collects MRP Records and returned an array with the collected information.
        /// </summary>
        /// <param name="inquiryChangeEmployed">Change Employee Register Inquiry</param>
        /// <param name="inquirySettingRealTimeClock">Setting Real Time Clock Register Inquiry</param>
        /// <param name="inquiryRegistrationMarkingPoint">Registration Marking Point Inquiry</param>
        /// <param name="inquiryChangeCompanyIdentification">Change Company Idenfication Inquiry</param>
        MRPRecord[] InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);

        /// <param name="inquiryChangeEmployed">Change Employee Register Inquiry</param>
        /// <param name="inquirySettingRealTimeClock">Setting Real Time Clock Register Inquiry</param>
        /// <param name="inquiryRegistrationMarkingPoint">Registration Marking Point Inquiry</param>
        /// <param name="inquiryChangeCompanyIdentification">Change Company Idenfication Inquiry</param>
        /// <param name="inquirySensitiveEvents">Sensitive Events</param>
        MRPRecord[] InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents);

        /// <summary>
        /// Collects MRP Records and returned an array with the collected information.
        /// </summary>
        /// <param name="startDate">Date from which to start to collect the punches.</param>
        /// <param name="inquiryChangeEmployed">Change Employee Register Inquiry</param>
        /// <param name="inquirySettingRealTimeClock">Setting Real Time Clock Register Inquiry</param>
        /// <param name="inquiryRegistrationMarkingPoint">Registration Marking Point Inquiry</param>
        /// <param name="inquiryChangeCompanyIdentification">Change Company Idenfication Inquiry</param>
        MRPRecord[] InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);

        /// <summary>
        /// Collects MRP Records and returned an array with the collected information.
        /// </summary>
        /// <param name="startDate">Date from which to start to collect the punches.</param>
        /// <param name="inquiryChangeEmployed">Change Employee Register Inquiry</param>
        /// <param name="inquirySettingRealTimeClock">Setting Real Time Clock Register Inquiry</param>
        /// <param name="inquiryRegistrationMarkingPoint">Registration Marking Point Inquiry</param>
        /// <param name="inquiryChangeCompanyIdentification">Change Company Idenfication Inquiry</param>
        /// <param name="inquirySensitiveEvents">Sensitive Events</param>
        MRPRecord[] InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents);

        /// <summary>
        /// Collects MRP Records and returned an array with the collected information.
        /// </summary>
        /// <param name="startNSR">NSR from which to start to collect the register.</param>
        /// <param name="inquiryChangeEmployed">Change Employee Register Inquiry</param>
        /// <param name="inquirySettingRealTimeClock">Setting Real Time Clock Register Inquiry</param>
        /// <param name="inquiryRegistrationMarkingPoint">Registration Marking Point Inquiry</param>
        /// <param name="inquiryChangeCompanyIdentification">Change Company Idenfication Inquiry</param>
        MRPRecord[] InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);

        /// <summary>
        /// Collects MRP Records and returned an array with the collected information.
        /// </summary>
        /// <param name="startNSR">NSR from which to start to collect the register.</param>
        /// <param name="inquiryChangeEmployed">Change Employee Register Inquiry</param>
        /// <param name="inquirySettingRealTimeClock">Setting Real Time Clock Register Inquiry</param>
        /// <param name="inquiryRegistrationMarkingPoint">Registration Marking Point Inquiry</param>
        /// <param name="inquiryChangeCompanyIdentification">Change Company Idenfication Inquiry</param>
        /// <param name="inquirySensitiveEvents">Sensitive Events</param>
        MRPRecord[] InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents);
			
		/// <summary>
        /// Collects from String to end of MRP's record
        /// </summary>
        /// <param name="startNSR">The NSR to start.</param>
        /// <param name="errorOccurredInProcess">An error has occurred in the process.</param>
        MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess);
		
        /// <summary>
        /// Collects Timepoint CV9814 event records.
        /// </summary>
        /// <returns>Returns the Event Records of Timepoint CV9814.</returns>
        TimePointCV9814EventRecords[] InquiryTimePointCV9814EventRecords();
        
        #region Face Timepoint CV9814R Specific Area

        /// <summary>
        /// Collects Face Log Records
        /// </summary>
        FaceLogRecord[] InquiryFaceLogRecords();

        /// <summary>
        /// Delete Face Log Records in equipment
        /// </summary>
        void DeleteFaceLogRecords();

        /// <summary>
        /// Collects Face Template of Employee
        /// </summary>
        /// <param name="employeeID">ID of employee to search template</param>
        /// <returns>Employee's template</returns>
        String InquiryFaceTemplate(long employeeID);

        /// <summary>
        /// Includes Face Template of Employee
        /// </summary>
        /// <param name="employeeID">ID of employee to include template</param>
        /// <param name="faceTemplate">Template of the face</param>
        void IncludeFaceTemplate(long employeeID, String faceTemplate);

        /// <summary>
        /// Excludes Face Template of Employee
        /// </summary>
        /// <param name="employeeID">ID of employee to exclude template</param>
        void ExcludeFaceTemplate(long employeeID);
		
		/// <summary>
		/// Inquiry the random number of device.
		/// </summary>
		/// <returns>Returns a random number for comparision with a token number generated.</returns>
        RandomNumberResponse InquiryRandomNumber();
		#endregion
		
		/// <summary>
        /// Inquiry for employee list
        /// </summary>
        PrintPointEmployee[] InquiryEmployeeList();
		
		 /// <summary>
        /// Inquiry for credential list
        /// </summary>
        List<PrintPointCredential> InquiryCredentialsList(String pis);
		
		/// <summary>
        /// Inquiry for credential list
        /// </summary>
        List<PrintPointCredential> InquiryCredentialsList(InquiryCredentialListSearchType searchOption);

        /// <summary>
        /// Inquiry for employee list
        /// </summary>
        FaceEmployee[] InquiryFaceEmployeeList();
		
		/// <summary>
		/// Excludes the fingerprint for printpoint two.
		/// </summary>
        /// <param name="pis">PIS to associate with the employee's fingerprint.</param>
		void ExcludeFingerPrint(String pis);

        /// <summary>
        /// Excludes the fingerprint for printpoint two.
        /// </summary>
        /// <param name="pis">PIS to associate with the employee's fingerprint.</param>
        /// <param name="sensor">Fingerprint sensor.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ExcludeFingerPrint(String pis, EfingerPrintSensor sensor, string responsibleCPF);


		/// <summary>
        /// Excludes the fingerprint for printpoint one
        /// </summary>
        /// <param name="employeeID">Employee ID to exclude his fingerprint.</param>
        /// <param name="fingerPrintType">Fingerprint type.</param>
		void ExcludeFingerPrint(int employeeID, EFingerPrintType fingerPrintType);
		
		/// <summary>
        /// Exclude Cost Center.
        /// </summary>
        /// <param name="costCenterID">Cost Center ID to exclude.</param>
		void ExcludeCostCenter(int costCenterID);
        

        /// <summary>
        /// List with several fingerprints associated with a specific employee. The employee can possibly have fingerprint from several REPs.
        /// </summary>
        PrintPointLiFingerPrint[] InquiryFingerPrints(bool onlyNews);

        /// <summary>
        /// This method exclude all fingerprint belonging to a specific employee, it aims to exclude all fingerprints that possibly an employee has.
        /// </summary>
        /// <param name="cardNumber">The number informed in the employee's card code.</param>
        void ExcludeBioPointFingerPrint(string cardNumber);

        /// <summary>
        /// This method exclude all fingerprints belonging to an employee blocked in the device.
        /// </summary>
        void ExcludeAllBlockedFingerPrints();

        /// <summary>
        /// This method include a fingerprint belonging to an employee, it also includa a fingerprint collected according to a number printed in a card.
        /// </summary>
        /// <param name="cardNumber">The number informed in the employee's card code.</param>
        /// <param name="fingerprint">Employee's fingerprint template.</param>
        /// <param name="fingerprintTypeOne">Fingerprint type, thumb, index, average or. </param>
        /// <param name="fingerprintTypeTwo">Fingerprint type, thumb, index, average or. </param>
        void IncludeBioPointFingerPrint(string cardNumber, string fingerprint, EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo);

        /// <summary>
        /// Exclude all credentials of employees, it is easy to use carefully, because if happen it will be permanently loss.
        /// </summary>
        void ExcludeCredentialList();
        
        /// <summary>
        /// Exclude all credentials of employees, it is easy to use carefully, because if happen it will be permanently loss.
        /// </summary>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ExcludeCredentialList(string responsibleCPF);
		
		/// <summary>
        /// This method exclude all employees, it is easy to use carefully, because if happen it will be permanently loss.
        /// </summary>
        void ExcludeEmployeesList();
        
        /// <summary>
        /// This method exclude all employees with Timepoint CV9814, it is easy to use carefully, because if happen it will be permanently loss.
        /// </summary>
        void ExcludeTimePointCV9814EmployeesList();

        /// <summary>
        /// Exclude Full Employees' list
        /// </summary>
		void ExcludeFullEmployeesList();

        /// <summary>
        /// Exclude Full Employees' list
        /// </summary>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ExcludeFullEmployeesList(string responsibleCPF);

		/// <summary>
		/// This method exclude all employees, it is easy to use carefully, because if happen it will be permanently loss.
		/// The only different to use this method is it does not delete the credentials list.
		/// </summary>
		void ExcludeEmployeesList(string responsibleCPF);
		
		/// <summary>
        /// Exclude all employees with number cost
        /// </summary>
		void ExcludeEmployeesListWithCostNumber();
		#region Mrp Records
		
		/// <summary>
        /// Repositioning the pointer of records in mrp via date
        /// </summary>
        /// <param name="date">Date</param>
		void RepositioningMRPRecordsPointer(DateTime date);
		
		/// <summary>
        /// Repositioning the pointer of records in mrp via NSR
        /// </summary>
        /// <param name="nsr">NSR</param>
		void RepositioningMRPRecordsPointer(String nsr);

		#endregion
		
		/// <summary>
        /// Sets an holiday.
        /// </summary>
        /// <param name="day">Holiday day of the month</param>
        /// <param name="month">Holiday month</param>
        void setHoliday(Byte day , Byte month);
        
        /// <summary>
		/// Sets an holiday with annual repetition.
        /// </summary>
        /// <param name="holidayCollection">Accepts holidays format like day, month and year but the year will be ignored by the system.</param>
        void setHoliday(HolidayCollection holidayCollection);
        
        /// <summary>
		/// Send an empty message.
        /// </summary>
        void sendEmptyMessage();

        /// <summary>
        /// Set the equipments serial number. The equipment only allows one of this to be set. Please set the serial numbers as 
        /// described in the type not using filling with zeros on the left side.
        /// </summary>
        /// <param name="plateSerialNumber">plate serial number.</param>
        /// <param name="mrpSerialNumber">MRP card serial number.</param>
        /// <param name="mrpSealNumber">MRP security seal number.</param>
        void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber, long mrpSealNumber);


        /// <summary>
        /// Set the equipments serial number. The equipment only allows one of this to be set. Please set the serial numbers as 
        /// described in the type not using filling with zeros on the left side.
        /// </summary>
        /// <param name="serialNumber">plate serial number.</param>
        void SendSerialNumber(string serialNumber);

        /// <summary>
        /// Removes a credential from the credential hard disk list
        /// </summary>
        /// <param name="Code">Credential's code</param>
        void RemoveItemCardList(long Code);

        /// <summary>
		/// Update the shift table.
		/// </summary>
		/// <param name="shiftTableCollection">The shift collection.</param>
        void UpdateShiftTable(ShiftTableCollection shiftTableCollection);

        /// <summary>
		/// Update the firmware.
		/// </summary>
		/// <param name="filePath">The firmware file path.</param>
		void UpdateFirmware(string filePath);

        /// <summary>
		/// Update the firmware.
		/// </summary>
		/// <param name="fileData">The firmware file data.</param>
        void UpdateFirmware(byte[] fileData);

        /// <summary>
        /// Sets the alarm rings.
        /// </summary>
        /// <param name="AlarmRing">The alarm ring.</param>
        void AlarmRing(AlarmRingsCollection AlarmRing);

        /// <summary>
        /// Sets the memory format of the card.
        /// </summary>
        /// <param name="MemoryFormat">The memory format.</param>
        void setMemoryFormat(MemoryFormat MemoryFormat);
        
        /// <summary>
        /// Sets the export format.
        /// </summary>
        /// <param name="exportFormat">The exported format.</param>
        void SetExportFormat(String exportFormat);

        /// <summary>
        /// Sets the encryption master key configurations 
        /// </summary>
        /// <param name="encryptionType">Encryption type</param>
        /// <param name="vector1">Vector in the Encryption Master Key (long)</param>
        /// <param name="vector2">Vector in the Encryption Master Key (long)</param>
        /// <param name="verify1">Verify in the Encryption Master Key (int)</param>
        /// <param name="verify2">Verify in the Encryption Master Key (int)</param>
        void CardEncryption(EGenericEncryptionType encryptionType, long vector1, long vector2, int verify1, int verify2);
        
        /// <summary>
        /// Sets an alternative code in the card
        /// </summary>
        /// <param name="AlternativeCode">The alternative code.</param>
        void setAlternativeCode(int AlternativeCode, String Code);

        /// <summary>
        /// Removes the alternative code in the watch.
        /// </summary>
        /// <param name="AlternativeCode">The alternative code.</param>
        void removeAlternativeCode(int AlternativeCode);

        /// <summary>
        /// Sends the journey working.
        /// </summary>
        /// <param name="journeyWorking">The journey working.</param>
        void setJourneyWorking(JourneyWorking journeyWorking);

        /// <summary>
        /// Takes no arguments. There is no parameter to limit what is cleared.
        /// </summary>
        void ClearData();

        /// <summary>
        /// Returns an unlock code for the lockCode that is passed in.
        /// </summary>
        String GetUnlockCode(String lockCode);

        /// <summary>
        /// Cancel an employee transmittion
        /// </summary>
        void CancelEmployeeTransmission();

        /// <summary>
        /// Cancel a credential transmittion
        /// </summary>
        void CancelCredentialTransmission();
        
        /// <summary>
        /// Gets the modem status.
        /// </summary>
		ModemSoftwareIdentificationMessage GetModemStatus();
        
        /// <summary>
        /// Terminates the modem connection.
        /// </summary>
        void TerminateModemConnection();
		
        /// <summary>
        /// Indicates if watchcomm is connected only works with PrintPoint MRP 
        /// </summary>
        Boolean Connected { get; }

        /// <summary>
        /// It clears the credential list
        /// </summary>
        void ClearCredencialList();

        /// <summary>
        /// It clears the employee list
        /// </summary>
        void ClearEmployeeList();

        #region FaceF300AC

        /// <summary>
        /// First member of the FaceF300AC region. The members that follow are device-specific.
        /// </summary>
        void ServerControlStart();

        /// <summary>
        /// Returns the room id as text.
        /// </summary>
        String QueryRoomId();

        /// <summary>
        /// withPrompt is passed alongside the capture mode.
        /// </summary>
        void InitCapture(TypeModeFaceF300AC mode, Boolean withPrompt);

        /// <summary>
        /// Unlocks the door, taking an Int32 timeout.
        /// </summary>
        void UnlockDoor(Int32 timeout);

        /// <summary>
        /// Takes an Int32 timeout.
        /// </summary>
        void VerifyError(Int32 timeout);

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void Reset();

        /// <summary>
        /// F300AC-specific setter. It is separate from the SetDateTime overloads.
        /// </summary>
        void SetDateTimeF300AC(DateTime datetime);

        /// <summary>
        /// Getter counterpart of SetDateTimeF300AC.
        /// </summary>
        DateTime GetDateTimeF300AC();

        /// <summary>
        /// Getter counterpart of SetVerifyMode. Both use TypeStatusF300AC.
        /// </summary>
        TypeStatusF300AC GetVerifyMode();

        /// <summary>
        /// Setter counterpart of GetVerifyMode.
        /// </summary>
        void SetVerifyMode(TypeStatusF300AC capture_state);

        /// <summary>
        /// Adds people to a list. StartDispatchPersonInList and StopDispatchPersonInList control
        /// its dispatch.
        /// </summary>
        void AddPersonAllDataInList(ListPersonAllDataF300AC persons);

        /// <summary>
        /// Starts dispatching the list filled by AddPersonAllDataInList.
        /// </summary>
        void StartDispatchPersonInList();

        /// <summary>
        /// Stops the dispatch begun by StartDispatchPersonInList.
        /// </summary>
        void StopDispatchPersonInList();

        /// <summary>
        /// Clears the stored persons data.
        /// </summary>
        void ClearPersonsData();

        /// <summary>
        /// start and end are Int64 bounds. GetSystemLogsVb6 takes Int32 bounds and returns an
        /// array.
        /// </summary>
        List<SystemLogF300AC> GetSystemLogs(Int64 start, Int64 end);

        /// <summary>
        /// This is the array-returning counterpart of GetSystemLogs. It takes Int32 bounds, so a
        /// range past Int32.MaxValue can only be requested through GetSystemLogs with Int64 bounds.
        /// </summary>
        SystemLogF300AC[] GetSystemLogsVb6(Int32 start, Int32 end);

        /// <summary>
        /// Looks up a person by a text id.
        /// </summary>
        PersonAllDataF300AC GetPersonAllData(String PersonId);

        /// <summary>
        /// Setter counterpart of GetLanguage.
        /// </summary>
        void SetLanguage(TypeLanguage language);

        /// <summary>
        /// Getter counterpart of SetLanguage.
        /// </summary>
        TypeLanguage GetLanguage();

        /// <summary>
        /// The volume is an Int32 here. SetVolume takes an Int16.
        /// </summary>
        void SetSoundVolume(Int32 vol);

        /// <summary>
        /// Getter counterpart of SetSoundVolume.
        /// </summary>
        Int32 GetSoundVolume();

        /// <summary>
        /// The reverify time is given in minutes.
        /// </summary>
        void SetReverifyTime(Int32 minutes);

        /// <summary>
        /// Getter counterpart of SetReverifyTime.
        /// </summary>
        Int32 GetReverifyTime();

        /// <summary>
        /// Returns the master PIN as text.
        /// </summary>
        String GetMasterPin();

        /// <summary>
        /// Setter counterpart of GetMasterPin.
        /// </summary>
        void SetMasterPin(String Pin);

        /// <summary>
        /// The returned RangeID can be passed to DeleteRegisterByRange.
        /// </summary>
        RangeID QueryRangeIDRegisters();

        /// <summary>
        /// The returned RangeID can be passed to DeleteSystemLogsByRange.
        /// </summary>
        RangeID QueryRangeIDSystemLogs();

        /// <summary>
        /// Clears all registers. There is no range parameter; DeleteRegisterByRange deletes a range
        /// instead.
        /// </summary>
        void ClearAllRegisters();

        /// <summary>
        /// Getter counterpart of SetVerificationLogWarnings.
        /// </summary>
        Int32 GetVerificationLogWarnings();

        /// <summary>
        /// Setter counterpart of GetVerificationLogWarnings.
        /// </summary>
        void SetVerificationLogWarnings(Int32 max_log);

        /// <summary>
        /// Returns a List. GetALLRegistersVb6 returns an array.
        /// </summary>
        List<FaceLogRecordF300AC> GetALLRegisters();

        /// <summary>
        /// This is the array-returning counterpart of GetALLRegisters, with the same records
        /// returned as an array instead of a List.
        /// </summary>
        FaceLogRecordF300AC[] GetALLRegistersVb6();

        /// <summary>
        /// Setter counterpart of GetAutoSleep.
        /// </summary>
        void SetAutoSleep(Int32 value);

        /// <summary>
        /// Getter counterpart of SetAutoSleep.
        /// </summary>
        Int32 GetAutoSleep();

        /// <summary>
        /// Setter counterpart of GetSystemLogWarnings.
        /// </summary>
        void SetSystemLogWarnings(Int32 value);

        /// <summary>
        /// Getter counterpart of SetSystemLogWarnings.
        /// </summary>
        Int32 GetSystemLogWarnings();

        /// <summary>
        /// Setter counterpart of GetLockReleaseTime.
        /// </summary>
        void SetLockReleaseTime(Int32 value);

        /// <summary>
        /// Getter counterpart of SetLockReleaseTime.
        /// </summary>
        Int32 GetLockReleaseTime();

        /// <summary>
        /// Setter counterpart of GetDoorOpenTimeout.
        /// </summary>
        void SetDoorOpenTimeout(Int32 value);

        /// <summary>
        /// Getter counterpart of SetDoorOpenTimeout.
        /// </summary>
        Int32 GetDoorOpenTimeout();

        /// <summary>
        /// Getter counterpart of SetDoorSensorType.
        /// </summary>
        TypeDoorSensor GetDoorSensorType();

        /// <summary>
        /// Setter counterpart of GetDoorSensorType.
        /// </summary>
        void SetDoorSensorType(TypeDoorSensor value);

        /// <summary>
        /// Getter counterpart of SetWatchTamper.
        /// </summary>
        Boolean GetWatchTamper();

        /// <summary>
        /// Setter counterpart of GetWatchTamper.
        /// </summary>
        void SetWatchTamper(Boolean value);

        /// <summary>
        /// Setter counterpart of GetWiegandType.
        /// </summary>
        void SetWiegandType(TypeWiegand value);

        /// <summary>
        /// Getter counterpart of SetWiegandType.
        /// </summary>
        TypeWiegand GetWiegandType();

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void RestartDevice();

        /// <summary>
        /// Turns the camera LED on or off.
        /// </summary>
        void SetCameraLed(Boolean isOn);

        /// <summary>
        /// Setter counterpart of GetPhotoShowSetting.
        /// </summary>
        void SetPhotoShowSetting(TypePhotoSetting setting);

        /// <summary>
        /// Getter counterpart of SetPhotoShowSetting.
        /// </summary>
        TypePhotoSetting GetPhotoShowSetting();

        /// <summary>
        /// See the SetBells(Zd2911Bell[]) overload for the ambiguity that a null argument causes.
        /// </summary>
        void SetBells(BellF300AC[] bells);

        /// <summary>
        /// Getter counterpart of SetBells(BellF300AC[]).
        /// </summary>
        BellF300AC[] GetBells();

        /// <summary>
        /// Because of params, a call with no arguments passes an empty array rather than null.
        /// Implementations must treat an empty array as a valid input.
        /// </summary>
        void SetAutoChangeTimeMode(params AttendanceTimeF300AC[] attendances);

        /// <summary>
        /// Getter counterpart of SetAutoChangeTimeMode.
        /// </summary>
        AttendanceTimeF300AC[] GetAutoChangeTimeMode();

        /// <summary>
        /// Returns the firmware version information as a VersionInfoF300AC.
        /// </summary>
        VersionInfoF300AC GetFirmwareVersion();

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void Sleep();

        /// <summary>
        /// Returns all persons as a List.
        /// </summary>
        List<PersonAllDataF300AC> GetAllPersons();

        /// <summary>
        /// Excludes a single person by a text id.
        /// </summary>
        void ExcludePerson(String idPerson);

        /// <summary>
        /// Pairs with StartExcludePersonInList.
        /// </summary>
        void StopExcludePersonInList();

        /// <summary>
        /// Pairs with StopExcludePersonInList.
        /// </summary>
        void StartExcludePersonInList();

        /// <summary>
        /// Removes only the face by person id. ExcludePerson removes the person.
        /// </summary>
        void ExcludeFaceById(String idPerson);

        /// <summary>
        /// Counterpart of ExcludeFaceById.
        /// </summary>
        void IncludeFaceById(String idPerson, TemplateF300AC template);

        /// <summary>
        /// Takes a RangeID, such as one from QueryRangeIDRegisters.
        /// </summary>
        void DeleteRegisterByRange(RangeID range);

        /// <summary>
        /// Begins a records collection task.
        /// </summary>
        void BeginTaskCollectorRecords();

        /// <summary>
        /// Begins processing of the system logs.
        /// </summary>
        void BeginProccessSystemLogs();

        /// <summary>
        /// Takes a RangeID, such as one from QueryRangeIDSystemLogs.
        /// </summary>
        void DeleteSystemLogsByRange(RangeID range);

        /// <summary>
        /// Clears all system logs.
        /// </summary>
        void ClearAllSystemLogs();

        #endregion

        #region BioLite

        /// <summary>
        /// The credentials to erase are given as a CardCollection.
        /// </summary>
        void eraseCardListBioLite(CardCollection CardCollection);

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void EraseMarkingPoints();

        /// <summary>
        /// idAlarm identifies the alarm that EraseBioLiteDailyAlarm later removes.
        /// </summary>
        void SetBioLiteDailyAlarm(int idAlarm, int hour, int minute);

        /// <summary>
        /// Removes the daily alarm set with the same idAlarm.
        /// </summary>
        void EraseBioLiteDailyAlarm(int idAlarm);
        
        /// <summary>
        /// One weekday receives a whole array of alarms.
        /// </summary>
        void SetBioLiteWeeklyAlarm(AlarmHour[] listAlarms, AlarmHour.EWeekDay weekDay);
        
        /// <summary>
        /// Erasing needs both idAlarm and weekDay.
        /// </summary>
        void EraseBioLiteWeeklyAlarm(int idAlarm, AlarmHour.EWeekDay weekDay);

        /// <summary>
        /// Returns a CardCollection.
        /// </summary>
        CardCollection getCardList();

        /// <summary>
        /// Takes a Card and a Template.
        /// </summary>
        void includeFingerPrintBioLite(Card myCard, Template template);

        /// <summary>
        /// Removal is keyed by the card code text, not by a Card.
        /// </summary>
        void excludeFingerPrintBioLite(string cardCode, Template template);
        #endregion

        #region MicroPointIp

        /// <summary>
        /// Sends a message containing the settings to all the MicroPointIp's configurations.
        /// </summary>
        /// <param name="numberDigit">Number of digits in the credential code to be read.</param>
        /// <param name="hasChecking">Determine if the watch will use default credential code format or some specific format that should be used with penDrives. </param>
        /// <param name="hasCopyNumber">Determine if the credential code should be completed to keep a standard </param>
        /// <param name="entryDirection">Direction in wich the credential code will be interpreted.</param>
        /// <param name="triggerType">Determional the electronic circuit configuration, that should be connected to the watch.</param>
        /// <param name="personalizationCode">Value in a standard to identify some specific models.</param>
        /// <param name="numberCardReaders">Number of connected card readers there will be handled by the MicroPointIp.</param>
        void SendSettings(int numberDigit, bool hasChecking, bool hasCopyNumber, EEntryDirection entryDirection, ETriggerType triggerType, int personalizationCode, ENumberCardReaders numberCardReaders);

        /// <summary>
        /// Collect the status of a MicroPointIp.
        /// </summary>
        /// <returns>An instance of the <see cref="MicroPointIpStatusMessage"/>that have all status's fields updated according with the response from the watch.</returns>
        MicroPointIpStatusMessage GetMicroPointIpStatus();

        /// <summary>
        /// Enables a MicroPointIp for receiving credential codes to register punches.
        /// </summary>
        /// <param name="active">Determine the software enable mode</param>
        void Activation(bool active);

        /// <summary>
        /// Enables a MicroPointIp for activating the acoustic alarm at each new punch detected.
        /// </summary>
        /// <param name="active">Determine the alarm mode</param>
        void AlarmRing(bool active);

        /// <summary>
        /// Sends a message configuring the messages to be showed in the MicroPointIp's screen.
        /// </summary>
        /// <param name="MessageCode">Message mnemonic code.</param>
        /// <param name="Description">Message to be showed in the MicroPointIp's screen.</param>
        void ConfigureMessage(byte MessageCode, string Description);

        /// <summary>
        /// Enables the acustic alarm of a MicroPointIp.
        /// </summary>
        /// <param name="active">Determine the alarm mode</param>
        void Message(bool active);

        /// <summary>
        /// Configures a function in a MicroPointIp.
        /// </summary>
        /// <param name="functionCollection">Collection of fields related with the function to be configured.</param>
        void setFunction(FunctionCollection functionCollection);
		
		/// <summary>
        /// Sends a message to the MicroPointIp asking for the erase of some specific data.
        /// </summary>
        /// <param name="ClearProgramming">Option to select what data will be erased in the equipment.</param>
        void ClearProgramming(ETypeClearProgramming ClearProgramming);
        
        /// <summary>
        /// Sends the header that determine if the credential list will be used as a blacklist, a white list or a mixed list.    
        /// </summary>
        /// <param name="credentialListHeader">Type of the list that the MicroPointIp will handle.</param>
        void SetCredentialListHeader(MicroPointIpCredentialListHeader credentialListHeader);

        /// <summary>
        /// Enables the use of a credential list by the MicroPointIp.
        /// </summary>
        /// <param name="active">Define the use of the credential list.</param>
        void CredentialList(bool active);
        /// <summary>
        /// Sends the header that determine if the credential list will be used as a blacklist, a white list or a mixed list.
        /// </summary>
        /// <param name="CredentialListHeader">Type of the list that the MicroPointIp will handle.</param>
        /// <param name="NumberDigit">Number of digits in the credential code to be read.</param>
        /// <param name="Credential">Credential to be included or update in the MicroPointIp.</param>       
        void SendCredential(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit, MicroPointIpCredential Credential);

        /// <summary>
        /// Excludes a credential from the equipement's credential list.
        /// </summary>
        /// <param name="NumberDigit">Number of digits in the credential code</param>
        /// <param name="CredentialNumber">Card code that will be excluded from the list.</param>
        void RemoveCredentialFromList(int NumberDigit, long CredentialNumber);

        /// <param name="CredentialListHeader">Type of the list that the MicroPointIp will handle.</param>
        /// <param name="NumberDigit">Number of digits in the credential code to be read.</param>
        /// <param name="CredentialNumber">Card code that will be excluded from the list.</param>
        /// <returns>An instance of the <see cref="MicroPointIpCredential"/> that contains all data related to a credential.</returns>
        MicroPointIpCredential GetCredentialFromList(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit, long CredentialNumber);
		 
        /// <summary>
        ///  Send a message changing the inquiry's space value from a specific credential.
        /// </summary>
        /// <param name="CredentialListHeader">Type of the list that the MicroPointIp will handle.</param>
        /// <param name="NumberDigit">Number of digits in the credential code to be read.</param>
        /// <param name="CredentialNumber">Credential to be changed in  the MicroPointIp.</param>
        /// <param name="Inquiry">Option to enable or not to use the inquiry functionality.</param>
        void ChangeInquiry(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit, long CredentialNumber, string Inquiry);

        #endregion

        #region Comm Server Configuration
        /// <summary>
        /// Sends the username and the password to the Comm Server Software.
        /// </summary>
        /// <param name="user">Username for protecting the access of the configurations inside the Comm Server software</param>
        /// <param name="password">Password to protect the account of the user who has access the confoguration software for the Comm Server.</param>
        void UpdateCommunicationUser(string user, string password);

        /// <summary>
        /// Sends the connection that will be used by Comm Server modules to comunicate to the server.
        /// </summary>
        /// <param name="connectionType">Connection with the server, May be TCP connection or webservice connection</param>
        /// <param name="enabledConnection">Determines if is it enabled or disabled the option to send valid punches collected in the MRP to the server.</param>
        /// <param name="reconnectionTimeout">Time in seconds from which the Comm Server software have to do a new attempt to connect to the server.</param>
        /// <param name="iddleTimeout">Time in seconds from which the Comm Server software have to break the connection with the server.</param>
        /// <param name="enabledDNS">Determine if is it enabled to use a Domain name for connecting to the server.</param>
        /// <param name="primaryDNSServer">URL for the primary server that use a domain name to comunicate with the server.</param>
        /// <param name="secundaryDNSServer">URL for the secundary server that use a domain name to comunicate with the server.</param>
        /// <param name="connectionAddressDNS">Domain name of the server.</param>
        /// <param name="connectionAddressIP">IP of the server.</param>
        /// <param name="connectionTcpPort">TCP port for communicating with the server.</param>
        /// <param name="watchIdentification">sequence code configured in the server for identifying a specific watch.</param>
        /// <param name="enabledWebservice">Determine if the Comm Server software will access the server's webservice for sending</param>
        void SendClientConnectionConfiguration(EClientConnectionType connectionType, bool enabledConnection, int reconnectionTimeout, int iddleTimeout, bool enabledDNS, string primaryDNSServer, string secundaryDNSServer, string connectionAddressDNS, string connectionAddressIP, int connectionTcpPort, long watchIdentification, bool enabledWebservice);

        /// <summary>
        ///  Sends the information of the client's identification for operression during automatic punch coletion.
        /// </summary>
        /// <param name="clientIdentification">Employer identification code informed in a configuration setup for a specific customer.</param>
        void SendClientIdentification(string clientIdentification);

        /// <summary>
        /// Collect an instance of a PrintPointClientConnectionConfigurationResponseMessage
        /// </summary>
        /// <returns>An instance of the <see cref="PrintPointClientConnectionConfigurationResponseMessage" /> object with the printpoint Client connection configuration data.</returns>
        PrintPointClientConnectionConfigurationResponseMessage GetClientConnectionConfiguration();

        /// <summary>
        /// Collect an instance of a PrintPointNewClientConnectionConfigurationResponseMessage
        /// </summary>
        /// <returns>An instance of the <see cref="PrintPointNewClientConnectionConfigurationResponseMessage" /> object with the printpoint New Client connection configuration data.</returns>
        PrintPointNewClientConnectionConfigurationResponseMessage GetNewClientConnectionConfiguration(EClientConnectionType type);

        #endregion

        /// <summary>
        /// Sends a message asking for a list of system event records accordingly to the type of inquiry requested using the parameter.
        /// </summary> 
        /// <param name="systemEventInquiryType">Type of the inquiry for system event records.</param>
        /// <returns>An array of <see cref="SystemEventRecord"/> objects.</returns>
        SystemEventRecord[] InquirySystemEventRecords(ESystemEventInquiryType systemEventInquiryType);
        
        /// <summary>
        /// Sends a message asking for a list of system event records accordingly to the type of inquiry requested using the parameter.
        /// </summary>
        /// <param name="systemEventInquiryType">Type of the inquiry for system event records.</param>
        /// <param name="data">Value that will be used in the type of inquiry requested to compare with the system event records in the equipment.</param>
        /// <returns>An array of <see cref="SystemEventRecord"/> objects.</returns>
        SystemEventRecord[] InquirySystemEventRecords(ESystemEventInquiryType systemEventInquiryType, int data);
        /// <summary>
        /// Pairs with the InquirySystemEventRecords overloads.
        /// </summary>
        SystemEventRecord[] ConfirmationReceiptSystemEventRecords();



        #region ZD2911
        /// <summary>
        /// SetBells also has an overload taking BellF300AC[]. A bare null argument is ambiguous
        /// between the two and will not compile, so callers must cast it to the array type they
        /// mean.
        /// </summary>
        void SetBells(Zd2911Bell[] bells);
        /// <summary>
        /// Getter counterpart of SetBells(Zd2911Bell[]).
        /// </summary>
        Zd2911Bell[] Zd2911GetBells();

        /// <summary>
        /// The result is an untyped ArrayList, so callers must cast each element. When deleteAfter
        /// is true, the same interval cannot be collected a second time from the device.
        /// </summary>
        ArrayList CollectNewRecordsPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter);
        /// <summary>
        /// Same shape as CollectNewRecordsPerInteval: the dateBegin–dateEnd interval, an untyped
        /// ArrayList, and deleteAfter controlling whether the records stay on the device.
        /// </summary>
        ArrayList CollectPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter);
        /// <summary>
        /// onlyNews and deleteAfter are independent flags. Passing true for both both filters the
        /// result and removes the returned events.
        /// </summary>
        List<Zd2911EventSystem> Zd2911GetEventsSystem(DateTime dateBegin, DateTime dateEnd, bool deleteAfter, bool onlyNews);

        /// <summary>
        /// Employee ids in the ZD2911 members are ulong, not the int or long used elsewhere.
        /// </summary>
        Zd2911FingerPrint Zd2911InquireFingerPrint(ulong employeeID, ZD2911FingerPrintType fingerPrintType);
        /// <summary>
        /// Returns a List of Zd2911Employee.
        /// </summary>
        List<Zd2911Employee> Zd2911InquireEmployeeList();
        /// <summary>
        /// The IP address is given as text.
        /// </summary>
        void SetIpAddress(String ipAddress);
        /// <summary>
        /// The default gateway is given as text.
        /// </summary>
        void SetDefaultGate(String defaultGate);
        /// <summary>
        /// The subnet is given as text.
        /// </summary>
        void SetSubNetAddress(String subNet);
        /// <summary>
        /// value is a single Byte, paired with the twoWayReader flag.
        /// </summary>
        void SetAntiPassBackRule(Boolean twoWayReader, Byte value);
        /// <summary>
        /// value is an Int16.
        /// </summary>
        void SetInterLock(Int16 value);
        /// <summary>
        /// Turns the MCU watchdog on or off.
        /// </summary>
        void SetMCUWatchDog(Boolean active);
        /// <summary>
        /// A single enabled flag.
        /// </summary>
        void SetDoor4ToDoor2(Boolean enabled);
        /// <summary>
        /// hour is an Int16.
        /// </summary>
        void SetBackupTime(Int16 hour);
        /// <summary>
        /// Thirteen positional parameters with several adjacent Booleans and Bytes. Swapping
        /// neighbours compiles, so match the order exactly.
        /// </summary>
        void SetDoorConfig(Int16 doorNumber, String forcePassWord, String supperPassWord, Boolean closeAndLock, impl.InBio.DoorSensorTypeEnum doorSensorType, Byte driverTime, Byte detectorTime, VerifyModeTypeEnum verifyMode, Boolean multiCardOpenDoor, Boolean firtCardOpenDoor, Int32 idTimeZoneForDoor, Boolean keepOpenTimeZone, Int32 punchInterTime);

        /// <summary>
        /// The default for inParams is compiled into each calling assembly. Changing it here leaves
        /// already built callers passing the old value until they are rebuilt.
        /// </summary>
        Dictionary<string, object> GetStatusInDictionary(string inParams = "");
        /// <summary>
        /// Pairs with RemovePersonAuthorize, keyed by personId.
        /// </summary>
        void AddPersonAuthorize(String personId, Int32 timezoneId, Int16 doorId);
        /// <summary>
        /// Removes by personId.
        /// </summary>
        void RemovePersonAuthorize(String personId);
        /// <summary>
        /// Returns an array, because one person can have more than one authorization.
        /// </summary>
        PersonAuthorize[] GetPersonAuthorize(String personId);
        /// <summary>
        /// Returns the authorizations of all persons.
        /// </summary>
        PersonAuthorize[] GetAllPersonsAuthorizes();

        /// <summary>
        /// onlyNews filters the transactions returned.
        /// </summary>
        Transaction[] GetTransactions(Boolean onlyNews);
        /// <summary>
        /// begin and end bound the transactions returned.
        /// </summary>
        Transaction[] GetTransactions(DateTime begin, DateTime end);
        /// <summary>
        /// Takes no range parameter.
        /// </summary>
        void DeleteAllTransactions();

        /// <summary>
        /// Returns all InBio time zones.
        /// </summary>
        InBioTimeZone[] GetInBioTimeZone();
        /// <summary>
        /// Sends a single time zone.
        /// </summary>
        void SetInBioTimeZone(InBioTimeZone timeZone);
        /// <summary>
        /// Sends a list of time zones in one call.
        /// </summary>
        void SetInBioTimeZoneList(InBioTimeZone[] timeZones);
        /// <summary>
        /// Deletes a time zone by its Int32 id.
        /// </summary>
        void DeleteInBioTimeZone(Int32 timeZoneId);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void DeleteAllInBioTimeZones();

        /// <summary>
        /// The open time is a Byte of seconds.
        /// </summary>
        void OpenDoorInBio(OutputType outType, Int16 doorId, Byte timeOpenSeconds);

        /// <summary>
        /// The UDP port is an Int32.
        /// </summary>
        void SetUdpPort(Int32 port);
        /// <summary>
        /// The password is given as text.
        /// </summary>
        void SetDevicePassword(String password);
        /// <summary>
        /// The server IP address is given as text.
        /// </summary>
        void SetIpAddressServer(string ipAddress);
        /// <summary>
        /// The server UDP port is an Int32.
        /// </summary>
        void SetUdpPortServer(Int32 port);

        /// <summary>
        /// Looks up an employee by ulong id.
        /// </summary>
        Zd2911Employee Zd2911InquiryEmployeeById(ulong id);
        /// <summary>
        /// Sends a single employee.
        /// </summary>
        void Zd2911SetEmployee(Zd2911Employee employee);
        /// <summary>
        /// Sends a list of employees in one call.
        /// </summary>
        void Zd2911SetEmployeeList(List<Zd2911Employee> employeeList);
        /// <summary>
        /// Excludes an employee by ulong id.
        /// </summary>
        void Zd2911ExcludeEmployee(ulong id);
        /// <summary>
        /// Excludes the employees whose ids are in the list.
        /// </summary>
        void Zd2911ExcludeEmployeeList(List<ulong> employeeIdList);        
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void Zd2911ExcludeAllEmployee();
        /// <summary>
        /// Sets the password of the employee with the given id.
        /// </summary>
        void Zd2911EmployeeSetPassword(ulong id, string password);
        /// <summary>
        /// Sets the name of the employee with the given id.
        /// </summary>
        void Zd2911EmployeeSetName(ulong id, string name);
        /// <summary>
        /// Sets the privilege of the employee with the given id.
        /// </summary>
        void Zd2911EmployeeSetPrivilege(ulong id, ZD2911PrivilegeType privilege);
        /// <summary>
        /// Both the employee id and the card id are ulong.
        /// </summary>
        void Zd2911EmployeeSetCardId(ulong id, ulong cardId);

        /// <summary>
        /// Sends a single fingerprint.
        /// </summary>
        void Zd2911SetFingerPrint(Zd2911FingerPrint fingerPrint);
        /// <summary>
        /// Sends a list of fingerprints in one call.
        /// </summary>
        void Zd2911SetFingerPrintList(List<Zd2911FingerPrint> fingerPrintList);
        /// <summary>
        /// The fingerprint is identified by the employee id and the fingerprint type together.
        /// </summary>
        void Zd2911ExcludeFingerPrint(ulong employeeID, ZD2911FingerPrintType fingerPrintType);

        /// <summary>
        /// Setter counterpart of Zd2911GetTimerOnOffList.
        /// </summary>
        void Zd2911SetTimerOnOffList(List<Zd2911TimerOnOff> timerOnOffList);
        /// <summary>
        /// Getter counterpart of Zd2911SetTimerOnOffList.
        /// </summary>
        List<Zd2911TimerOnOff> Zd2911GetTimerOnOffList();

        /// <summary>
        /// Setter counterpart of Zd2911GetMessageUserList.
        /// </summary>
        void Zd2911SetMessageUserList(List<Zd2911MessageUser> messageUserList);
        /// <summary>
        /// Getter counterpart of Zd2911SetMessageUserList.
        /// </summary>
        List<Zd2911MessageUser> Zd2911GetMessageUserList();

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void ResetFactorySettings();  
	    /// <summary>
	    /// Separate levels are kept for 1:1 and 1:N matching.
	    /// </summary>
	    void Zd2911SetSecurityLevelBiometricOneToOne(byte level);
        /// <summary>
        /// The 1:N counterpart of Zd2911SetSecurityLevelBiometricOneToOne.
        /// </summary>
        void Zd2911SetSecurityLevelBiometricOneToN(byte level);
        /// <summary>
        /// Sets the verification mode.
        /// </summary>
        void Zd2911SetVerifyMode(ZD2911VerificationModeType mode);
        /// <summary>
        /// Sets the language.
        /// </summary>
        void Zd2911SetLanguage(ZD2911LanguageType language);
        /// <summary>
        /// Setter counterpart of Zd2911GetSystemMessages, keyed by systemMessagesType.
        /// </summary>
        void Zd2911SetSystemMessages(ZD2911SystemMessagesType systemMessagesType, string message);
        /// <summary>
        /// Getter counterpart of Zd2911SetSystemMessages.
        /// </summary>
        string Zd2911GetSystemMessages(ZD2911SystemMessagesType systemMessagesType);
        /// <summary>
        /// Sets the warning amount for one log type per call.
        /// </summary>
        void Zd2911SetAmountForLogsWarning(ZD2911LogsType logType, int amount);
        /// <summary>
        /// amount is a byte.
        /// </summary>
        void Zd2911SetMaxAmountSupervisor(byte amount);
        /// <summary>
        /// A single enable flag.
        /// </summary>
        void Zd2911EnableAlarmInStandBy(bool enable);
        /// <summary>
        /// The standby time is a byte of minutes.
        /// </summary>
        void Zd2911SetStandbyTime(byte timeMinutes);
        /// <summary>
        /// The reverify time is given in minutes, as an int.
        /// </summary>
        void Zd2911SetReverifyTime(int timeMinutes);
        /// <summary>
        /// Returns a Zd2911RecordsInfo.
        /// </summary>
        Zd2911RecordsInfo Zd2911GetRecordsInformation();

        /// <summary>
        /// Reads the file at filePath into a list. The reverse conversion follows.
        /// </summary>
        List<Zd2911EmployeeFingerPrintList> ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(String filePath);
        /// <summary>
        /// Reverse of ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList.
        /// </summary>
        void ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(String filePath, List<Zd2911EmployeeFingerPrintList> listEmployeeFingerPrintList);
        /// <summary>
        /// Produces a single Zd2911EmployeeFingerPrintList, not a list of them.
        /// </summary>
        Zd2911EmployeeFingerPrintList ConvertPenDriveDBFileToEmployeeFingerPrintList(String filePath);
        /// <summary>
        /// Reverse of ConvertPenDriveDBFileToEmployeeFingerPrintList.
        /// </summary>
        void ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(String filePath, Zd2911EmployeeFingerPrintList employeeFingerPrintList);
     #endregion

        #region NU1100

        /// <summary>
        /// Status getter for the NU1100 family.
        /// </summary>
        NU1100Status NU1100GetStatus();
        /// <summary>
        /// Getter counterpart of NU1100SetSystemInfo. The method has the same name as its return
        /// type.
        /// </summary>
        NU1100SystemInfo NU1100SystemInfo();
        /// <summary>
        /// Setter counterpart of NU1100SystemInfo().
        /// </summary>
        void NU1100SetSystemInfo(NU1100SystemInfo systemInfo);

        /// <summary>
        /// Returns the log records as an array.
        /// </summary>
        NU1100LogRecord[] NU1100InquiryLogRecord();

        /// <summary>
        /// Returns all employees as an array.
        /// </summary>
        NU1100Employee[] NU1100GetAllEmployees();
        /// <summary>
        /// Sends an array of employees in one call.
        /// </summary>
        void NU1100SetEmployeesList(NU1100Employee[] employees);
        /// <summary>
        /// Sends a single employee.
        /// </summary>
        void NU1100SetEmployee(NU1100Employee employee);
        /// <summary>
        /// Employee ids in the NU1100 members are int.
        /// </summary>
        void NU1100ExcludeEmployeeById(int id);
        /// <summary>
        /// The template is identified by the employee id and the fingerprint id together.
        /// </summary>
        void NU1100ExcludeTemplateByEmployeeId(int idEmployee, int idFingerPrint);
        /// <summary>
        /// Excludes the templates in the given array.
        /// </summary>
        void NU1100ExcludeTemplateList(NU1100FingerPrint[] fingerPrintList);
        /// <summary>
        /// Returns the new fingerprints as an array.
        /// </summary>
        NU1100FingerPrint[] NU1100GetFingerPrintNewList();

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void NU1100ExcludeAllLogsSystem();
        /// <summary>
        /// Returns all system logs as an array.
        /// </summary>
        NU1100LogSystem[] NU1100GetAllLogsSystem();
        /// <summary>
        /// Excludes the employees whose ids are in the array.
        /// </summary>
        void NU1100ExcludeEmployeeListIds(Int32[] ids);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void NU1100ExcludeAllEmployees();
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void NU1100ClearAllData();

        /// <summary>
        /// Setter counterpart of NU1100GetHolidayList.
        /// </summary>
        void NU1100SetHolidayList(NU1100Holiday[] holidayList);
        /// <summary>
        /// Returns an untyped ArrayList, so callers must cast each element.
        /// </summary>
        ArrayList InquireRefPersonListForFingerPrintList();
        /// <summary>
        /// Setter counterpart of NU1100GetVerificationModeTimeZoneList.
        /// </summary>
        void NU1100SetVerificationModeTimeZoneList(NU1100VerificationModeTimeZone[] verificationModeTimeZoneList);
        /// <summary>
        /// Clears the list set by NU1100SetVerificationModeTimeZoneList.
        /// </summary>
        void NU1100CleanVerificationModeTimeZoneList();
        /// <summary>
        /// Getter counterpart of NU1100SetVerificationModeTimeZoneList.
        /// </summary>
        NU1100VerificationModeTimeZone[] NU1100GetVerificationModeTimeZoneList();
        /// <summary>
        /// Getter counterpart of NU1100SetHolidayList.
        /// </summary>
        NU1100Holiday[] NU1100GetHolidayList();
        /// <summary>
        /// Clears the list set by NU1100SetHolidayList.
        /// </summary>
        void NU1100CleanHolidayList();
        /// <summary>
        /// Setter counterpart of NU1100GetTimeZoneAccessList.
        /// </summary>
        void NU1100SetTimeZoneAccessList(NU1100TimeZoneAccess[] timeZoneAccessList);
        /// <summary>
        /// Clears the list set by NU1100SetTimeZoneAccessList.
        /// </summary>
        void NU1100CleanTimeZoneAccessList();
        /// <summary>
        /// Getter counterpart of NU1100SetTimeZoneAccessList.
        /// </summary>
        NU1100TimeZoneAccess[] NU1100GetTimeZoneAccessList();

        /// <summary>
        /// Pairs with NU1100GetDoorStatus. The setter and getter use different enum types.
        /// </summary>
        void NU1100DoorChangeStatus(Int32 doorNumber, DoorStatusTypeEnum status);
        /// <summary>
        /// Takes a PersonAllDataF300AC even though it sits in the NU1100 region.
        /// </summary>
        void AddUserWithFace(PersonAllDataF300AC p);
        /// <summary>
        /// This overload differs from IncludeFingerPrint(int, EFingerPrintType, string) only by the
        /// type of the first argument. A string reference picks this one and an int picks the
        /// other, so converting an id to text silently changes which member is called.
        /// </summary>
        void IncludeFingerPrint(String referenceId, EFingerPrintType fingerPrintType, String fingerPrint);
        /// <summary>
        /// Returns DoorStatusReturnTypeEnum, not the DoorStatusTypeEnum taken by
        /// NU1100DoorChangeStatus.
        /// </summary>
        DoorStatusReturnTypeEnum NU1100GetDoorStatus(Int32 doorNumber);

        #endregion

        /// <summary>
        /// Inquiry the random number of device.
        /// </summary>
        /// <returns>Returns a random number with the new mechanism for another token will be generated.</returns>
        RandomNumberResponse InquiryRandomNumberV2();

        /// <summary>
        /// Inquiries operation log records from REP.
        /// </summary>
        OperationLogRecord[] InquiryOperationLogRecords();

        /// <summary>
        /// Delete all operation logs from REP.
        /// </summary>
        void DeleteOperationLogRecords();


        /// <summary>
        /// Include a face template in watch's database/passing the employee's CPF as the main identificator.
        /// </summary>
        /// <param name="cpf">Brazilian CPF (Employee ID)</param>
        /// <param name="faceTemplate">Face Template</param>
        /// <param name="faceTemplateFormat">Face Template Format</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeFaceWithCpf(String cpf, String faceTemplate, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF);

        /// <summary>
        /// Exclude a face template from watch's database using a specified format and passing the employee's CPF as the main identificator.
        /// </summary>
        /// <param name="cpf">Brazilian CPF (Employee ID)</param>
        /// <param name="faceTemplateFormat">Face Template Format</param>
        void ExcludeFaceWithCpf(String cpf, EFaceTemplateFormat faceTemplateFormat);

        /// <summary>
        /// Overload without a template format or responsible CPF.
        /// </summary>
        void ExcludeFaceWithCpf(String cpf);

        /// <summary>
        /// Exclude a face template from watch's database using a specified format and passing the employee's CPF as the main identificator.
        /// </summary>
        /// <param name="cpf">Brazilian CPF (Employee ID)</param>
        /// <param name="faceTemplateFormat">Face Template Format</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void ExcludeFaceWithCpf(String cpf, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF);

        /// <summary>
        /// Inquire employee's face template using a CPF document (Brazilian CPF Employee's ID).
        /// </summary>
        /// <param name="inquiryFaceType">Specifies the format of face template to be collected.</param>
        /// <returns><see cref="RepCFaceTemplateMessage"/></returns>
        /// <exception cref="UnexpectedMessageException">Exception that can be thrown if we receive an unwanted message. i.e. message with unexpected checksum.</exception> 
        /// <exception cref="MessageCommFailureException">Exception thrown if a failure happens while communicating with the watch.</exception>
        /// <exception cref="WatchCommNotOpenedYetException">Exception thrown if the communication with the watch wasn't yet opened.</exception>
        RepCFaceTemplateMessage InquiryFaceWithCpf(InquiryFaceType inquiryFaceType);

        /// <summary>
        /// Receives a response with the employee's face template.
        /// </summary>
        /// <returns><see cref="RepCFaceTemplateMessage"/></returns>
        RepCFaceTemplateMessage ConfirmationReceiptFaceWithCpf();

        /// <summary>
        /// Add a new master in the list of masters.
        /// </summary>
        /// <param name="cpf">Brazilian CPF (Employee ID)</param>
        /// <param name="card">Card code of the employee.</param>
        /// <param name="Password">Configures the password for the master.</param>
        /// <param name="hasTechniquesProgrammingPermission">True for attribute the technique programming permission to the master, false to attribute (Permission for firmware's upgrade and InMetro's PenDrive).</param>
        /// <param name="hasDataAndTimePermission">True for attribute the date and time modification permission to the master, false to attribute (Permission for date and time setup).</param>
        /// <param name="hasPenDriveProgrammingPermisision">True for attribute the PenDrive programming permission to the master, false to attribute (Permission for changing the general settings of the watch by using a PenDrive).</param>
        /// <param name="hasBobbinChangePermisision">True for attribute the bobbin change permission to the master, false to attribute.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void AddMasterWithCpf(String cpf, String card, String Password, Boolean hasTechniquesProgrammingPermission, Boolean hasDataAndTimePermission, Boolean hasPenDriveProgrammingPermisision, Boolean hasBobbinChangePermisision, string responsibleCPF);

        /// <summary>
        /// Sets the watch date/time, without a DST (Daylight Saving Time).
        /// </summary>
        /// <param name="date">The date and time to be used by the watch.</param>
        /// <param name="gmt">Greenwich Mean Time</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void SetDateTime(DateTime date, int gmt, string responsibleCPF);

        /// <summary>
        /// Includes a fingerprint using employee's CPF as the main identifier.
        /// </summary>
        /// <param name="cpf">CPF of the employee to associate to its fingerprint.</param>
        /// <param name="fingerPrint">Employee fingerprint content.</param>
        /// <param name="fingerPrintTypeOne">First fingerprint type of Fingerprint content.</param>
        /// <param name="fingerPrintTypeTwo">second fingerprint type of Fingerprint content.</param>
        /// <param name="sensor">Fingerprint sensor.</param>
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeFingerPrintWithCpf(string cpf, String fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor, string responsibleCPF);

        /// <summary>
        /// Includes a fingerprint using employee's CPF as the main identifier.
        /// </summary>
        /// <param name="cpf">CPF of the employee to associate to its fingerprint.</param>
        /// <param name="fingerPrint">Employee fingerprint content.</param>
        /// <param name="fingerPrintHandOne">Left or right hand of Fingerprint content.</param>
        /// <param name="fingerPrintHandTwo">Left or right hand of Fingerprint content.</param> 
        /// <param name="responsibleCPF">CPF of the REP's owner.</param>
        void IncludeFingerPrintWithCpf(string cpf, String fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, string responsibleCPF);
    }
}
