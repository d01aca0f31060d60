using System;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>Classe que representa a mensagem de batida seja enviada do microPOINTip.
    /// </summary>
    [Guid("8FB2A60C-DFDC-40f1-9CB0-C1DD851324B9"),
    ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]  
    public class MicroPointIpPunchMessage : AbstractPunchMessage
    {
        /// <summary>
        /// Hour, minute and function are sent as one byte each offset by 33; byte 41 decodes to 8.
        /// </summary>
        private const byte JUMP = 33;
        /// <summary>
        /// The watch event byte is offset by 64; byte 65 decodes to event 1.
        /// </summary>
        private const byte WATCHEVENT_JUMP = 64;
        private byte[] _data = null;
        private uint _function;

        /// <summary>Metodo que retorna o codigo de funcao no caso de batida de funcao</summary>
        /// <returns>Codigo da funcao</returns>
        public uint Function
        {
            get
            {
                return _function;
            }
        }

        #region Construtores

        /// <summary>Construtor de uma mensagem do embarcado para o host com base nos dados de entrada.</summary>
        /// <param name="data">Dados de entrada do relogio.</param>
        internal MicroPointIpPunchMessage(byte[] data) : base()
        {
            int isDay = 0, isMonth = 0, isYear = 0, isHour = 0, isMinute = 0;
            int currentPos = 0;
            // Day, month, year and ID are decimal text starting at character 3; the later fields
            // are single offset bytes read at the same positions in data.
            string convertData = Util.ByteArrayToString(data);

            // Campo DateHour
            currentPos = 3;
            // Assumed valid until any conversion below throws.
            IsValid = true;
            DataArea = data;
            _data = data;
            WatchEvent = 0;
            _function = 0;

            try
            {
                // Campo Dia
                isDay = Convert.ToInt32(convertData.Substring(currentPos, 2));
                currentPos = currentPos + 2;

                // Campo mes
                isMonth = Convert.ToInt32(convertData.Substring(currentPos, 2));
                currentPos = currentPos + 2;

                // Campo ano
                isYear = Convert.ToInt32(DateTime.Now.ToString("yyyy").Substring(0, 2) + convertData.Substring(currentPos, 2));
                currentPos = currentPos + 2;
                
                // Campo ID
                ID = Convert.ToUInt64(convertData.Substring(currentPos, 15));
                currentPos = currentPos + 15;

                //Campo Hour
                isHour = data[currentPos] - JUMP;
                currentPos = currentPos + 1;

                //Campo Minute
                isMinute = data[currentPos] - JUMP;
                currentPos = currentPos + 1;

                // Data do marcacao
                Date = new DateTime(isYear, isMonth, isDay, isHour, isMinute, 00);

                //Campo Watch Event
                WatchEvent = data[currentPos] - (uint)WATCHEVENT_JUMP;
                currentPos = currentPos + 1;

                //Campo Function
                _function = data[currentPos] - (uint)JUMP;
            }
            catch (Exception)
            {
                // Any failure, including a short array or an impossible date, leaves Date at
                // 1/1/0001 and IsValid false; ID and WatchEvent may already hold values read
                // before the failure.
                Date = new DateTime(1, 1, 1);
                IsValid = false;
            }
        }

        #endregion
        #region Metodos Publicos.

        /// <summary>Metodo que retorna os dados de entrada ou de saida da mensagem.</summary>
        /// <returns>Array de bytes que representa os dados de entrada ou saida de uma mensagem.</returns>
        public override byte[] GetData()
        {
            return _data;
        }
        #endregion
    }
}
