/*
 * Builds the 34-byte cost center message under MessageType.HandlesCostCenter: one action byte,
 * three id bytes and 30 description bytes.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Text;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointCostCenterMessage : AbstractMessage
    {
        // 1 byte : acao + 3 bytes : id + 30 caracteres : descricao
        private const Int16 MESSAGE_SIZE = 1 + 3 + 30;

        /// <summary>
        /// Ação da lista de centros de custo
        /// </summary>
        private CredentialListActionType _actionTypeList;
        public CredentialListActionType ActionTypeList
        {
            get { return _actionTypeList; }
            set { _actionTypeList = value; }
        }

        /// <summary>
        /// ID do centro de custo
        /// </summary>
        private int _costCenterID;
        public int CostCenterID
        {
            get { return _costCenterID; }
            set { _costCenterID = value; }
        }

        /// <summary>
        /// Descrição do centro de custo
        /// </summary>
        private string _costCenterDescription;
        public string CostCenterDescription
        {
            get { return _costCenterDescription; }
            // Forces the stored text to exactly 30 characters: null becomes 30 spaces, shorter
            // text is padded with spaces and longer text is cut.
            set { _costCenterDescription = (value ?? "").PadRight(30, ' ').Substring(0, 30); }
        }

        public PrintPointCostCenterMessage()
            : base(MessageType.HandlesCostCenter)
        {
        }

        #region Overrides

        /// <summary>
        /// The description must be set first, because GetData reads its Length and a field that was
        /// never set is null.
        /// </summary>
        public override byte[] GetData()
        {
            byte[] bufRet = new byte[GetSize()];

            int idx = 0;

            String pis_header = "99";

            // ACTION
            bufRet[idx++] = Util.Int64ToBCD((int)ActionTypeList)[0];

            // ID
            byte[] bufAux = new byte[4];
            // The id is padded to six digits behind "99", so 42 becomes "99000042", and the prefix
            // keeps its leading zeros through Int64.Parse. Ids with more than six digits are not
            // cut and make the number longer.
            bufAux = Util.Int64ToBCD(Int64.Parse(pis_header + _costCenterID.ToString().PadLeft(6, '0')));
            // Bytes 2, 1 and 0 of the encoding are written in that order.
            bufRet[idx++] = bufAux[2];
            bufRet[idx++] = bufAux[1];
            bufRet[idx++] = bufAux[0];

            // DESCRIPTION
            for (Int32 i = 0; i < _costCenterDescription.Length; i++)
                bufRet[idx++] = Encoding.Unicode.GetBytes(_costCenterDescription.Substring(i, 1))[0];

            // Each description character adds the first byte of its UTF-16 little-endian form,
            // which is its low byte, so characters above U+00FF lose their high byte; with 30
            // characters idx ends at 34.
            return bufRet;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}
