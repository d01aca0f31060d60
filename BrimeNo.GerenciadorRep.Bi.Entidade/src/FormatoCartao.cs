/*
 * Decodes a card-format record from a device response buffer into an ID, a spaced decimal byte
 * string and a fixed-digit count, or holds the same values set through the properties. The byte
 * constructor reads one 35-byte block and uses one layout when tipoCatao is 0 and another for any
 * other value. descricaoFormato is filled only by its setter, and ToString returns it, so it is
 * null for an object built from bytes.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class FormatoCartao
    {
        private int    _formatoCartaoID;
        private string _formatoCartao;
        private string _descricaoFormato;
        private int    _numDigitosFixos;

        public FormatoCartao()
        {

        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="dados">Array de dados respectivo ao comando</param>
        /// <param name="tipoCatao">1 - Prox ou 0- Barras</param>
        public FormatoCartao(byte[] dados, int tipoCatao)
        {
            // The block starts at offset 21 of dados, so dados needs at least 56 bytes or
            // Array.Copy throws.
            byte[] bufFormatoCartao = new byte[35];
            System.Array.Copy(dados, 21, bufFormatoCartao, 0, bufFormatoCartao.Length);


            if (tipoCatao == 0)
            {
                // A value of 0xFF in byte 33 or 32 leaves the matching field at 0, so an 0xFF ID
                // still falls through to the pattern decoding below.
                if (bufFormatoCartao[33] != 0xFF)
                {
                    this._formatoCartaoID = bufFormatoCartao[33];
                }
                
                if (bufFormatoCartao[32] != 0xFF)
                {
                    this._numDigitosFixos = bufFormatoCartao[32];
                }

                // A nonzero ID means no pattern is kept: the string is emptied, the digit count is
                // reset to 0, and the constructor returns early.
                if (this._formatoCartaoID != 0)
                {
                    this._formatoCartao = "";
                    this._numDigitosFixos = 0;

                    return;
                }
                
                byte[] _bufFormatoCartao = new byte[16];
                System.Array.Copy(bufFormatoCartao, 0, _bufFormatoCartao, 0, _bufFormatoCartao.Length);

                string str = "";
                foreach (byte catao in _bufFormatoCartao)
                {
                    // Each byte becomes its decimal value padded to two digits, so bytes 5, 12 and
                    // 200 give "05 12 200". The Substring after the loop drops the trailing space.
                    str += catao.ToString().PadLeft(2, '0') + " ";
                }

                this._formatoCartao = str.Substring(0, str.Length - 1);
            }
            else
            {
                // Any nonzero tipoCatao takes the pattern from bytes 16 to 31 and the ID from byte
                // 34, and leaves numDigitosFixos at 0.
                byte[] _bufFormatoCartao = new byte[16];
                System.Array.Copy(bufFormatoCartao, 16, _bufFormatoCartao, 0, _bufFormatoCartao.Length);

                string str = "";
                foreach (byte catao in _bufFormatoCartao)
                {
                    str += catao.ToString().PadLeft(2, '0') + " ";
                }

                this._formatoCartao = str.Substring(0, str.Length - 1);

                if (bufFormatoCartao[34] != 0xFF)
                {
                    this._formatoCartaoID = bufFormatoCartao[34];
                }
            }
        }

        public int formatoCartaoID
        {
            get { return _formatoCartaoID; }
            set { _formatoCartaoID = value; }
        }

        public string formatoCartao
        {
            get { return _formatoCartao; }
            set { _formatoCartao = value; }
        }

        public string descricaoFormato
        {
            get { return _descricaoFormato; }
            set { _descricaoFormato = value; }
        }

        public int numDigitosFixos
        {
            get { return _numDigitosFixos; }
            set { _numDigitosFixos = value; }
        }

        public override string ToString()
        {
            return this._descricaoFormato;
        }
    }
}
