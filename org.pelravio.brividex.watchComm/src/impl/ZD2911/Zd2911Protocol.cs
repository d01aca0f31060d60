using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.api;
using Riss.Devices;
using System.Text;
using System.Threading;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    /// <summary>
    /// Esta Classe implementa o protocolo de comunicação com o relógio
    /// do tipo ZD2911 da fabricante Zkteko.
    /// </summary>
    internal class Zd2911Protocol : ConcreteProtocol
    {
        /// <summary>
        /// Message for every InvalidOperationException raised when the device answers a call with
        /// failure.
        /// </summary>
        private string exceptionMessage = "Watch has returned an Invalid Message response for this attempt";
        /// <summary>
        /// Retry budget for calls wrapped in do/while loops: at most 10 calls, with a 500 ms sleep
        /// after each failed one, so a call that keeps failing costs about 10 × 500 = 5000 ms
        /// before the exception.
        /// </summary>
        private int maxTentatives = 10;
        private int sleeptimems = 500;
        /// <summary>
        /// Message records store years as an offset from 2000 in one byte, so only years 2000 to
        /// 2255 fit (2025 is stored as 25).
        /// </summary>
        private const int initialYear = 2000;
        /// <summary>
        /// Values written to DataInvalid: busy (1) before a multi-step exchange, idle (0) in the
        /// finally block that ends it.
        /// </summary>
        private const long deviceBusy = 1;
        private const long deviceIdle = 0;

        /// <summary>
        /// Construtor do protocolo Zd2911. Cria uma instancia do objeto de comunicação Zd2911.
        /// </summary>
        /// <param name="comm">Comm a ser utilizado na comunicação. 
        /// <see cref='org.pelravio.brividex.watchComm.api.IComm'/> </param>
        /// <param name="address">Endereço unico do relógio para se comunicar.</param>
        public Zd2911Protocol(IComm comm, int address)
        {
            Comm = comm;
            // Marks the shared comm object as driving a Zd2911 device, since it carries the
            // Riss.Devices connection used by every method here.
            Comm.Zd2911 = true;

            this.watchAddress = address;
            this.type = WatchProtocolType.Zd2911;
        }

        /// <summary>
        /// Este método ajusta a data e hora do relógio.
        /// </summary>
        /// <param name="date">Data e Hora para acertar no relógio.</param>
        public override void SetDateTime(DateTime? date)
        {
            if (!date.HasValue)
                throw new System.ArgumentNullException();

            object para = new object();
            object value = date.Value;
            bool success = this.Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.Clock, para, this.Comm.Zd2911DeviceObject, value);

            if (!success) { throw new InvalidOperationException(exceptionMessage); }
        }

        /// <summary>
        /// Este método recebe um parâmetro informando consultar a obtenção de dados da capacidade do relógio.
        /// </summary>
        /// <param name="sysParam">Sistemas de Parâmetros do Relógio Zd2911. <see cref='org.pelravio.brividex.watchComm.impl.ZD2911.ZD2911SysParamType'/></param>
        private string GetSystemParam(ZD2911SysParamType sysParam)
        {
            // Passed by ref, so the library may replace the local device reference.
            Riss.Devices.Device device = this.Comm.Zd2911DeviceObject;
            object para = new object();
            object value = new object();
            // The request carries the parameter id as 4 bytes in BitConverter's machine byte
            // order, and the reply is read back as an Int32 from the first 4 bytes of the same
            // slot.
            byte[] paramSent = BitConverter.GetBytes((int)sysParam);
            value = paramSent;

            string returnValue = string.Empty;
            bool success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.SysParam, para, ref device, ref value);

            if (success)
            {
                int convValue = BitConverter.ToInt32((byte[])value, 0);
                switch (sysParam)
                {
                    // Address parameters come back as one packed Int32 and are turned into dotted
                    // text; every other parameter is returned as its decimal string.
                    case ZD2911SysParamType.IPAddress:
                    case ZD2911SysParamType.SubNetAddress:
                    case ZD2911SysParamType.DefaultGate:
                    case ZD2911SysParamType.ServerIPAddress:
                        returnValue = Zd2911Util.ConvertNumberToIPAddress(convValue);
                        break;
                    default: returnValue = convValue.ToString(); break;
                }

                return returnValue;
            }
            throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método recebe um parâmetro informando o valor que deseja-se ajustar para o sistema de parâmetros do relógio.
        /// </summary>
        /// <param name="sysParam">Sistemas de Parâmetros do Relógio Zd2911. <see cref='org.pelravio.brividex.watchComm.impl.ZD2911.ZD2911SysParamType'/></param>
        /// <param name="value">Valor do parâmetro a ser ajustado.</param>
        private void SetSystemParam(ZD2911SysParamType sysParam, int value)
        {
            object para = new object();
            object valueObj = new object();
            // Write request layout: bytes 0–3 hold the parameter id and bytes 4–7 the value, both
            // from BitConverter. On a little-endian machine, id 3 with value 10 is 03 00 00 00 0A
            // 00 00 00.
            byte[] paramSent = new byte[8];
            Array.Copy(BitConverter.GetBytes((int)sysParam), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(value), 0, paramSent, 4, 4);
            valueObj = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, Comm.Zd2911DeviceObject, valueObj);

            if (!success) { throw new InvalidOperationException(exceptionMessage); }
        }

        /// <summary>
        /// Obtem a quantidade de memoria atualmente usada no relogio.
        /// </summary>
        /// <returns>Retorna um objeto do tipo Zd2911Status com as informações de memoria.
        /// Caso não consiga as informações o retorno será um objeto Zd2911Status zerado.</returns>
        public override Zd2911Status Zd2911GetStatus()
        {
            // Reads clock, storage counts, firmware, serial, model, MAC and a series of system
            // parameters in that order. The first failure throws and nothing partial is returned.
            string value = string.Empty;

            Zd2911Status returnValue = new Zd2911Status();

            Riss.Devices.Device device = this.Comm.Zd2911DeviceObject;
            object para = new object();
            object output = new object();
            bool success = this.Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.Clock, para, ref device, ref output);
            if (success)
            {
                returnValue.DeviceDateTime = (System.DateTime)output;
            }
            else
                throw new InvalidOperationException(exceptionMessage);

            para = new object();
            output = new object();
            success = this.Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.DeviceSize, para, ref device, ref output);
            if (success)
            {
                // Fixed order of the DeviceSize array: users, masters, fingerprints, cards,
                // passwords, S-log, G-log, history S-log, history G-log.
                // Zd2911GetRecordsInformation relies on the same nine positions.
                uint[] devSize = (uint[])output;
                returnValue.UsersOccupation = Convert.ToInt32(devSize[0]);
                returnValue.MasterOccupation = Convert.ToInt32(devSize[1]);
                returnValue.FingerprintOccupation = Convert.ToInt32(devSize[2]);
                returnValue.CardCount = devSize[3];
                returnValue.PasswordOccupation = Convert.ToInt32(devSize[4]);
                returnValue.SLogCount = devSize[5];
                returnValue.GLogCount = devSize[6];
                returnValue.HistorysLogCount = devSize[7];
                returnValue.HistorygLogCount = devSize[8];
            }
            else
                throw new InvalidOperationException(exceptionMessage);

            para = new object();
            output = new object();
            // Here output is preloaded with a number before the call, and the library reads it as
            // an input. Resetting it to a plain object alone would change the request.
            output = 63;
            success = this.Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.Version, para, ref device, ref output);
            if (success)
            {
                returnValue.FirmwareVersion = (string)output;

                // Cuts the reply at its first NUL. When the NUL sits at index 0, the condition is
                // false and the string is kept whole.
                int firstIndex = returnValue.FirmwareVersion.IndexOf('\0');
                if (firstIndex > 0)
                    returnValue.FirmwareVersion = returnValue.FirmwareVersion.Substring(0, firstIndex);
            }
            else
                throw new InvalidOperationException(exceptionMessage);

            para = new object();
            output = new object();
            output = 67;
            success = this.Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.IdentifyNumber, para, ref device, ref output);
            if (success)
            {
                returnValue.SerialNumber = (string)output;

                int firstIndex = returnValue.SerialNumber.IndexOf('\0');
                if (firstIndex > 0)
                    returnValue.SerialNumber = returnValue.SerialNumber.Substring(0, firstIndex);
            }
            else
                throw new InvalidOperationException(exceptionMessage);

            para = new object();
            output = new object();
            output = 62;
            success = this.Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.MachineType, para, ref device, ref output);
            if (success)
            {
                returnValue.Model = (string)output;
            }
            else
                throw new InvalidOperationException(exceptionMessage);

            para = new object();
            output = new object();
            success = this.Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.LocalMac, para, ref device, ref output);
            if (success)
            {
                byte[] mac = (byte[])output;
                returnValue.MacAddress = Zd2911Util.ConvertByteToHex(mac);
            }
            else
                throw new InvalidOperationException(exceptionMessage);

            // Each GetSystemParam is a separate device round trip, and any failure aborts the
            // whole status read.
            value = this.GetSystemParam(ZD2911SysParamType.AdminCount);
            returnValue.MasterCapacity = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.LanguageFormat);
            returnValue.LanguageType = Zd2911Util.ConvertStrToZD2911Language(value);
            value = this.GetSystemParam(ZD2911SysParamType.IDLengthID);
            returnValue.LengthId = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.VolumeSize);
            returnValue.Volume = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.AutoOffTime);
            returnValue.AutoOffTime = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.AutoPowerOn);
            // Only the exact string "1" is treated as true; any other value, including "2", gives
            // false.
            returnValue.AutoPowerOn = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.VerifyMode);
            returnValue.VerificationModeType = Zd2911Util.ConvertStrToZD2911VerificationModeType(value);
            value = this.GetSystemParam(ZD2911SysParamType.AutoLearning);
            returnValue.AutoLearning = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.AutoReturnTime);
            returnValue.AutoReturnTime = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.StandbyTime);
            returnValue.StandbyTime = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.EnableAlarmInStandby);
            returnValue.EnableAlarmInStandby = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.CardIDType);
            returnValue.CardIDType = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.AutoRestart);
            returnValue.AutoRestart = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.EnableShutdown);
            returnValue.EnableShutdown = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.EnableRelayAlarm);
            returnValue.EnableRelayAlarm = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.FireAlarm);
            returnValue.FireAlarm = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.OneToOneSecurityLevel);
            returnValue.OneToOneSecurityLevel = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.OneToNSecurityLevel);
            returnValue.OneToNSecurityLevel = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.SLogWarningCount);
            returnValue.SLogWarningCount = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.GLogWarningCount);
            returnValue.GLogWarningCount = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.ReverifyTime);
            returnValue.ReverifyTime = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.DeviceID);
            returnValue.DeviceId = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.UserRealTimeLog);
            returnValue.UserRealTimeLog = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.UDPPort);
            returnValue.UdpPort = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.DevicePassword);
            returnValue.DevicePassword = Convert.ToInt32(value);
            // These four come back already formatted as dotted IP text by GetSystemParam.
            value = this.GetSystemParam(ZD2911SysParamType.IPAddress);
            returnValue.IpAddress = value;
            value = this.GetSystemParam(ZD2911SysParamType.SubNetAddress);
            returnValue.SubNetAddress = value;
            value = this.GetSystemParam(ZD2911SysParamType.DefaultGate);
            returnValue.DefaultGate = value;
            value = this.GetSystemParam(ZD2911SysParamType.ServerIPAddress);
            returnValue.ServerIPAddress = value;
            value = this.GetSystemParam(ZD2911SysParamType.ServerUDPPort);
            returnValue.ServerUDPPort = Convert.ToInt32(value);
            value = this.GetSystemParam(ZD2911SysParamType.RS485Use);
            returnValue.Rs485Use = value == "1" ? true : false;
            value = this.GetSystemParam(ZD2911SysParamType.Baudrate);
            returnValue.Baudrate = Convert.ToInt32(value);
            return returnValue;
        }

        /// <summary>
        /// Salva o conjunto de informações de Sino nas posições indicadas.
        /// </summary>
        /// <param name="bells"> Vetor de estrutura de dados para carregamentos de sinos <see cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911Bell'/> </param>
        public override void SetBells(Zd2911Bell[] bells)
        {
            // The device is flagged busy before the bell block is touched, and the finally block
            // always sets it idle again, even when an exception escapes.
            int i = 0;
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            object para = new object();
            object value = new object();
            value = Zd2911Protocol.deviceBusy;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

            // If setting busy fails, the method throws before the try, so no idle write is sent.
            if (!success)
                throw new InvalidOperationException(exceptionMessage);

            try
            {
                for (i = 0; i < bells.Length; i++)
                {
                    para = new object();
                    value = new object();
                    value = 65;
                    // The whole bell block is fetched again for each bell, so a later bell's write
                    // builds on the block that already holds the earlier ones.
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.SoundInfo, para, ref device, ref value);
                    if (success)
                    {
                        string bellsConfigsInHex = (string)value;
                        // The block travels as a string. Encoding.Unicode turns it into 2 bytes
                        // per char and back again on write, so the byte count stays fixed across
                        // the round trip.
                        byte[] bytes = Encoding.Unicode.GetBytes(bellsConfigsInHex);
                        // Each bell owns 8 bytes starting at BellIndex × 8: hour, minute, cycle
                        // and delay in bytes 0–3. Bytes 4–7 are left as read. For BellIndex 3 the
                        // bytes written are 24–27.
                        bytes[(bells[i].BellIndex * 8)] = bells[i].AlarmHour;
                        bytes[(bells[i].BellIndex * 8) + 1] = bells[i].AlarmMinute;
                        bytes[(bells[i].BellIndex * 8) + 2] = (byte)bells[i].AlarmCycle;
                        bytes[(bells[i].BellIndex * 8) + 3] = bells[i].AlarmDelay;

                        // On write, the number goes in para, whereas the read passed the same
                        // number in value.
                        para = 65;
                        value = Encoding.Unicode.GetString(bytes);
                        success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SoundInfo, para, device, value);//propriedade de carregar sino
                        if (!success)
                            throw new InvalidOperationException(exceptionMessage);
                    }
                    else
                        throw new InvalidOperationException(exceptionMessage);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Retorna um vetor contendo todas as informações dos sinos armazenados.
        /// </summary>
        public override Zd2911Bell[] Zd2911GetBells()
        {
            // Exactly 24 bells are returned, indexed 0–23, so the block must hold at least 24 × 8
            // = 192 bytes.
            Zd2911Bell[] bells = new Zd2911Bell[24];
            int i = 0;
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            object para = new object();
            object value = new object();
            value = Zd2911Protocol.deviceBusy;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

            if (!success)
                throw new InvalidOperationException(exceptionMessage);

            try
            {
                for (i = 0; i < 24; i++)
                {
                    para = new object();
                    value = new object();
                    value = 65;
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.SoundInfo, para, ref device, ref value);
                    if (success)
                    {
                        string bellsConfigsInHex = (string)value;
                        byte[] bytes = Encoding.Unicode.GetBytes(bellsConfigsInHex);

                        byte[] bellConfig = new byte[8];
                        // Bell i is the 8-byte slice at i × 8, and only bytes 0–3 are mapped onto
                        // the returned object.
                        Array.Copy(bytes, i * 8, bellConfig, 0, bellConfig.Length);

                        bells[i] = new Zd2911Bell();

                        bells[i].BellIndex = Convert.ToByte(i);
                        bells[i].AlarmHour = bellConfig[0];
                        bells[i].AlarmMinute = bellConfig[1];
                        bells[i].AlarmCycle = (ZD2911AlarmCycleType)bellConfig[2];
                        bells[i].AlarmDelay = bellConfig[3];

                    }
                    else
                        throw new InvalidOperationException(exceptionMessage);
                }
                return bells;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método ajusta o volume do sino.
        /// </summary>
        /// <param name="vol">O valor informado deverá ter entre 0 até 20.</param>
        public override void SetSoundVolume(int vol)
        {
            object para = new object();
            object value = new object();
            byte[] paramSent = new byte[8];
            // Same 8-byte id/value layout as SetSystemParam, with id 3. The vol argument is sent
            // as given, with no range check here.
            Array.Copy(BitConverter.GetBytes(3), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(vol), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, Comm.Zd2911DeviceObject, value);//Volume

            if (!success) { throw new InvalidOperationException(exceptionMessage); }
        }

        /// <summary>
        /// Este método retorna uma lista com todos os eventos registrados no intervalo indicado.
        /// </summary>
        /// <param name="dateBegin">Data em que começa o intervalo de consulta.</param>
        /// <param name="dateEnd">Data em que termina o intervalo de consulta.</param>
        /// <param name="deleteAfter">Indica se deseja remover os registro antes de finalizar a comunicação.</param>
        /// <param name="onlyNewRecords">Indica se deseja obter somente os registros novos (ainda não capturados), ou todos os 
        /// registros na data informada.</param>
        private ArrayList GenericRecordsPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter, bool onlyNewRecords)
        {
            // Shared by both record collectors; onlyNewRecords is the only difference between
            // them.
            ArrayList result = new ArrayList();
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                // The date range is sent as a two-element list, begin then end, and is used for
                // both the count query and the fetch.
                List<DateTime> dates = new List<DateTime>();

                dates.Add(dateBegin);
                dates.Add(dateEnd);

                para = onlyNewRecords;
                value = dates;

                // The count call is made once with no retry, and its success flag is not checked
                // before value is cast.
                success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.WatchRecordsNumByTime, para, ref device, ref value);//pega quantidade de registros

                // A zero count returns null, not an empty list. Callers must handle null, and the
                // finally block still sets the device idle.
                if ((int)value == 0)
                    return null;

                // Flag order matters to the library: only-new first, then delete-after.
                para = new List<bool>() { onlyNewRecords, deleteAfter };
                value = dates;

                success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.WatchRecords, para, ref device, ref value);
                if (success)
                {
                    List<Riss.Devices.Record> records = (List<Riss.Devices.Record>)value;
                    foreach (var item in records)
                    {
                        // A single Action value can expand into several log types.
                        List<ZD2911GLogType> lstGlogType = Zd2911Util.ConvertIntToGLogTypeList(item.Action);
                        result.Add(new Zd2911EventRecords()
                        {
                            EmployeeId = item.DIN.ToString(),
                            GLogTypeList = lstGlogType.ToArray(),
                            IOModeType = (ZD2911IOModeType)item.Verify,
                            DateTimeRecord = item.Clock
                        });
                    }
                    return result;
                }
                else
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna uma lista com todos os eventos registrados no intervalo indicado.
        /// </summary>
        /// <param name="dateBegin">Data em que começa o intervalo.</param>
        /// <param name="dateEnd">Data em que termina o intervalo.</param>
        /// <param name="deleteAfter">Indica se deseja remover os registro antes de finalizar a comunicação.</param>
        public override ArrayList CollectNewRecordsPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter)
        {
            return this.GenericRecordsPerInteval(dateBegin, dateEnd, deleteAfter, true);
        }

        /// <summary>
        /// Este método retorna todos os Eventos do relógio.
        /// </summary>
        /// <param name="dateBegin">Data em que começa o intervalo.</param>
        /// <param name="dateEnd">Data em que termina o intervalo.</param>
        /// <param name="deleteAfter">Indica se desejar remover os registros antes 
        /// de finalizar a comunicação.</param>
        /// <returns>Retorna um objeto com todos os eventos do relógio.</returns>
        public override ArrayList CollectPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter)
        {
            return this.GenericRecordsPerInteval(dateBegin, dateEnd, deleteAfter, false);
        }

        /// <summary>
        /// Este método apaga todo o registro do relógio.
        /// </summary>
        /// 
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void eraseMarkingPoints()
        {
            // Here the busy value 1 is also the value written to WatchRecords.
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.WatchRecords, para, device, value);

                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna uma lista com todos os eventos do sistema registrados no intervalo indicado.
        /// </summary>
        /// <param name="dateBegin">Data em que começa o intervalo de consulta.</param>
        /// <param name="dateEnd">Data em que termina o intervalo de consulta.</param>
        /// <param name="deleteAfter">Indica se deseja remover os registro antes de finalizar a comunicação.</param>
        /// <param name="OnlyNews">Indica se deseja obter somente os registros novos (ainda não capturados), ou todos os 
        /// registros na data informada.</param>
        public override List<Zd2911EventSystem> Zd2911GetEventsSystem(DateTime dateBegin, DateTime dateEnd, bool deleteAfter, bool OnlyNews)
        {
            object para = new object();
            object value = new object();

            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            List<Zd2911EventSystem> result = new List<Zd2911EventSystem>();
            // Attempt counter for the retry loops; it is reset before each loop.
            int tentativa = 0;

            try
            {
                value = Zd2911Protocol.deviceBusy;

                bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                List<DateTime> dates = new List<DateTime>();
                dates.Add(dateBegin);
                dates.Add(dateEnd);

                para = OnlyNews;
                value = dates;
                // At most maxTentatives calls are made. A sleep follows every failure, including
                // the last one, before the loop exits.
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.WatchLogsNumByTime, para, ref device, ref value);//pega eventos
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);

                // A zero count returns null rather than an empty list.
                if ((int)value == 0)
                    return null;

                para = new List<bool>() { OnlyNews, deleteAfter };
                value = dates;
                tentativa = 0;
                do
                {

                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.WatchLogs, para, ref device, ref value);//pega eventos
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);

                if (success)
                {
                    List<Record> records = (List<Record>)value;
                    foreach (var item in records)
                    {
                        result.Add(new Zd2911EventSystem()
                        {
                            EmployeeId = item.MDIN.ToString(),
                            SupervisorId = item.DIN.ToString(),
                            SystemLogType = (ZD2911SystemLogType)item.Action,
                            EnrollType = (ZD2911EnrollType)item.Verify,
                            DateTimeRecord = item.Clock
                        });
                    }
                    return result;
                }
                else
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna as Digitais de um empregado (User).
        /// </summary>
        /// <param name="employeeID">Id do empregado a ser pesquisado.</param>
        /// <param name="fingerPrintType">Fingerprint type a ser pesquisado.</param>
        /// <exception cref="InvalidOperationException">O comando enviado ao relógio provocou uma falha.</exception>
        /// <returns><see cref="Zd2911FingerPrint"/></returns>
        public override Zd2911FingerPrint Zd2911InquireFingerPrint(UInt64 employeeID, ZD2911FingerPrintType fingerPrintType)
        {
            object para = new object();
            object value = new object();

            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            Zd2911FingerPrint fp = new Zd2911FingerPrint();

            int tentativa = 0;

            try
            {
                value = Zd2911Protocol.deviceBusy;
                bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                Riss.Devices.User usr = new Riss.Devices.User();
                Riss.Devices.Enroll envoll = new Enroll();

                usr.DIN = employeeID;
                envoll.DIN = employeeID;
                envoll.EnrollType = (EnrollType)fingerPrintType;
                // A 498-byte buffer for the library to fill with the requested template. 498 bytes
                // is the template size used throughout this file.
                envoll.Fingerprint = new byte[498];
                usr.Enrolls.Add(envoll);
                para = UserEnrollCommand.Download;
                tentativa = 0;
                do
                {
                    // Download fills the enroll's Fingerprint buffer, which is why the enroll
                    // object, not value, is read after the loop.
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.UserProperty.EnrollCommand, para, ref usr, ref value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);

                fp.EmployeeID = employeeID;
                fp.FingerPrint = envoll.Fingerprint;
                fp.FingerPrintType = fingerPrintType;
                return fp;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna uma lista completa de todos os Empregados (User).
        /// </summary>
        /// <exception cref="InvalidOperationException">O comando enviado ao relógio provocou uma falha.</exception>
        /// <returns>Lista que contém o objeto <see cref="Zd2911Employee"/> </returns>
        public override List<Zd2911Employee> Zd2911InquireEmployeeList()
        {
            object para = new object();
            object value = new object();

            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            List<Zd2911Employee> employees = new List<Zd2911Employee>();

            int tentativa = 0;

            try
            {
                value = Zd2911Protocol.deviceBusy;
                bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                // UsersPages is read with para 0, and the reply is cast to the full user list.
                para = (UInt64)0;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.UsersPages, para, ref device, ref value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);

                List<Riss.Devices.User> listUsers = (List<Riss.Devices.User>)value;

                foreach (var userDevice in listUsers)
                {
                    Riss.Devices.User user = userDevice;
                    tentativa = 0;
                    do
                    {
                        // The user list carries no enroll data, so each user is queried again for
                        // its enrolls with its own retry budget.
                        success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.UserProperty.Enroll, para, ref user, ref value);
                        if (!success)
                            Thread.Sleep(sleeptimems);
                        tentativa++;
                    } while (!success && tentativa < this.maxTentatives);
                    if (!success)
                        throw new InvalidOperationException(exceptionMessage);

                    Zd2911Employee emp = new Zd2911Employee();
                    // Only the first enroll is read; password, card and finger bits all come from
                    // it.
                    Riss.Devices.Enroll enroll = user.Enrolls[0];
                    emp.EmployeeId = user.DIN;
                    emp.Enable = user.Enable;
                    emp.ValidEndDate = user.InvalidDate;
                    emp.ValidStartDate = user.ValidDate;
                    emp.Privilege = (ZD2911PrivilegeType)user.Privilege;
                    emp.Name = user.UserName;
                    emp.Password = enroll.Password;
                    emp.CardId = enroll.CardID;
                    emp.FingerPrintExisting = new List<ZD2911FingerPrintType>();
                    // EnrollType bits 0–9 mark fingers 0–9 (bits 10 and 11 are password and card).
                    // The bit number is cast straight to ZD2911FingerPrintType.
                    for (int i = 0; i < 10; i++)
                    {
                        if (Zd2911Utils.BitCheck((int)enroll.EnrollType, i) != 0)//existe digital
                        {
                            emp.FingerPrintExisting.Add((ZD2911FingerPrintType)i);
                        }
                    }


                    employees.Add(emp);
                }
                return employees;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna um Empregado (User) pesquisado por seu Identificador.
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <returns>Retorna o objeto <see cref="Zd2911Employee"/></returns>
        public override Zd2911Employee Zd2911InquiryEmployeeById(ulong id)
        {
            object para = new object();
            object value = new object();

            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            Zd2911Employee emp = new Zd2911Employee();

            int tentativa = 0;
            try
            {
                // Id 0 is rejected before the device is touched, so no busy/idle pair is sent for
                // it. The finally block still writes idle, though.
                if (id == 0)
                    throw new ArgumentException("Invalid argument id.");

                value = Zd2911Protocol.deviceBusy;
                bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                Riss.Devices.User user = new Riss.Devices.User();
                user.DIN = id;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.UserProperty.Enroll, para, ref user, ref value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);

                Riss.Devices.Enroll enroll = user.Enrolls[0];
                emp.EmployeeId = user.DIN;
                emp.Enable = user.Enable;
                emp.ValidEndDate = user.InvalidDate;
                emp.ValidStartDate = user.ValidDate;
                emp.Privilege = (ZD2911PrivilegeType)user.Privilege;
                emp.Name = user.UserName;
                emp.FingerPrintExisting = new List<ZD2911FingerPrintType>();
                emp.Password = enroll.Password;
                emp.CardId = enroll.CardID;
                for (int i = 0; i < 10; i++)
                {
                    if (Zd2911Utils.BitCheck((int)enroll.EnrollType, i) != 0)//existe digital
                    {
                        emp.FingerPrintExisting.Add((ZD2911FingerPrintType)i);
                    }
                }
                return emp;
            }
            catch (Exception ex)
            {
                emp = null;
                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }

        }

        /// <summary>
        /// Este método cadastra um novo Empregado (User).
        /// </summary>
        /// <param name="employee">Objeto contém as informações sobre o empregado a ser cadastrado.</param>
        /// <param name="showIsWorking">Não utilizar!! Parametro da Extensão do Zd2911.</param>
        private void SetEmployee(Zd2911Employee employee, bool showIsWorking)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                if (employee.EmployeeId == 0)
                    throw new ArgumentException("Invalid argument id.");

                // The password rule lives in Zd2911Util.isValidPassword and is applied before any
                // device call.
                if (!Zd2911Util.isValidPassword(employee.Password))
                    throw new ArgumentException("Invalid argument password.");

                // A name may be null or empty here but not longer than 12 characters;
                // Zd2911EmployeeSetName also rejects an empty one.
                if (!string.IsNullOrEmpty(employee.Name) && employee.Name.Length > 12)
                    throw new ArgumentException("Invalid argument name. Maximum size is 12 characters.");

                // False when called from a list method that already holds the busy flag, so the
                // flag is not toggled for each item.
                if (showIsWorking)
                {
                    value = Zd2911Protocol.deviceBusy;
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                }

                Riss.Devices.User user = new Riss.Devices.User();
                user.Enrolls = new List<Enroll>();
                user.Enrolls.Add(new Enroll());
                user.DIN = employee.EmployeeId;
                user.Privilege = (int)employee.Privilege;
                user.Enrolls[0].DIN = employee.EmployeeId;
                // Built from the bits this file reads back: bit 10 for password, bit 11 for card.
                // Finger bits are never set here, so only a password and/or card is described.
                int userEnrollType = 0;

                if (!string.IsNullOrEmpty(employee.Password))
                {
                    user.Enrolls[0].Password = employee.Password;
                    userEnrollType += Zd2911Utils.SetBit(0, 10);
                }

                if (!string.IsNullOrEmpty(employee.CardId))
                {
                    user.Enrolls[0].CardID = employee.CardId;
                    userEnrollType += Zd2911Utils.SetBit(0, 11);//atualiza configuração
                }

                user.Enrolls[0].EnrollType = (EnrollType)userEnrollType;

                user.UserName = employee.Name;
                user.Enable = employee.Enable;
                user.ValidDate = employee.ValidStartDate;
                user.InvalidDate = employee.ValidEndDate;
                // ValidityPeriod is always switched on, so ValidStartDate and ValidEndDate are
                // always sent.
                user.ValidityPeriod = true;
                value = false;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.Enroll, para, user, value);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                if (showIsWorking)
                {
                    value = Zd2911Protocol.deviceIdle;
                    Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                }
            }
        }

        /// <summary>
        /// Este método cadastra um novo Empregado (User).
        /// </summary>
        /// <param name="employee">Objeto contém as informações sobre o empregado a ser cadastrado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        /// <exception cref="System.ArgumentException">As propriedades de employee tem valores inválidos.</exception>
        /// <seealso cref="Zd2911Employee"/>
        public override void Zd2911SetEmployee(Zd2911Employee employee)
        {
            SetEmployee(employee, true);
        }

        /// <summary>
        /// Este método cadastra uma lista de Empregados (User).
        /// </summary>
        /// <param name="employeeList">Lista de <see cref="Zd2911Employee"/> a ser cadastrada.</param>
        /// <exception cref="System.Exception">Erro inesperado.</exception>
        /// <exception cref="InvalidOperationException">O comando enviado ao relógio provocou uma falha.</exception>
        public override void Zd2911SetEmployeeList(List<Zd2911Employee> employeeList)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            // Incremented only after an item succeeds, so on failure it indexes the employee that
            // failed.
            int sequence = 0;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                foreach (var item in employeeList)
                {
                    this.SetEmployee(item, false);
                    sequence++;
                }

            }
            catch (Exception ex)
            {
                // Wraps the cause with the failing EmployeeId; the original exception is kept as
                // InnerException.
                string msg = string.Format("Error sending Employee with EmployeeId equal to {0}. {1}", employeeList[sequence].EmployeeId, ex.Message);
                throw new Exception(msg, ex);
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método exclui um Empregado (User) pesquisado por seu Identificador.
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <param name="showIsWorking">Não utilizar!! Parametro da Extensão do Zd2911.</param>
        private void ExcludeEmployee(UInt64 id, bool showIsWorking)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                if (id == 0)
                    throw new ArgumentException("Invalid argument id.");
                if (showIsWorking)
                {
                    value = Zd2911Protocol.deviceBusy;
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                }

                // A single id is written to UsersPages to delete that user.
                // Zd2911ExcludeAllEmployee writes 0, and id 0 is rejected here, so the two calls
                // never overlap.
                value = id;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.UsersPages, para, device, value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                if (showIsWorking)
                {
                    value = Zd2911Protocol.deviceIdle;
                    Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                }
            }
        }

        /// <summary>
        /// Este método exclui um Empregado (User) pesquisado por seu Identificador.
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911ExcludeEmployee(UInt64 id)
        {
            ExcludeEmployee(id, true);
        }

        /// <summary>
        /// Este método exclui uma lista de Empregados (User) pesquisado por Identificador.
        /// </summary>
        /// <param name="employeeIdList">Lista de Identificadores dos Empregados no código de barras ou PIS.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911ExcludeEmployeeList(List<UInt64> employeeIdList)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                foreach (var item in employeeIdList)
                {
                    this.ExcludeEmployee(item, false);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método apaga todos os Empregados (User).
        /// </summary>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911ExcludeAllEmployee()
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                // Value 0 written to UsersPages is what this class uses to remove every user.
                value = (UInt64)0;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.UsersPages, para, device, value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método ajusta uma nova senha para um Empregado (User). A senha deve estar em formato numérico maior que 0.
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <param name="password">Senha no formato numérico.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911EmployeeSetPassword(ulong id, string password)
        {
            if (id == 0)
                throw new ArgumentException("Invalid argument id.");
            if (!Zd2911Util.isValidPassword(password))
                throw new ArgumentException("Invalid argument password.");

            object para = new object();
            object value = new object();
            bool success = false;
            // PwdTransfer sends only the password held in the enroll; the other user fields are
            // left empty.
            para = UserEnrollCommand.PwdTransfer;
            Riss.Devices.User user = new Riss.Devices.User();
            Riss.Devices.Enroll enroll = new Enroll();
            user.DIN = id;
            enroll.DIN = id;
            enroll.Password = password.Trim();
            user.Enrolls.Add(enroll);
            success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.EnrollCommand, para, user, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta um novo nome para um Empregado (User).
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <param name="name">Novo nome do Empregado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911EmployeeSetName(ulong id, string name)
        {
            if (id == 0)
                throw new ArgumentException("Invalid argument id.");
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Invalid argument name.");
            // Length is checked before Trim, so surrounding spaces count towards the 12-character
            // limit.
            if (!string.IsNullOrEmpty(name) && name.Length > 12)
                throw new ArgumentException("Invalid argument name. Maximum size is 12 characters.");

            object para = new object();
            object value = new object();
            bool success = false;
            Riss.Devices.User user = new Riss.Devices.User();
            user.DIN = id;
            user.UserName = name.Trim();
            success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.UserName, para, user, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta um novo Privilegio para um Empregado (User).
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <param name="privilege">Novo <see cref="ZD2911PrivilegeType"/> do Empregado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911EmployeeSetPrivilege(ulong id, ZD2911PrivilegeType privilege)
        {
            if (id == 0)
                throw new ArgumentException("Invalid argument id.");

            object para = new object();
            object value = new object();
            bool success = false;
            Riss.Devices.User user = new Riss.Devices.User();
            user.DIN = id;
            user.Privilege = (int)privilege;
            success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.Privilege, para, user, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta um novo número de cartão de proximidade para um Empregado (User).
        /// </summary>
        /// <param name="id">Identificador no código de barras ou PIS.</param>
        /// <param name="cardId">Novo nº do cartão de proximidade do Empregado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911EmployeeSetCardId(ulong id, ulong cardId)
        {
            if (id == 0)
                throw new ArgumentException("Invalid argument id.");
            if (cardId == 0)
                throw new ArgumentException("Invalid argument cardId.");

            object para = new object();
            object value = new object();
            bool success = false;
            para = UserEnrollCommand.CardTransfer;
            Riss.Devices.User user = new Riss.Devices.User();
            Riss.Devices.Enroll enroll = new Enroll();
            user.DIN = id;
            enroll.DIN = id;
            // The numeric card id is sent as its decimal text, for example 12345 becomes "12345".
            enroll.CardID = cardId.ToString();
            user.Enrolls.Add(enroll);
            success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.EnrollCommand, para, user, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta o endereço IP do Device.
        /// </summary>
        /// <param name="ipAddress">IP a ser setado.</param>
        public override void SetIpAddress(string ipAddress)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            if (!Zd2911Util.isValidIP(ipAddress))
                throw new ArgumentException("Invalid argument ipAddress.");

            // The IP is packed into one Int32 and sent under parameter id 26, the same as SysParam
            // IPAddress.
            int castedParam = Zd2911Util.ConvertIPAddressToNumber(ipAddress.Trim());
            Array.Copy(BitConverter.GetBytes(26), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(castedParam), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta o endereço IP do Default Gate do Device.
        /// </summary>
        /// <param name="defaultGate">IP a ser setado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void SetDefaultGate(string defaultGate)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            if (!Zd2911Util.isValidIP(defaultGate))
                throw new ArgumentException("Invalid argument defaultGate.");

            int castedParam = Zd2911Util.ConvertIPAddressToNumber(defaultGate.Trim());
            // Default gateway goes out as parameter id 28 in the id/value layout.
            Array.Copy(BitConverter.GetBytes(28), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(castedParam), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta o Subnet do Device.
        /// </summary>
        /// <param name="subNet">Subnet a ser setado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void SetSubNetAddress(string subNet)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            if (!Zd2911Util.isValidIP(subNet))
                throw new ArgumentException("Invalid argument subNet.");

            int castedParam = Zd2911Util.ConvertIPAddressToNumber(subNet.Trim());
            // Subnet mask goes out as parameter id 27.
            Array.Copy(BitConverter.GetBytes(27), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(castedParam), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta a porta de comunicação UDP do Device.
        /// </summary>
        /// <param name="port">Porta UDP no formato numérico.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void SetUdpPort(int port)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            // Device UDP port goes out as parameter id 24, with no range check.
            Array.Copy(BitConverter.GetBytes(24), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(port), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta uma nova senha de acesso ao Device.
        /// </summary>
        /// <param name="password">Nova senha no formato numérico.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void SetDevicePassword(string password)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            if (!Zd2911Util.isValidPassword(password))
                throw new ArgumentException("Invalid argument password.");

            // The password is sent as a number, so leading zeros are lost ("0123" becomes 123).
            // Convert.ToInt32 throws for digits above Int32.MaxValue.
            Array.Copy(BitConverter.GetBytes(25), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(Convert.ToInt32(password)), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta o endereço IP do servidor.
        /// </summary>
        /// <param name="ipAddress">IP do Server.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void SetIpAddressServer(string ipAddress)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            if (!Zd2911Util.isValidIP(ipAddress))
                throw new ArgumentException("Invalid argument ipAddress.");

            int castedParam = Zd2911Util.ConvertIPAddressToNumber(ipAddress.Trim());
            // Server IP goes out as parameter id 29.
            Array.Copy(BitConverter.GetBytes(29), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(castedParam), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método ajusta a porta de comunicação UDP do servidor.
        /// </summary>
        /// <param name="port">Porta UDP no formato numérico.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void SetUdpPortServer(int port)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            byte[] paramSent = new byte[8];
            // Server UDP port goes out as parameter id 30.
            Array.Copy(BitConverter.GetBytes(30), 0, paramSent, 0, 4);
            Array.Copy(BitConverter.GetBytes(port), 0, paramSent, 4, 4);
            value = paramSent;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SysParam, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Não utilizar!!
        /// O método tem por finalidade cadastrar uma digital para um Empregado (User).
        /// </summary>
        /// <param name="fingerPrint">A Digital do Empregado.</param>
        /// <param name="showIsWorking">Não utilizar!! Parametro da Extensão do Zd2911.</param>
        private void Zd2911SetFingerPrint(Zd2911FingerPrint fingerPrint, bool showIsWorking)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                if (fingerPrint.EmployeeID == 0)
                    throw new ArgumentException("Invalid argument EmployeeID.");

                // Templates are at most 498 bytes; exactly 498 bytes are copied into the transfer
                // buffer below.
                if (fingerPrint.FingerPrint == null || fingerPrint.FingerPrint.Length > (498))
                    throw new ArgumentException("Invalid argument FingerPrint.");

                if (showIsWorking)
                {
                    value = Zd2911Protocol.deviceBusy;
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                }
                // The user is looked up first so its DIN and privilege are reused. Only the finger
                // is replaced; the rest of the user is not rebuilt.
                para = fingerPrint.EmployeeID;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.UsersPages, para, ref device, ref value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);

                Riss.Devices.User part = (Riss.Devices.User)value;

                Riss.Devices.User user = new Riss.Devices.User();
                Riss.Devices.Enroll enroll = new Enroll();
                user.DIN = part.DIN;
                user.Privilege = part.Privilege;
                enroll.DIN = user.DIN;

                enroll.EnrollType = (EnrollType)fingerPrint.FingerPrintType;
                int enrollNumber = (int)fingerPrint.FingerPrintType;
                // The buffer is sized to end at this finger's slot, and the template is placed at
                // FingerPrintType × 498. For type 2 the buffer is 1494 bytes and the copy starts
                // at offset 996.
                byte[] fingerBody = new byte[498 * (enrollNumber + 1)];
                Array.Copy(fingerPrint.FingerPrint, 0, fingerBody, enrollNumber * 498, 498);
                enroll.Fingerprint = fingerBody;
                user.Enrolls.Add(enroll);
                para = UserEnrollCommand.BioTransfer;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.EnrollCommand, para, user, value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                if (showIsWorking)
                {
                    value = Zd2911Protocol.deviceIdle;
                    Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                }
            }
        }

        /// <summary>
        /// Este método cadastra uma digital para um Empregado (User).
        /// </summary>
        /// <param name="fingerPrint">Objeto contém a Digital a ser cadastrada.</param>
        public override void Zd2911SetFingerPrint(Zd2911FingerPrint fingerPrint)
        {
            Zd2911SetFingerPrint(fingerPrint, true);
        }

        /// <summary>
        /// Este método cadastra uma lista de Digitais para um Empregado (User).
        /// </summary>
        /// <param name="fingerPrintList">Lista de Digital a ser cadastrada <see cref="Zd2911FingerPrint"/>.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetFingerPrintList(List<Zd2911FingerPrint> fingerPrintList)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            int sequence = 0;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                foreach (var item in fingerPrintList)
                {
                    this.Zd2911SetFingerPrint(item, false);
                    sequence++;
                }
            }
            catch (Exception ex)
            {
                // sequence points at the fingerprint that failed, because it advances only after
                // success.
                string msg = string.Format("Error sending FingerPrint with EmployeeID equal to {0}. {1}", fingerPrintList[sequence].EmployeeID, ex.Message);
                throw new Exception(msg, ex);
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método exclui a digital de um Empregado (User).
        /// </summary>
        /// <param name="employeeID">Identificador no código de barras ou PIS.</param>
        /// <param name="fingerPrintType">
        /// Digital a ser excluída <see cref="ZD2911FingerPrintType"/>.
        /// </param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911ExcludeFingerPrint(ulong employeeID, ZD2911FingerPrintType fingerPrintType)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                value = Zd2911Protocol.deviceBusy;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);

                Riss.Devices.User user = new Riss.Devices.User();
                Riss.Devices.Enroll enroll = new Enroll();
                user.DIN = employeeID;
                enroll.DIN = user.DIN;
                enroll.EnrollType = (EnrollType)fingerPrintType;
                user.Enrolls.Add(enroll);
                para = UserEnrollCommand.BioDelete;
                tentativa = 0;
                do
                {
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.UserProperty.EnrollCommand, para, user, value);
                    if (!success)
                        Thread.Sleep(sleeptimems);
                    tentativa++;
                } while (!success && tentativa < this.maxTentatives);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método ajusta uma lista de Configurações de Tempo Lógico Programável,
        /// para as Configurações de Tempo Lógico Programável - TimerOnOff.
        /// </summary>
        /// <param name="timerOnOffList">Lista contém todas as informações de
        /// ajuste de tempo programável do relógio.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetTimerOnOffList(List<Zd2911TimerOnOff> timerOnOffList)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                // A null or empty list returns before the busy flag is set, but the finally block
                // still writes idle.
                if (timerOnOffList == null || timerOnOffList.Count == 0)
                    return;
                value = Zd2911Protocol.deviceBusy;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
                value = 66;
                success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.SoundList, para, ref device, ref value);
                if (success)
                {
                    string datafingerStructInHex = (string)value;
                    byte[] structU8 = Encoding.Unicode.GetBytes(datafingerStructInHex);
                    foreach (var item in timerOnOffList)
                    {
                        // The block is split into two 48-byte halves of 12 four-byte slots: Boot
                        // at offset 0 and Shutdown at 48, as read by Zd2911GetTimerOnOffList. This
                        // offset matches that layout only while the type's numeric values are 0
                        // and 1. For index 5 in the second half the offset is 48 + 20 = 68.
                        int pos = ((int)item.TimeOnOffType * 12 * 4) + (item.TimerOnOffIndex * 4);
                        structU8[pos + 0] = item.Hour;
                        structU8[pos + 1] = item.Minute;
                        // The fourth byte of each slot is left as read.
                        structU8[pos + 2] = Convert.ToByte(item.Enable);
                    }

                    para = 66;
                    value = Encoding.Unicode.GetString(structU8);
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.SoundList, para, device, value);
                    if (!success)
                        throw new InvalidOperationException(exceptionMessage);
                }
                else
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Error sending TimerOnOff with TimerOnOffIndex equal to {0}. {1}", timerOnOffList[tentativa].TimerOnOffIndex, ex.Message);
                throw new Exception(msg, ex);
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna uma lista das Configurações de Tempo Lógico Programável - TimerOnOff.
        /// </summary>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        /// <returns>Lista de objetos do tipo <see cref="Zd2911TimerOnOff"/>.</returns>
        public override List<Zd2911TimerOnOff> Zd2911GetTimerOnOffList()
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            List<Zd2911TimerOnOff> deviceTimersOnOff = new List<Zd2911TimerOnOff>();
            try
            {
                value = Zd2911Protocol.deviceBusy;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                value = 66;
                success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.SoundList, para, ref device, ref value);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);

                string timersOnOffInHex = (string)value;
                byte[] bytes = Encoding.Unicode.GetBytes(timersOnOffInHex);

                // Twelve slots per half, giving 24 entries in total, boot and shutdown interleaved
                // per index.
                int numberOfTimerOnOff = 12;//quantidade de registros do timer On e Off para o equipamento
                for (int i = 0; i < numberOfTimerOnOff; i++)
                {
                    int positionBoot = i * 4;
                    Zd2911TimerOnOff deviceTimersOnOffBoot = new Zd2911TimerOnOff();
                    deviceTimersOnOffBoot.TimerOnOffIndex = (byte)i;
                    deviceTimersOnOffBoot.TimeOnOffType = ZD2911TimeOnOffType.Boot;
                    deviceTimersOnOffBoot.Hour = bytes[positionBoot + 0];
                    deviceTimersOnOffBoot.Minute = bytes[positionBoot + 1];
                    deviceTimersOnOffBoot.Enable = Convert.ToBoolean(bytes[positionBoot + 2]);
                    deviceTimersOnOff.Add(deviceTimersOnOffBoot);

                    int positionShutDown = 48 + (i * 4);
                    Zd2911TimerOnOff deviceTimersOnOffShutDown = new Zd2911TimerOnOff();
                    deviceTimersOnOffShutDown.TimerOnOffIndex = (byte)i;
                    deviceTimersOnOffShutDown.TimeOnOffType = ZD2911TimeOnOffType.Shutdown;
                    deviceTimersOnOffShutDown.Hour = bytes[positionShutDown + 0];
                    deviceTimersOnOffShutDown.Minute = bytes[positionShutDown + 1];
                    deviceTimersOnOffShutDown.Enable = Convert.ToBoolean(bytes[positionShutDown + 2]);
                    deviceTimersOnOff.Add(deviceTimersOnOffShutDown);
                }

                return deviceTimersOnOff;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método ajusta uma lista de configurações de Mensagens de Usuário (MessageUser).
        /// O relógio suporta até 10 Mensagens de Usuário.
        /// </summary>
        /// <param name="messageUserList">Lista de configurações de Mensagens de Usuário <see cref="Zd2911MessageUser"/>.
        /// O campo MessageIndex comanda a posição onde a mensagem será armazenada.
        /// Caso a mensagem da posição do MessageIndex esteja ocupada, a mesma será substituída.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetMessageUserList(List<Zd2911MessageUser> messageUserList)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            bool success = false;
            int tentativa = 0;
            try
            {
                if (messageUserList == null || messageUserList.Count == 0)
                    return;

                value = Zd2911Protocol.deviceBusy;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                // Messages travel through the Fingerprint property with 64 as the selector: in
                // value on read, in para on write.
                value = 64;
                success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.Fingerprint, para, ref device, ref value);
                if (success)
                {
                    string fingerStructInHex = (string)value;
                    byte[] structU8 = Encoding.Unicode.GetBytes(fingerStructInHex);
                    foreach (var item in messageUserList)
                    {
                        // Each message is an 84-byte record at MessageIndex × 84: byte 0 enable,
                        // byte 1 type, byte 2 sound, bytes 3–5 zeroed, bytes 6–10 begin
                        // (year−2000, month, day, hour, minute), bytes 11–15 end, bytes 16–23 the
                        // UInt64 user/group id, and bytes 24–83 the text. Only the records named
                        // in the list are rewritten.
                        structU8[item.MessageIndex * 84 + 0] = Convert.ToByte(item.Enable);
                        structU8[item.MessageIndex * 84 + 1] = Convert.ToByte((int)item.MessageType);
                        structU8[item.MessageIndex * 84 + 2] = Convert.ToByte((int)item.SoundType);
                        structU8[item.MessageIndex * 84 + 3] = 0x00;
                        structU8[item.MessageIndex * 84 + 4] = 0x00;
                        structU8[item.MessageIndex * 84 + 5] = 0x00;
                        // Convert.ToByte throws OverflowException for years outside 2000–2255, for
                        // example 1999 gives −1.
                        structU8[item.MessageIndex * 84 + 6] = Convert.ToByte((item.DatetimeBegin.Year - initialYear));
                        structU8[item.MessageIndex * 84 + 7] = Convert.ToByte(item.DatetimeBegin.Month);
                        structU8[item.MessageIndex * 84 + 8] = Convert.ToByte(item.DatetimeBegin.Day);
                        structU8[item.MessageIndex * 84 + 9] = Convert.ToByte(item.DatetimeBegin.Hour);
                        structU8[item.MessageIndex * 84 + 10] = Convert.ToByte(item.DatetimeBegin.Minute);
                        structU8[item.MessageIndex * 84 + 11] = Convert.ToByte((item.DatetimeEnd.Year - initialYear));
                        structU8[item.MessageIndex * 84 + 12] = Convert.ToByte(item.DatetimeEnd.Month);
                        structU8[item.MessageIndex * 84 + 13] = Convert.ToByte(item.DatetimeEnd.Day);
                        structU8[item.MessageIndex * 84 + 14] = Convert.ToByte(item.DatetimeEnd.Hour);
                        structU8[item.MessageIndex * 84 + 15] = Convert.ToByte(item.DatetimeEnd.Minute);

                        byte[] x = BitConverter.GetBytes(item.UserOrGroupId);
                        Array.Copy(x, 0, structU8, item.MessageIndex * 84 + 16, x.Length);
                        // The text area is 60 bytes, which is 30 UTF-16 characters: the text is
                        // padded with NULs or cut to fill it.
                        byte[] messageInByte = Encoding.Unicode.GetBytes(item.Message.Trim().PadRight(30, '\0').Substring(0, 30));
                        Array.Copy(messageInByte, 0, structU8, item.MessageIndex * 84 + 24, messageInByte.Length);
                    }

                    para = 64;
                    value = Encoding.Unicode.GetString(structU8);
                    success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.Fingerprint, para, device, value);
                    if (!success)
                        throw new InvalidOperationException(exceptionMessage);
                }
                else
                    throw new InvalidOperationException(exceptionMessage);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Error sending MessageUser with MessageIndex equal to {0}. {1}", messageUserList[tentativa].MessageIndex, ex.Message);
                throw new Exception(msg, ex);
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método retorna uma lista de configurações de Mensagens de Usuário (MessageUser).
        /// O relógio suporta até 10 Mensagens de Usuário.
        /// </summary>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        /// <returns>O MessageIndex indica a posição onde a mensagem está armazenada.
        /// Retorna uma lista configurada do tipo <see cref="Zd2911MessageUser"/>.</returns>
        public override List<Zd2911MessageUser> Zd2911GetMessageUserList()
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;

            bool success = false;
            List<Zd2911MessageUser> messageUserList = new List<Zd2911MessageUser>();
            try
            {
                value = Zd2911Protocol.deviceBusy;
                success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);

                value = 64;
                success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.Fingerprint, para, ref device, ref value);
                if (!success)
                    throw new InvalidOperationException(exceptionMessage);
                string datafingerStructInHex = (string)value;
                byte[] structU8 = Encoding.Unicode.GetBytes(datafingerStructInHex);

                byte[] temp = new byte[84];//tamanho de cada mensagem

                // Ten records of 84 bytes are read, so the block must hold at least 840 bytes.
                int numberOfMessages = 10;//quantidade de mensagens suportadas
                for (int i = 0; i < numberOfMessages; i++)//só retorna de index 0 a 9
                {
                    Array.Copy(structU8, (i * 84), temp, 0, temp.Length);

                    Zd2911MessageUser item = new Zd2911MessageUser();
                    item.MessageIndex = Convert.ToByte(i);
                    item.Enable = Convert.ToBoolean(temp[0]);
                    item.MessageType = (ZD2911MessageType)Convert.ToInt32(temp[1]);
                    item.SoundType = (ZD2911SoundType)Convert.ToInt32(temp[2]);
                    // Seconds are always 0. An impossible date, such as month 0 in an unused slot,
                    // leaves the date unassigned instead of failing the whole read.
                    try
                    {
                        item.DatetimeBegin = new DateTime(temp[6] + initialYear, temp[7], temp[8], temp[9], temp[10], 0);
                    }
                    catch
                    {
                    }
                    try
                    {
                        item.DatetimeEnd = new DateTime(temp[11] + initialYear, temp[12], temp[13], temp[14], temp[15], 0);
                    }
                    catch
                    {
                    }
                    item.UserOrGroupId = BitConverter.ToUInt64(temp, 16);
                    // Padding NULs are stripped from the 30-character text area.
                    item.Message = Encoding.Unicode.GetString(temp, 24, 60).Replace("\0", "");
                    messageUserList.Add(item);
                }
                return messageUserList;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }

        }

        /// <summary>
        /// Este método envia um comando ao relógio para reinicialização.
        /// </summary>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void RestartDevice()
        {
            bool success = false;
            object para = new object();
            object value = new object();
            // Power request as two Int32 values: 1 followed by 2, which makes 8 bytes in total.
            byte[] action = BitConverter.GetBytes(1);//enable
            byte[] type = BitConverter.GetBytes(2);//restart
            byte[] restartRequest = new byte[action.Length + type.Length];
            Array.Copy(action, 0, restartRequest, 0, action.Length);
            Array.Copy(type, 0, restartRequest, action.Length, type.Length);
            value = restartRequest;
            success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.PowerControl, para, Comm.Zd2911DeviceObject, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método envia um comando ao relógio para reset ao valores de fábrica.
        /// </summary>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void ResetFactorySettings()
        {
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            object para = new object();
            object value = new object();
            // The busy flag is set before the reset; the idle write in the finally block is sent
            // whatever the reset does.
            value = Zd2911Protocol.deviceBusy;
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
            try
            {
                value = new object();
                // The result of the reset call is not checked, so a refused reset does not throw.
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.FactorySetting, para, device, value);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                value = Zd2911Protocol.deviceIdle;
                Comm.Zd2911DeviceConnectionObject.SetProperty(Riss.Devices.DeviceProperty.DataInvalid, para, device, value);
            }
        }

        /// <summary>
        /// Este método ajusta o valor do Nivel de Segurança Biométrico 1:1.
        /// </summary>
        /// <param name="level">Valor entre 0 e 9.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetSecurityLevelBiometricOneToOne(byte level)
        {
            this.SetSystemParam(ZD2911SysParamType.OneToOneSecurityLevel, level);
        }

        /// <summary>
        /// Este método ajusta o valor do Nivel de Segurança Biométrico 1:N.
        /// </summary>
        /// <param name="level">Valor entre 0 e 9.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetSecurityLevelBiometricOneToN(byte level)
        {
            this.SetSystemParam(ZD2911SysParamType.OneToNSecurityLevel, level);
        }

        /// <summary>
        /// Este método ajusta o valor do modo de verificação.
        /// </summary>
        /// <param name="mode">Modo de verificação desejado, <see cref="ZD2911VerificationModeType"/></param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetVerifyMode(ZD2911VerificationModeType mode)
        {
            this.SetSystemParam(ZD2911SysParamType.VerifyMode, (int)mode);
        }

        /// <summary>
        /// Este método ajusta o valor da linguagem do Device.
        /// </summary>
        /// <param name="language">Linguagem desejada, <see cref="ZD2911LanguageType"/></param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetLanguage(ZD2911LanguageType language)
        {
            this.SetSystemParam(ZD2911SysParamType.LanguageFormat, (int)language);
        }

        /// <summary>
        /// Este método ajusta o valor da mensagem de sistema.
        /// </summary>
        /// <param name="systemMessagesType">Mensages de Sistema desejada, <see cref="ZD2911SystemMessagesType"/></param>
        /// <param name="message">Mensagem de no máximo 32 caracters.</param>
        /// <exception cref="System.ArgumentException">O parâmetro passado é inválido.</exception>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetSystemMessages(ZD2911SystemMessagesType systemMessagesType, string message)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;
            if (string.IsNullOrEmpty(message))
                throw new ArgumentException("Invalid argument, message can not be empty or null.");
            // The limit is checked before Trim, so padded text of up to 32 characters passes and
            // is sent trimmed.
            if (message.Length > 32)
                throw new ArgumentException("Invalid argument, message can not be larger than 32 characters.");

            Riss.Devices.DeviceProperty property;
            // Top messages use the ConnectPassword property with 60, and every other type uses
            // ConnectTimeOut with 61. The number goes in para on write and in value on read.
            if (systemMessagesType == ZD2911SystemMessagesType.Title)
            {
                para = 60;
                property = Riss.Devices.DeviceProperty.ConnectPassword;
            }
            else
            {
                para = 61;
                property = Riss.Devices.DeviceProperty.ConnectTimeOut;
            }

            value = message.Trim();//Deve ser um valor string
            bool success = Comm.Zd2911DeviceConnectionObject.SetProperty(property, para, device, value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        /// Este método receber um valor da mensagem de sistema.
        /// </summary>
        /// <param name="systemMessagesType">Mensages de Sistema desejada, <see cref="ZD2911SystemMessagesType"/></param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        /// <returns>A mensagem</returns>
        public override string Zd2911GetSystemMessages(ZD2911SystemMessagesType systemMessagesType)
        {
            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;

            Riss.Devices.DeviceProperty property;
            if (systemMessagesType == ZD2911SystemMessagesType.Title)
            {
                value = 60;
                property = Riss.Devices.DeviceProperty.ConnectPassword;
            }
            else
            {
                value = 61;
                property = Riss.Devices.DeviceProperty.ConnectTimeOut;
            }

            bool success = Comm.Zd2911DeviceConnectionObject.GetProperty(property, para, ref device, ref value);
            if (!success)
                throw new InvalidOperationException(exceptionMessage);

            return (string)value;
        }

        /// <summary>
        /// Este método ajusta o valor limite das entradas do log para atualização de aviso de log cheio.
        /// </summary>
        /// <param name="logType">prioridade de log a ser definida, <see cref="ZD2911LogsType"/></param>
        /// <param name="amount">Valor numérico onde 0 significa que o aviso de log cheio nunca será acionado.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetAmountForLogsWarning(ZD2911LogsType logType, int amount)
        {
            // Log types other than these two are ignored silently.
            switch (logType)
            {
                case ZD2911LogsType.SystemLogsSLog:
                    this.SetSystemParam(ZD2911SysParamType.SLogWarningCount, amount);
                    break;
                case ZD2911LogsType.RegisterLogsGLog:
                    this.SetSystemParam(ZD2911SysParamType.GLogWarningCount, amount);
                    break;
            }
        }

        /// <summary>
        /// Este método ajusta o máximo de usuários Supervisores.
        /// </summary>
        /// <param name="amount">Valor entre 3 e 100.</param>
        /// <exception cref="System.ArgumentException">O parâmetro passado é inválido.</exception>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetMaxAmountSupervisor(byte amount)
        {
            // Only 3–100 is accepted, and the check runs before any device call.
            if (amount < 3 || amount > 100)
                throw new ArgumentException("Invalid argument, amount must be between 3 and 100.");
            this.SetSystemParam(ZD2911SysParamType.AdminCount, amount);
        }

        /// <summary>
        /// Este método ajusta o alarme em standby.
        /// </summary>
        /// <param name="enable">Valor booleano.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911EnableAlarmInStandBy(bool enable)
        {
            this.SetSystemParam(ZD2911SysParamType.EnableAlarmInStandby, enable ? 1 : 0);
        }

        /// <summary>
        /// Este método ajusta o tempo necessário para entrar em standby.
        /// </summary>
        /// <param name="timeMinutes">Tempo em minutos.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetStandbyTime(byte timeMinutes)
        {
            this.SetSystemParam(ZD2911SysParamType.StandbyTime, timeMinutes);
        }

        /// <summary>
        /// Este método ajusta o cronômetro em minutos para reverificação de identificador.
        /// </summary>
        /// <param name="timeMinutes">Tempo em minutos.</param>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        public override void Zd2911SetReverifyTime(int timeMinutes)
        {
            this.SetSystemParam(ZD2911SysParamType.ReverifyTime, timeMinutes);
        }

        /// <summary>
        /// Este método retorna informações sobre o Número de Empregados (User), Supervisores, Digitais e Logs registrados no relógio.
        /// </summary>
        /// <exception cref='org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911.ProtocolException'>
        /// Erro no relógio ou problema na execução da comunicação.
        /// </exception>
        /// <returns><see cref="Zd2911RecordsInfo"/></returns>
        public override Zd2911RecordsInfo Zd2911GetRecordsInformation()
        {
            Zd2911RecordsInfo retorno = new Zd2911RecordsInfo();

            object para = new object();
            object value = new object();
            Riss.Devices.Device device = Comm.Zd2911DeviceObject;

            // Storage counts use the same nine-position order as in Zd2911GetStatus.
            bool success = Comm.Zd2911DeviceConnectionObject.GetProperty(Riss.Devices.DeviceProperty.DeviceSize, para, ref device, ref value);//propriedade de quantidade de usuarios
            if (!success)
                throw new InvalidOperationException(exceptionMessage);

            uint[] devInfos = (uint[])value;
            retorno.EmployeesCount = devInfos[0];
            retorno.SupervisorsCount = devInfos[1];
            retorno.FingerprintsCount = devInfos[2];
            retorno.CardsCount = devInfos[3];
            retorno.PasswordsCount = devInfos[4];
            retorno.SystemLogsCount = devInfos[5];
            retorno.RecordsLogsCount = devInfos[6];
            retorno.HistorySystemLogsCount = devInfos[7];
            retorno.HistoryRecordsLogsCount = devInfos[8];
            return retorno;
        }

        /// <summary>
        /// Este método converte o arquivo Zkfp para uma lista de ZD2911EmployeeFingerPrintList.
        /// </summary>
        /// <param name="filePath">
        /// Caminho do arquivo Zkfp.
        /// </param>
        /// <exception cref='System.InvalidOperationException'>
        /// Ocorreu um erro no carregamento do arquivo.
        /// </exception>
        /// <returns>Lista de <see cref="Zd2911EmployeeFingerPrintList"/>.</returns>
        public override List<Zd2911EmployeeFingerPrintList> ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(string filePath)
        {
            List<Zd2911EmployeeFingerPrintList> returnList = new List<Zd2911EmployeeFingerPrintList>();

            List<Riss.Devices.User> users = new List<Riss.Devices.User>();
            // A false result means the file could not be loaded. A null list after success yields
            // an empty result.
            bool res = Zd2911Util.LoadAllUserEnrollDataFromDB(filePath, ref users);

            if (!res)
                throw new InvalidOperationException("Failed to open file.");

            if (users != null)
            {
                foreach (var user in users)
                {
                    var item = new Zd2911EmployeeFingerPrintList();
                    item.FingerPrintExisting = new List<ZD2911FingerPrintType>();
                    item.EmployeeId = user.DIN;
                    item.Name = user.UserName;
                    item.Privilege = (ZD2911PrivilegeType)user.Privilege;
                    item.ValidStartDate = user.ValidDate;
                    item.ValidEndDate = user.InvalidDate;
                    item.Enable = user.Enable;
                    foreach (var enroll in user.Enrolls)
                    {
                        // With several enrolls, the last one's EnrollType is the one kept on the
                        // item.
                        item.EnrollType = (int)enroll.EnrollType;
                        if (Riss.Devices.Zd2911Utils.BitCheck((int)enroll.EnrollType, 10) != 0)//existe password
                        {
                            item.Password = enroll.Password;
                        }
                        if (Riss.Devices.Zd2911Utils.BitCheck((int)enroll.EnrollType, 11) != 0)//existe cartão
                        {
                            item.CardId = enroll.CardID;
                        }
                        for (int i = 0; i < 10; i++)
                        {
                            if (Riss.Devices.Zd2911Utils.BitCheck((int)enroll.EnrollType, i) != 0)//existe digital
                            {
                                // Finger i occupies bytes 498 × i to 498 × i + 497 of the enroll
                                // buffer, so finger 3 starts at 1494. The buffer must reach that
                                // far for every set bit.
                                int startPos = 498 * i;
                                byte[] fingerPrint = new byte[498];
                                Array.Copy(enroll.Fingerprint, startPos, fingerPrint, 0, 498);
                                var subItem = new Zd2911FingerPrint();
                                subItem.EmployeeID = user.DIN;
                                // Each sub-item carries the enroll's whole EnrollType, not the
                                // single finger number i.
                                subItem.FingerPrintType = (ZD2911FingerPrintType)enroll.EnrollType;
                                subItem.FingerPrint = fingerPrint;
                                item.FingerPrintList.Add(subItem);
                                item.FingerPrintExisting.Add((ZD2911FingerPrintType)i);
                            }
                        }
                    }
                    returnList.Add(item);
                }
            }
            return returnList;
        }
        /// <summary>
        /// Este método converte uma ZD2911EmployeeFingerPrintList em um arquivo Zkfp.
        /// </summary>
        /// <param name="filePath">
        /// Caminho do arquivo Zkfp a ser salvo.
        /// </param>
        /// <param name="listEmployeeFingerPrintList">
        /// Lista de <see cref="Zd2911EmployeeFingerPrintList"/> a ser convertido.
        /// </param>
        /// <exception cref='System.ArgumentException'>
        /// Algum argumento fornecido para o método é inválido.
        /// </exception>
        /// <exception cref='System.InvalidOperationException'>
        /// Ocorreu um erro na operação.
        /// </exception>
        public override void ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(string filePath, List<Zd2911EmployeeFingerPrintList> listEmployeeFingerPrintList)
        {
            if (listEmployeeFingerPrintList == null)
                throw new ArgumentException("Invalid argument, listEmployeeFingerPrintList can not be empty or null.");

            if (listEmployeeFingerPrintList.Count == 0)
                throw new ArgumentException("Invalid argument, listEmployeeFingerPrintList can not be empty or null.");

            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("Invalid argument, filePath can not be empty or null.");

            List<Riss.Devices.User> users = new List<Riss.Devices.User>();
            foreach (var emp in listEmployeeFingerPrintList)
            {
                var user = new Riss.Devices.User();
                var existCard = false;
                var existPassword = false;
                var fpExist = new bool[10];
                var enrollNumber = 0;
                user.DIN = emp.EmployeeId;
                user.Enable = emp.Enable;
                user.InvalidDate = emp.ValidEndDate;
                user.ValidDate = emp.ValidStartDate;
                user.UserName = emp.Name;
                user.Privilege = (int)emp.Privilege;
                var enroll = new Riss.Devices.Enroll();
                enroll.DIN = user.DIN;
                enroll.EnrollType = (EnrollType)emp.EnrollType;
                // The file format always expects room for all 10 fingers (4980 bytes), even when
                // fewer are present.
                enroll.Fingerprint = new byte[498 * 10];
                if (!string.IsNullOrEmpty(emp.Password))
                {
                    enroll.Password = emp.Password;
                    existPassword = true;
                }

                if (!string.IsNullOrEmpty(emp.CardId))
                {
                    enroll.CardID = emp.CardId;
                    existCard = true;
                }

                byte[] fingerBody = new byte[498 * 10];

                if (emp.FingerPrintList != null && emp.FingerPrintList.Count > 0)
                {
                    // Fingers are assigned to slots by their position in the list, not by their
                    // FingerPrintType, and entries past the tenth are ignored.
                    for (int i = 0; i < emp.FingerPrintList.Count; i++)
                    {
                        if (i < fpExist.Length)
                            fpExist[i] = true;
                    }

                    enrollNumber = Zd2911Util.ConvertEnrollTypeToIntValue(
                        existCard,
                        existPassword,
                        fpExist[0],
                        fpExist[1],
                        fpExist[2],
                        fpExist[3],
                        fpExist[4],
                        fpExist[5],
                        fpExist[6],
                        fpExist[7],
                        fpExist[8],
                        fpExist[9]);
                    for (int i = 0; i < emp.FingerPrintList.Count; i++)
                    {
                        if (i < fpExist.Length)
                        {
                            // A template is copied only if its slot's bit ended up set in
                            // enrollNumber.
                            if (Riss.Devices.Zd2911Utils.BitCheck(enrollNumber, i) != 0)//existe digital
                            {
                                Array.Copy(emp.FingerPrintList[i].FingerPrint, 0, fingerBody, i * 498, 498);
                            }
                        }
                    }
                }
                else
                {
                    //não tem digital mas é preciso calcular enrollnumber quanto tem somente card ou/e senha 
                    enrollNumber = Zd2911Util.ConvertEnrollTypeToIntValue(
                        existCard,
                        existPassword,
                        fpExist[0],
                        false,
                        false,
                        false,
                        false,
                        false,
                        false,
                        false,
                        false,
                        false);
                }
                // The EnrollType from the input is replaced by the value recomputed from what is
                // actually present.
                enroll.EnrollType = (EnrollType)enrollNumber;
                enroll.Fingerprint = fingerBody;
                user.Enrolls.Add(enroll);
                users.Add(user);
            }
            bool res = Zd2911Util.SaveAllUserEnrollDataAsDB(filePath, users);
            if (!res)
                throw new InvalidOperationException("Failed to save file.");
        }


        /// <summary>
        /// Este método converte o arquivo Dbtemplat para uma lista de ZD2911EmployeeFingerPrintList.
        /// </summary>
        /// <param name="filePath">
        /// Caminho do arquivo Dbtemplat.
        /// </param>
        /// <exception cref='System.InvalidOperationException'>
        /// Ocorreu um erro no carregamento do arquivo.
        /// </exception>
        /// <returns>Uma <see cref="Zd2911EmployeeFingerPrintList"/>.</returns>
        public override Zd2911EmployeeFingerPrintList ConvertPenDriveDBFileToEmployeeFingerPrintList(string filePath)
        {
            Riss.Devices.User user = new Riss.Devices.User();
            Riss.Devices.Zd2911EnrollFileManagement zkfpUtil = new Riss.Devices.Zd2911EnrollFileManagement();
            bool res = zkfpUtil.LoadUserEnrollDataFromDB(filePath, ref user);

            if (!res)
                throw new InvalidOperationException("Failed to open file.");

            var item = new Zd2911EmployeeFingerPrintList();
            item.FingerPrintExisting = new List<ZD2911FingerPrintType>();
            item.EmployeeId = user.DIN;
            item.Name = user.UserName;
            item.Privilege = (ZD2911PrivilegeType)user.Privilege;
            item.ValidStartDate = user.ValidDate;
            item.ValidEndDate = user.InvalidDate;
            item.Enable = user.Enable;
            foreach (var enroll in user.Enrolls)
            {
                item.EnrollType = (int)enroll.EnrollType;
                if (Riss.Devices.Zd2911Utils.BitCheck((int)enroll.EnrollType, 10) != 0)//existe password
                {
                    item.Password = enroll.Password;
                }
                if (Riss.Devices.Zd2911Utils.BitCheck((int)enroll.EnrollType, 11) != 0)//existe cartão
                {
                    item.CardId = enroll.CardID;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (Riss.Devices.Zd2911Utils.BitCheck((int)enroll.EnrollType, i) != 0)//existe digital
                    {
                        int startPos = 498 * i;
                        byte[] fingerPrint = new byte[498];
                        Array.Copy(enroll.Fingerprint, startPos, fingerPrint, 0, 498);
                        var subItem = new Zd2911FingerPrint();
                        subItem.EmployeeID = user.DIN;
                        subItem.FingerPrintType = (ZD2911FingerPrintType)enroll.EnrollType;
                        subItem.FingerPrint = fingerPrint;
                        item.FingerPrintList.Add(subItem);
                        item.FingerPrintExisting.Add((ZD2911FingerPrintType)i);
                    }
                }
            }
            return item;
        }


        /// <summary>
        /// Este método converte uma ZD2911EmployeeFingerPrintList em um arquivo Dbtemplat.
        /// </summary>
        /// <param name="filePath">
        /// Caminho do arquivo Dbtemplat a ser salvo.
        /// </param>
        /// <param name="employeeFingerPrintList">
        /// <see cref="Zd2911EmployeeFingerPrintList"/> a ser convertido.
        /// </param>
        /// <exception cref='System.ArgumentException'>
        /// Algum argumento fornecido para o método é inválido.
        /// </exception>
        /// <exception cref='System.InvalidOperationException'>
        /// Ocorreu um erro na operação.
        /// </exception>
        public override void ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(string filePath, Zd2911EmployeeFingerPrintList employeeFingerPrintList)
        {
            Riss.Devices.Zd2911EnrollFileManagement zkfpUtil = new Riss.Devices.Zd2911EnrollFileManagement();

            if (employeeFingerPrintList == null)
                throw new ArgumentException("Invalid argument, listEmployeeFingerPrintList can not be empty or null.");

            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("Invalid argument, filePath can not be empty or null.");

            var user = new Riss.Devices.User();
            var existCard = false;
            var existPassword = false;
            var fpExist = new bool[10];
            user.DIN = employeeFingerPrintList.EmployeeId;
            user.Enable = employeeFingerPrintList.Enable;
            user.InvalidDate = employeeFingerPrintList.ValidEndDate;
            user.ValidDate = employeeFingerPrintList.ValidStartDate;
            user.UserName = employeeFingerPrintList.Name;
            user.Privilege = (int)employeeFingerPrintList.Privilege;
            var enroll = new Riss.Devices.Enroll();
            enroll.DIN = user.DIN;
            enroll.EnrollType = (EnrollType)employeeFingerPrintList.EnrollType;
            if (!string.IsNullOrEmpty(employeeFingerPrintList.Password))
            {
                enroll.Password = employeeFingerPrintList.Password;
                existPassword = true;
            }

            if (!string.IsNullOrEmpty(employeeFingerPrintList.CardId))
            {
                enroll.CardID = employeeFingerPrintList.CardId;
                existCard = true;
            }

            byte[] fingerBody = new byte[498 * 10];
            if (employeeFingerPrintList.FingerPrintList != null && employeeFingerPrintList.FingerPrintList.Count > 0)
            {
                for (int i = 0; i < employeeFingerPrintList.FingerPrintList.Count; i++)
                {
                    // A template is kept only if its FingerPrintType has bit i set, where i is its
                    // position in the list.
                    if (Riss.Devices.Zd2911Utils.BitCheck((int)employeeFingerPrintList.FingerPrintList[i].FingerPrintType, i) != 0)//existe digital
                    {
                        Array.Copy(employeeFingerPrintList.FingerPrintList[i].FingerPrint, 0, fingerBody, i * 498, 498);
                        enroll.EnrollType = (EnrollType)employeeFingerPrintList.FingerPrintList[i].FingerPrintType;
                        fpExist[i] = true;
                    }
                }
            }
            enroll.EnrollType = (EnrollType)Zd2911Util.ConvertEnrollTypeToIntValue(
                existCard,
                existPassword,
                fpExist[0],
                fpExist[1],
                fpExist[2],
                fpExist[3],
                fpExist[4],
                fpExist[5],
                fpExist[6],
                fpExist[7],
                fpExist[8],
                fpExist[9]);

            enroll.Fingerprint = fingerBody;
            user.Enrolls.Add(enroll);
            bool res = zkfpUtil.SaveUserEnrollDataAsDB(filePath, user);
            if (!res)
                throw new InvalidOperationException("Failed to save file.");
        }
    }
}
