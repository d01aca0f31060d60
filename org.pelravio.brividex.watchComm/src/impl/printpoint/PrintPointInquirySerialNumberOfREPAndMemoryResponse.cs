using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Mensagem de resposta que contêm o número de serie da REP, número da placa da REP,
    /// total de espaço pra empregados contruidos, total de espaco pra bilhetes
    /// implementados, total de memoria implementada no REP e total de memoria
    /// usada pelos empregados.
    /// </summary>
    [Guid("8417DA43-D252-4f79-9F2A-21B924D386B1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointInquirySerialNumberOfREPAndMemoryResponse : AbstractMessage
    {

        private string _serialNumber;
        private string _serialNumberPlate;

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
        }

        public string SerialNumberPlate
        {
            get
            {
                return _serialNumberPlate;
            }
        }

        internal PrintPointInquirySerialNumberOfREPAndMemoryResponse(byte[] data)
        {
            int i;
            // Frame layout: 9 BCD bytes of serial number, then 6 bytes of plate number, with the
            // most significant byte first. Reversing converts them to the little-endian input that
            // BCDtoInt64 expects.
            byte[] serialNumber = new byte[9], serialNumberPlate = new byte[6];

            /*pega do buffer e mantem em ordem (invertendo) o número de série*/
            for (i = 0; i < 9; i++)
            {
                serialNumber[i] = data[i];
            }
            /*coloca o número de serie da placa da REP em ordem (invertendo)*/
            for (i = 9; i < 15; i++)
            {
                serialNumberPlate[i - 9] = data[i];
            }
            System.Array.Reverse(serialNumber);
            System.Array.Reverse(serialNumberPlate);
            // Converting through a number drops leading zeros from both serial numbers.
            _serialNumber = Util.BCDtoInt64(serialNumber).ToString();
            _serialNumberPlate = Util.BCDtoInt64(serialNumberPlate).ToString();
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        public override int GetSize()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            string retorno = "InquirySerialNumberOfREPAndMemoryResponse";
            retorno += "\nSerial Number: " + _serialNumber;
            retorno += "\nSerial Number Plate: " + _serialNumberPlate;
            return retorno;
        }

    }
}
