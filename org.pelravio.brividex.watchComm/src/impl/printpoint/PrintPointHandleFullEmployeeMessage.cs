/*
 * Serializes a list of employees for one EmployeeListActionType operation into a message body of
 * at most 1016 bytes: a five-byte header, one record per employee and the responsible CPF at the
 * end. GetSize, GetEmployeesQuantityInThisMessage and CalculateBlockQuantity all size employees
 * through GetDataAreaSizeForSpecificEmployee, so a change to what GetData writes has to be
 * mirrored there. When an employee's data does not fit, GetData writes what it can, then removes
 * the sent credentials and fingerprints from the employee objects or shortens a split fingerprint.
 * Each call therefore consumes data, and the same employee objects afterwards hold only what is
 * still to be sent.
 */
using System;
using System.Linq;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointHandleFullEmployeeMessage : AbstractMessage
    {
        #region Attributes
            /// <summary>
            /// Message size in bytes, excluding the size of credential,
            /// password and fingerprint datas
            /// </summary>
            private const short FIXED_MESSAGE_BODY_SIZE = 16;
            /// <summary>
            /// This size include message number, number of employees,block quantity, block number
            /// aciton type, ativo, qtd credenciais, qtd. iden. altern, qtd digitais , nome , pis
            /// </summary>
            private const short MASK_PIS_NAME_CREDENTIALCOUNT_FINGERPRINTCOUNT_SIZE = 62;

            /// <summary>
            /// Password size in bytes
            /// </summary>
            private const short PASSWORD_SIZE = 3;
            /// <summary>
            /// Credential size in bytes
            /// </summary>
            private const short CREDENTIAL_SIZE = 11;
            /// <summary>
            /// Finger print fixed area in bytes
            /// </summary>
            private const short FINGERPRINT_FIXED_AREA_SIZE = 2;

            /// <summary>
            /// max message lenght is 1016 because 1020 is the watch limit 
            /// less 4 bytes that is the start , address, function and length of message
            /// </summary>
            private const Int16 MAX_MESSAGE_LENGTH = 1016;

            /// <summary>
            /// Responsible cpf size
            /// </summary>
            private const short CPF_SIZE = 11;
            /// <summary>
            /// The action type decides the record shape: only Include writes credential and
            /// fingerprint data, while every other action writes zero counts.
            /// </summary>
            private EmployeeListActionType _actionTypeEmployeeList;
            private bool _usesPassword;
            /// <summary>
            /// Every sizing method reads this array and GetData trims the employees in it, so it
            /// must be set before any of them runs; a null array throws on enumeration.
            /// </summary>
            private PrintPointEmployee[] _employees;
            private string _responsibleCPF;
            private byte _messageNumber;
            /// <summary>
            /// A block quantity of 0 means not yet computed: GetData then calls
            /// CalculateBlockQuantity, which also resets the block number to 1. A value above 1
            /// limits the message to a single employee.
            /// </summary>
            private byte _blockQuantity;
            private byte _blockNumber;

            public EmployeeListActionType ActionTypeEmployeeList
            {
                get { return _actionTypeEmployeeList; }
                set { _actionTypeEmployeeList = value; }
            }

            //flag que indica se employee usa senha
            public bool UsesPassword
            {
                get { return _usesPassword; }
                set { _usesPassword = value; }
            }

            //Employee array that will be inserted to, updated or removed from the
            //watch
            internal PrintPointEmployee[] Employees
            {
                get { return _employees; }
                set { _employees = value; }
            }

            /// <summary>
            /// This is the message number. Every message data sent to the printPoint
            /// must have a nuber so that the watch can identify it.  
            /// </summary>
            public byte MessageNumber
            {
                get { return _messageNumber; }
                set { _messageNumber = value; }
            }            

            /// <summary>
            /// CPF of responsible by the authorization sent.
            /// </summary>
            public string ResponsibleCPF
            {
                get { return _responsibleCPF; }
                set { _responsibleCPF = value; }
            }

            /// <summary>
            /// Number of blocks.
            /// </summary>
            public byte BlockQuantity
            {
                get { return _blockQuantity; }
                set { _blockQuantity = value; }
            }

            /// <summary>
            /// Block number.
            /// </summary>
            public byte BlockNumber
            {
                get { return _blockNumber; }
                set { _blockNumber = value; }
            }
        #endregion

        #region Implementation
            public override byte[] GetData()
            {
                // GetSize and the employee count are taken before CalculateBlockQuantity may set
                // _blockQuantity, so on a first call both use the greedy count rather than the
                // single-employee rule.
                byte[] handleFullEmployeeData = new Byte[GetSize()];
                int handleFullEmployeeDataPositionCounter = 0;
                int employeesQuantity = GetEmployeesQuantityInThisMessage();
                string initialByte = "99";

                /*** DADOS DO CABEÇALHO ***/

                //número da mensagem
                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = _messageNumber;

                //Número de empregados que esta na mensagem
                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD(Int64.Parse(employeesQuantity.ToString()))[0];

                //Quantidade de blocos
                if (_blockQuantity == 0)
                {
                    // Computed only when still 0, so a block quantity set by the caller is kept as
                    // given.
                    CalculateBlockQuantity();
                }
                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = _blockQuantity;

                //Número do bloco
                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = _blockNumber;

                //tipo de ação na lista de empregados
                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD((int)ActionTypeEmployeeList)[0];

                // The five header bytes above plus the 11-byte CPF written after this loop make up
                // the 16 bytes of FIXED_MESSAGE_BODY_SIZE. Each employee record has a fixed part
                // of 2 flag bytes, 6 PIS, 52 name, 1 credential count and 1 fingerprint count, the
                // 62 bytes of MASK_PIS_NAME_CREDENTIALCOUNT_FINGERPRINTCOUNT_SIZE.
                for (int i = 0; i < employeesQuantity; i++)
                {
                    // Counts what this message sends, credentials first and then, after a reset,
                    // fingerprints, so the matching leading entries can be removed from the
                    // employee afterwards.
                    int qtdDigFinger = 0;
                    byte[] aux;
                    PrintPointEmployee employee = _employees[i];

                    /* BYTE 1 */
                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.SwitchBits(false,/*bloquear -bit 7*/
                                                                                                       false,/*salvar - bit 6*/
                                                                                                       false,/*liberar – bit 5*/
                                                                                                       false,/*reservado 0– bit 4*/
                                                                                                       false,/*imprimir crachá – bit 3*/
                                                                                                       false,/*digital – bit 2*/
                                                                                                       false,/*credencial cracha- bit 1*/
                                                                                                       false);/*senha - bit 0*/
                    /* BYTE 2 */
                    if (ActionTypeEmployeeList == EmployeeListActionType.Include)
                    {
                        // For Include the flags state which kinds of data follow; every other
                        // action sets all three.
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.SwitchBits( false,/*0- bit 7*/
                                                                                                           false,/*0 – bit 6*/
                                                                                                           false,/*0 – bit 5*/
                                                                                                           false,/*0 – bit 4*/
                                                                                                           false,/*0 - bit 3*/
                                                                                                           (employee.Fingerprints.Length > 0),/*digital - bit 2*/
                                                                                                           (employee.Credentials.Length > 0),/*crachá - bit 1*/
                                                                                                           _usesPassword);/*senha - bit 0*/
                    }
                    else
                    {
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.SwitchBits( false,/*0- bit 7*/
                                                                                                           false,/*0 – bit 6*/
                                                                                                           false,/*0 – bit 5*/
                                                                                                           false,/*0 – bit 4*/
                                                                                                           false,/*0 - bit 3*/
                                                                                                           true,/*digital - bit 2*/
                                                                                                           true,/*crachá - bit 1*/
                                                                                                           true);/*senha - bit 0*/
                    }
                    /* FIM BYTE 2 */

                    //pis
                    aux = new Byte[6];
                    // The "99" prefix keeps Int64.Parse from dropping the PIS's leading zeros;
                    // after reversing, the first byte is skipped and the next six are written.
                    aux = Util.Int64ToBCD(Int64.Parse((initialByte + employee.Pis)));
                    Array.Reverse(aux);
                    for (int j = 1; j < 7; j++)
                    {
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = aux[j];
                    }

                    //Nome do empregado
                    for (int j = 0; j < 52; j++)
                    {
                        // Writes exactly 52 bytes, the low byte of each UTF-16 character, so Name
                        // must be at least 52 characters long or Substring throws; characters
                        // above the single-byte range lose their high byte.
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Encoding.Unicode.GetBytes(employee.Name.Substring(j, 1))[0];
                    }

                    //cpf usado para senha employee
                    if (UsesPassword)
                    {
                        // Three bytes, matching PASSWORD_SIZE, are taken from indexes 2, 1 and 0
                        // of the BCD result, so they go out in the reverse of Int64ToBCD's order;
                        // a non-numeric password makes Int64.Parse throw.
                        aux = new Byte[4];
                        aux = Util.Int64ToBCD(Int64.Parse((initialByte + employee.Password)));
                        //monta a senha do employee
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = aux[2];
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = aux[1];
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = aux[0];
                    }

                    //Quantidade total de credenciais
                    if (_actionTypeEmployeeList == EmployeeListActionType.Include)
                    {
                        // The count byte states the employee's full credential total even when
                        // fewer fit into this message; Byte.Parse throws above 255.
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Byte.Parse(employee.Credentials.Length.ToString());
                        //Verifica se mensagem ficou menor que 1016 bytes com a quantidade de digitais
                        //e o cpf, senao termina insercao de credenciais e contabaliza enviadas na mensagem atual
                        foreach (PrintPointCredential credential in employee.Credentials)
                        {
                            // A credential is written only if its 11 bytes end before 1005, which
                            // is MAX_MESSAGE_LENGTH minus the 11 bytes kept free for the CPF; the
                            // first one that does not fit ends the loop.
                            if (handleFullEmployeeDataPositionCounter + CREDENTIAL_SIZE < MAX_MESSAGE_LENGTH - CPF_SIZE)
                            {
                                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD(Int64.Parse(credential.Via_version.ToString()))[0];
                                // Padding changes the credential stored on the object. The two
                                // 10-digit halves give five bytes each, which with the version
                                // byte makes CREDENTIAL_SIZE of 11; for example "12345" becomes
                                // fifteen zeros followed by 12345, split into "0000000000" and
                                // "0000012345".
                                credential.Credential = credential.Credential.PadLeft(20, '0');
                                aux = new Byte[6];
                                aux = Util.Int64ToBCD(Int64.Parse(initialByte + credential.Credential.Substring(0, 10)));
                                Array.Reverse(aux);
                                for (int j = 1; j < 6; j++)
                                {
                                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = aux[j];
                                }
                                aux = Util.Int64ToBCD(Int64.Parse(initialByte + credential.Credential.Substring(10)));
                                Array.Reverse(aux);
                                for (int j = 1; j < 6; j++)
                                {
                                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = aux[j];
                                }
                                qtdDigFinger++;
                            }
                            else
                            {
                                break;
                            }
                        }//Fim loop Credenciais

                        //Caso exista alguma credencial enviada na mensagem
                        if (qtdDigFinger > 0)
                        {
                            // Dropping the sent credentials lets a later call start with the ones
                            // that did not fit, and the sizing methods then count only those.
                            var credentials = employee.Credentials.ToList();
                            credentials.RemoveRange(0, qtdDigFinger); //Remove the sent credentials
                            employee.Credentials = credentials.ToArray();
                            qtdDigFinger = 0;
                        }
                    }
                    else
                    {
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = 0;
                    }

                    //Quantidade de Bytes do Registro de Digitais
                    if (_actionTypeEmployeeList == EmployeeListActionType.Include)
                    {
                        // Two count bytes per fingerprint; more than 127 fingerprints makes
                        // Byte.Parse throw an OverflowException.
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Byte.Parse((employee.Fingerprints.Length * 2).ToString());
                        foreach (PrintPointFingerPrintMessage fingerPrint in employee.Fingerprints)
                        {
                            // A fingerprint whose 2-byte type and sensor header would not end
                            // before 1005 is skipped here but stays on the employee, because it is
                            // not counted as sent.
                            if ((handleFullEmployeeDataPositionCounter  + FINGERPRINT_FIXED_AREA_SIZE) < MAX_MESSAGE_LENGTH - CPF_SIZE)
                            {
                                // The first header byte joins two enum values as decimal digits,
                                // chosen by sensor; values 1 and 3 give the string "13", which is
                                // then converted to BCD.
                                if (fingerPrint.FingerPrintSensor == EfingerPrintSensor.Fugitsu)
                                {
                                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD(Int64.Parse(((byte)fingerPrint.FingerPrintHandOne).ToString() + ((byte)fingerPrint.FingerPrintHandTwo).ToString()))[0];
                                }
                                else if (fingerPrint.FingerPrintSensor == EfingerPrintSensor.Ilock)
                                {
                                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD(Int64.Parse(((byte)fingerPrint.FingerPrintEyeOne).ToString() + ((byte)fingerPrint.FingerPrintEyeTwo).ToString()))[0];
                                }
                                else
                                {
                                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD(Int64.Parse(((byte)fingerPrint.FingerprintTypeOne).ToString() + ((byte)fingerPrint.FingerprintTypeTwo).ToString()))[0];
                                }
                                
                                handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Util.Int64ToBCD(Int64.Parse(((byte)fingerPrint.FingerPrintSensor).ToString()))[0];

                                //Digital
                                if ((handleFullEmployeeDataPositionCounter + Util.DataToBCD(fingerPrint.FingerPrint).Length) <= MAX_MESSAGE_LENGTH - CPF_SIZE)
                                {
                                    foreach (byte dataBCD in Util.DataToBCD(fingerPrint.FingerPrint))
                                    {
                                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = dataBCD;
                                    }
                                    qtdDigFinger++;
                                }
                                else
                                {
                                    byte[] fingerPrintData = Util.DataToBCD(fingerPrint.FingerPrint);

                                    int positionControl2 = 0;
                                    // 1005 is the fill limit used for a partial fingerprint.
                                    int fingerPrintFixedAreaRemaing = 1005 - handleFullEmployeeDataPositionCounter;

                                    // 1005 is MAX_MESSAGE_LENGTH minus CPF_SIZE (1016 − 11).
                                    // Example: at position 900 with a 200-byte template, 105 bytes
                                    // are written here to reach 1005, and the remaining 95 bytes
                                    // are stored back on the fingerprint.
                                    for (; positionControl2 < fingerPrintFixedAreaRemaing && positionControl2 < fingerPrintData.Length; positionControl2++)
                                    {
                                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = fingerPrintData[positionControl2];
                                    }

                                    if (handleFullEmployeeDataPositionCounter == 1005)
                                    {
                                        // The split fingerprint is not counted as sent, so it
                                        // stays first in the list and the next call writes its
                                        // header again, followed by the rest of its data.
                                        byte[] remainingFingerPrintData = new byte[fingerPrintData.Length - fingerPrintFixedAreaRemaing];

                                        Array.Copy(fingerPrintData, fingerPrintFixedAreaRemaing, remainingFingerPrintData, 0, fingerPrintData.Length - fingerPrintFixedAreaRemaing);
                                        fingerPrint.FingerPrint = Util.BCDToData(remainingFingerPrintData);
                                    }
                                    else
                                    {
                                        fingerPrint.FingerPrint = "";
                                        qtdDigFinger++;
                                    }
                                }
                            }
                        }//Fim loop finger prints

                        // Removes the fully sent fingerprints, which are the leading ones, because
                        // once the limit is reached no later fingerprint is written.
                        if (qtdDigFinger > 0)
                        {
                            //Remove the sent fingerprints
                            var fingerPrint = employee.Fingerprints.ToList();
                            fingerPrint.RemoveRange(0, qtdDigFinger);
                            employee.Fingerprints = fingerPrint.ToArray();
                        }
                    }
                    else
                    {
                        handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = 0;
                    }
                }//Fim loop Employee

                //Cpf Responsável.
                _responsibleCPF = _responsibleCPF.PadLeft(CPF_SIZE, '0');
                // The CPF is zero-padded to 11 characters and written as one low byte per
                // character into the 11 bytes every limit check above keeps free; ResponsibleCPF
                // must be set before GetData, since a null value throws on PadLeft.
                for (int j = 0; j < _responsibleCPF.Length; j++)
                {
                    handleFullEmployeeData[handleFullEmployeeDataPositionCounter++] = Encoding.Unicode.GetBytes(_responsibleCPF.Substring(j, 1))[0];
                }

                return handleFullEmployeeData;
            }

            /// <summary>
            /// Calculate the block quantity
            /// </summary>
            private void CalculateBlockQuantity()
            {
                // The block count is the total size divided by 1016, rounded up. Example: 16 fixed
                // bytes plus one employee sized at 1562 bytes gives 1578, which leaves a remainder
                // after division by 1016, so the count is 2. This total is not capped as in
                // GetSize, which is what shows that more than one block is needed.
                int employeesQuantity = GetEmployeesQuantityInThisMessage();
                int counter = 0;
                int messageSize = FIXED_MESSAGE_BODY_SIZE;
                foreach (var employee in _employees)
                {
                    if (counter < employeesQuantity)
                    {
                        int size = GetDataAreaSizeForSpecificEmployee(employee);
                        messageSize += size;
                        counter ++;
                    }
                }
                if (messageSize % 1016 > 0)
                {
                    _blockQuantity = byte.Parse(((messageSize / 1016) + 1).ToString());
                }
                else
                {
                    _blockQuantity = byte.Parse((messageSize / 1016).ToString());
                }
                // The block number restarts at 1 whenever the quantity is computed here; nothing
                // in this class advances it afterwards.
                _blockNumber = 1;
            }

            /// <summary>
            /// Returns the total data size.
            /// </summary>
            /// <returns>size of the Data collection</returns>
            public override int GetSize()
            {
                int employeesQuantity = GetEmployeesQuantityInThisMessage();
                int counter = 0;
                // Starts from the 16 fixed bytes and adds each employee counted for this message.
                // Once an employee would push the total past 1016, the size is pinned at 1016: 16
                // + 1562 gives 1016, and GetData then fills exactly that buffer, up to 1005 with
                // data and the last 11 bytes with the CPF.
                int messageSize = FIXED_MESSAGE_BODY_SIZE;

                //Maximume message size limit is 1016
                int size = 0;
                foreach (var employee in _employees)
                {
                    if (counter < employeesQuantity)
                    {
                        //Calculate employee size
                        size = GetDataAreaSizeForSpecificEmployee(employee);

                        //If size of this employee is less or equal than maximum message lenght limit, add it to message
                        //else the message is filled and must be return  
                        if (messageSize + size <= MAX_MESSAGE_LENGTH)
                        {
                            messageSize += size;
                        }
                        else
                        {
                            messageSize = MAX_MESSAGE_LENGTH;
                        }
                        counter++;
                    }
                }

                return messageSize;
            }

            public int GetEmployeesQuantityInThisMessage()
            {
                int qtdEmployee = 0;
                // A message that spans several blocks carries exactly one employee.
                if (_blockQuantity > 1)
                    return 1;

                int messageSize = FIXED_MESSAGE_BODY_SIZE;
                // Otherwise employees are taken in order while the running total, starting at 16,
                // stays within 1016, and the first one that does not fit ends the count; sizes
                // 400, 400 and 400 give 416, 816 and then 1216, so 2. If even the first does not
                // fit, 1 is returned so that employee is sent alone and split over blocks, and an
                // empty array gives 0.
                foreach (var employee in _employees)
                {
                    int size = GetDataAreaSizeForSpecificEmployee(employee);
                    if (messageSize + size <= MAX_MESSAGE_LENGTH)
                    {                        
                        messageSize += size;
                        qtdEmployee++;
                    }
                    else
                    {
                        if (qtdEmployee == 0)
                        {
                            return 1;
                        }
                        else
                        {
                            return qtdEmployee;
                        }
                    }
                }
                return qtdEmployee;
            }

            private int GetDataAreaSizeForSpecificEmployee(PrintPointEmployee employee)
            {
                // The 62 bytes cover the record fields. The password is counted whenever
                // UsesPassword is set, credentials and fingerprints only for Include, which
                // matches what GetData writes.
                int setSize = MASK_PIS_NAME_CREDENTIALCOUNT_FINGERPRINTCOUNT_SIZE;

                if (_usesPassword)
                {
                    setSize += PASSWORD_SIZE;
                }

                if (_actionTypeEmployeeList == EmployeeListActionType.Include)
                {
                    setSize += employee.Credentials.Length * CREDENTIAL_SIZE;
                }

                if (_actionTypeEmployeeList == EmployeeListActionType.Include)
                {
                    // Uses the current template length, which GetData shortens after a split, so
                    // sizing after a call covers only the data still to be sent.
                    foreach (PrintPointFingerPrintMessage fingerPrint in employee.Fingerprints)
                    {
                        setSize += FINGERPRINT_FIXED_AREA_SIZE;
                        setSize += Util.DataToBCD(fingerPrint.FingerPrint).Length;
                    }
                }
                return setSize;
            }
        #endregion
    }
}
