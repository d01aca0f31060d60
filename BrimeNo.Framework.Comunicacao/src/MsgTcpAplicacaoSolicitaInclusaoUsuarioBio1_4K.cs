using System.Collections.Generic;

/// <summary>
/// Solicita pedido de inclusão de usuário biométrico.
/// Submundo: BIO
/// </summary>
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Enrolls one biometric user with two fingerprint templates and a date-time stamp.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4K : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x07;
        private const byte CMD = 0x16;

        private byte _leitor;                       
        private byte _tipoUsuario;
        private string _numUsuario;
        /// <summary>
        /// These default sizes match the declared length. Assigning arrays of another length
        /// changes the bytes produced without changing _tamanhoMsg.
        /// </summary>
        private byte[] _senhaUsuario = new byte[16];
        private byte[] _template1 = new byte[404];
        private byte[] _template2 = new byte[404];
        private byte _centenaAno;
        private byte _restoAno;
        private byte _mes;
        private byte _dia;
        private byte _hora;
        private byte _minuto;
        private byte _segundo;
        private byte _reservado;

        /// <summary>
        /// Construtor.
        /// </summary>
        public MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4K()
        {
            _grp = GRP;
            _cmd = CMD;
            // The 847 bytes add up as 2 for group and command, 2 for reader and type, 8 for the
            // number, 3 zero bytes, 16 for the password, 404 + 404 for the templates and 8 for the
            // date-time.
            _tamanhoMsg = 847;
        }       

        /// <summary>
        /// Registro que indica com quem o usuário será sincronizado, valor válido 1 ou 2.
        /// </summary>
        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }        

        /// <summary>
        /// Registro que indica o tipo de login de acesso do usuário.
        /// </summary>
        public byte TipoUsuario
        {
            get { return _tipoUsuario; }
            set { _tipoUsuario = value; }
        }

        /// <summary>
        /// Registro que indica o número do PIS do pedido de inclusão do usuário biométrico.
        /// </summary>
        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        /// <summary>
        /// Registro da senha do pedido de inclusão no biométrico. (00000082 a 00000089).
        /// </summary>
        public byte[] SenhaUsuario
        {
            get { return _senhaUsuario; }
            set { _senhaUsuario = value; }
        }

        /// <summary>
        /// Marcador do início do template da digital 1
        /// </summary>
        public byte[] Template1
        {
            get { return _template1; }
            set { _template1 = value; }
        }

        /// <summary>
        /// Marcador do início do template da digital 2
        /// </summary>
        public byte[] Template2
        {
            get { return _template2; }
            set { _template2 = value; }
        }

        /// <summary>
        /// Centena do ano
        /// </summary>
        public byte CentenaAno
        {
            get { return _centenaAno; }
            set { _centenaAno = value; }
        }

        /// <summary>
        /// Restante do ano
        /// </summary>
        public byte RestoAno
        {
            get { return _restoAno; }
            set { _restoAno = value; }
        }

        /// <summary>
        /// Mês.
        /// </summary>
        public byte Mes
        {
            get { return _mes; }
            set { _mes = value; }
        }

        /// <summary>
        /// Dia
        /// </summary>
        public byte Dia
        {
            get { return _dia; }
            set { _dia = value; }
        }

        /// <summary>
        /// Hora
        /// </summary>
        public byte Hora
        {
            get { return _hora; }
            set { _hora = value; }
        }

        /// <summary>
        /// Minuto
        /// </summary>
        public byte Minuto
        {
            get { return _minuto; }
            set { _minuto = value; }
        }

        /// <summary>
        /// Segundo
        /// </summary>
        public byte Segundo
        {
            get { return _segundo; }
            set { _segundo = value; }
        }

        /// <summary>
        /// Reservado de uso interno
        /// </summary>
        public byte Reservado
        {
            get { return _reservado; }
            set { _reservado = value; }
        }

        /// <summary>
        /// Carregar os atributos no array da mensagem.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            yield return _leitor;            
            yield return _tipoUsuario;

            // NumUsuario is read as 16 hex digits, and each pair becomes one byte, so "12AB..."
            // gives 0x12, 0xAB. A shorter string makes Substring throw, and a non-hex digit makes
            // Parse throw.
            for (int i = 0; i < 8; i++)
                yield return byte.Parse((_numUsuario.Substring((i * 2), 2)), System.Globalization.NumberStyles.HexNumber);
            // Three zero bytes always follow the eight number bytes.
            yield return (byte)0;
            yield return (byte)0;
            yield return (byte)0;

            foreach (byte senha in _senhaUsuario)
                yield return senha;

            foreach (byte byteTemplate1 in _template1)
                yield return byteTemplate1;

            foreach (byte byteTemplate2 in _template2)
                yield return byteTemplate2;

            // The decimal value is reread as hex, which packs two decimal digits into one byte. A
            // month of 12 becomes 0x12 (18), and a minute of 45 becomes 0x45.
            yield return (byte)int.Parse(_centenaAno.ToString(), System.Globalization.NumberStyles.HexNumber);
            yield return (byte)int.Parse(_restoAno.ToString(), System.Globalization.NumberStyles.HexNumber);
            yield return (byte)int.Parse(_mes.ToString(), System.Globalization.NumberStyles.HexNumber);
            yield return (byte)int.Parse(_dia.ToString(), System.Globalization.NumberStyles.HexNumber);
            yield return (byte)int.Parse(_hora.ToString(), System.Globalization.NumberStyles.HexNumber);
            yield return (byte)int.Parse(_minuto.ToString(), System.Globalization.NumberStyles.HexNumber);
            yield return (byte)int.Parse(_segundo.ToString(), System.Globalization.NumberStyles.HexNumber);
            // The reserved byte goes through the same decimal-to-hex conversion as the date
            // fields.
            yield return (byte)int.Parse(_reservado.ToString(), System.Globalization.NumberStyles.HexNumber);
        }
    }
}
