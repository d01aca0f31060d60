using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.modem
{
    /// <summary>Classe que representa a mensagem de resposta do modem para um possivel pedido.
    /// </summary>
    [Guid("8495EC60-36D6-4DD2-93BD-1EAA2DA3E794"),
    ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]   
    public class ModemSoftwareIdentificationMessage : AbstractMessage
    {
        /// <summary>Tamanho da mensagem de saida em bytes</summary>
        public const int MESSAGE_SIZE = 8;

        private string _modemProtocolVersion;
        private string _modemFirmwareVersion;
        private string _modemIdentification;
        private string _watchIdentification;
        private string _watchModel;
        private string _clientIdentification;

        #region Properties

        /// <summary>Identificacao do protocolo</summary>
        public string ModemProtocolVersion
        {
            get
            {
                return _modemProtocolVersion;
            }
        }

        /// <summary>Versao do firmware do modem.</summary>
        public string ModemFirmwareVersion
        {
            get
            {
                return _modemFirmwareVersion;
            }
        }

        /// <summary>Identificacao do modem.</summary>
        public string ModemIdentification 
        {
            get
            {
                return _modemIdentification;
            }
        }

        /// <summary>Versao do firmware do relogio ligado ao modem.</summary>
        public string WatchIdentification
        {
            get
            {
                return _watchIdentification;
            }
        }

        /// <summary>Modelo do relogio ligado ao modem.</summary>
        public string WatchModel
        {
            get
            {
                return _watchModel;
            }
        }

        /// <summary>Identificacao do cliente ligado ao relogio.</summary>
        public string ClientIdentification
        {
            get
            {
                return _clientIdentification;
            }
        }

        #endregion
        #region Construtores

        /// <summary>Construtor protegido da mensagem, para que a instancia so seja criada pelas
        /// interfaces publicas.</summary>
        internal ModemSoftwareIdentificationMessage() :
            base (MessageType.InquirySoftwareIdentification)
        {
        }

        /// <summary>Construtor de uma mensagem do modem para o host com base nos dados de entrada.</summary>
        /// <param name="data">Dados de entrada do relogio.</param>
        internal ModemSoftwareIdentificationMessage(byte[] data)
        {
            int j;
            int i = 0;
            while (i < data.Length)
            {
                // Each field starts with a four-character header: two ASCII decimal digits for the
                // field type, then two for the value length j. Example "0A" does not parse; "10"
                // gives type 10, the protocol version.
                int fieldType = int.Parse(Encoding.Default.GetString(new byte[] { data[i++] }) + Encoding.Default.GetString(new byte[] { data[i++] }));
                // Length is decimal text, so a field can hold at most 99 characters. Reading past
                // the end of data throws IndexOutOfRangeException.
                j = int.Parse(Encoding.Default.GetString(new byte[] { data[i++] }) + Encoding.Default.GetString(new byte[] { data[i++] }));
                
                // Type codes arrive as decimal text and are matched against the enum values, so
                // "20" selects ModemIdentification (0x14).
                StatusFieldType t = (StatusFieldType)fieldType;
                switch (t)
                {
                    case StatusFieldType.ModemProtocolVersion:
                        // Characters are appended one by one; a field repeated in the answer is
                        // concatenated onto the earlier value, not replaced.
                        for (int x = 1; x <= j; x++)
                        {
                            _modemProtocolVersion += Encoding.Default.GetString(new byte[] { data[i] });
                            i++;
                        }
                        // The inner loop advanced i by j, so it is stepped back here and the
                        // common i += j below moves past the value once for every field type.
                        i-=j;
                        break;
                    case StatusFieldType.ModemFirmwareVersion:
                        for (int x = 1; x <= j; x++)
                        {
                            _modemFirmwareVersion += Encoding.Default.GetString(new byte[] { data[i] });
                            i++;
                        }
                        i -= j;
                        break;
                    case StatusFieldType.ModemIdentification:
                        for (int x = 1; x <= j; x++)
                        {
                            _modemIdentification += Encoding.Default.GetString(new byte[] { data[i] });
                            i++;
                        }
                        i -= j;
                        break;
                    case StatusFieldType.WatchIdentification:
                        for (int x = 1; x <= j; x++)
                        {
                            _watchIdentification += Encoding.Default.GetString(new byte[] { data[i] });
                            i++;
                        }
                        i -= j;
                        break;
                    case StatusFieldType.WatchModel:
                        for (int x = 1; x <= j; x++)
                        {
                            _watchModel += Encoding.Default.GetString(new byte[] { data[i] });
                            i++;
                        }
                        i -= j;
                        break;
                    case StatusFieldType.ClientIdentification:
                        for (int x = 1; x <= j; x++)
                        {
                            _clientIdentification += Encoding.Default.GetString(new byte[] { data[i] });
                            i++;
                        }
                        i -= j;
                        break;
                    // Unknown field types are skipped by their declared length, so new fields from
                    // the modem do not break parsing.
                    default:
                        break;
                }
                // Applied for every field, known or not; the loop ends when i reaches exactly
                // data.Length.
                i += j;
            }
        }

        #endregion
        #region Metodos Publicos.

        /// <summary>Metodo que retorna os dados de entrada ou de saida da mensagem.</summary>
        /// <returns>Array de bytes que representa os dados de entrada ou saida de uma mensagem.</returns>
        public override byte[] GetData()
        {
            byte[] bytes = new byte[GetSize()];
            // Fixed eight-character reply, one ASCII byte per character, matching MESSAGE_SIZE;
            // its length must not exceed GetSize or the copy below overflows.
            String respostaConfig = "10040100";

            for (int i = 0; i < respostaConfig.Length; i++)
            {
                bytes[i] = Encoding.Default.GetBytes(respostaConfig.Substring(i, 1))[0];
            }

            return bytes;
        }

        /// <summary>Metodo que retorna o tamanho da mensagem em bytes, sendo as mensagens de saida
        /// com tamanho fixo.</summary>
        /// <returns>Tamanho da mensagem em bytes.</returns>
        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
        #endregion
        #region Classe Interna
        /// <summary>
        /// Values are compared with the two decimal digits of each field header.
        /// </summary>
        private enum StatusFieldType
        {
            ModemProtocolVersion = 0x0A,
            ModemFirmwareVersion = 0x0B,
            ModemIdentification = 0x14,
            WatchIdentification = 0x15,
            WatchModel = 0x1E,
            ClientIdentification = 0x1F
        }
        #endregion
    }
}
