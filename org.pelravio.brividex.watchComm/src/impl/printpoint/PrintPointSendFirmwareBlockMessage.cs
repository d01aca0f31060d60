/*
 * Builds a firmware upload block: two bytes for the block number, two bytes for the block length,
 * then the raw block bytes. The size is 4 plus the block length.
 */
using System;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.modem;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
  class PrintPointSendFirmwareBlockMessage : AbstractMessage
  {
    public const int FIXED_PART_MESSAGE_SIZE = 4;

    private int _blockNumber;
    private byte[] _block;

    public int BlockNumber
    {
      get { return this._blockNumber; }
      set { this._blockNumber = value; }
    }

    public byte[] Block
    {
      get { return this._block; }
      set { this._block = value; }
    }

    internal PrintPointSendFirmwareBlockMessage()
    {
    }

    public override byte[] GetData()
    {
      int byteIndex = 0;
      byte[] data = new byte[this.GetSize()];
      byte[] aux;
      string checkSize = "99";

      // Numero do bloco firmware
      aux = new byte[3];
      // The number gets a "99" prefix and is padded to six digits, e.g. block 12 gives 99000012.
      // Only elements 1 and 0 of its BCD conversion are written.
      aux = Util.Int64ToBCD(Int64.Parse(checkSize + this._blockNumber.ToString().PadLeft(6, char.Parse("0"))));
      data[byteIndex++] = aux[1];
      data[byteIndex++] = aux[0];

      // Tamanho do bloco
      aux = new byte[3];
      // The block length follows the same rule with eight digits, e.g. 512 bytes gives 9900000512.
      aux = Util.Int64ToBCD(Int64.Parse(checkSize + this._block.Length.ToString().PadLeft(8, char.Parse("0"))));
      data[byteIndex++] = aux[1];
      data[byteIndex++] = aux[0];

      // Bloco Firmware
      for (int i = 0; i < this._block.Length; i++)
      {
        data[byteIndex++] = this._block[i];
      }

      return data;
    }

    public override int GetSize()
    {
      // Block must be assigned before GetSize or GetData, since a null Block throws here.
      return FIXED_PART_MESSAGE_SIZE + this._block.Length;
    }

  }//class
}//namespace
