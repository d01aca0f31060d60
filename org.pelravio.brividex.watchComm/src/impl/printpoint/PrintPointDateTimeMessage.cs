/*
 * Builds the message that sets a device's date and time. It has seven BCD bytes: day, month, two
 * year bytes, hour, minute and second. For PrintPointIII and REPC, eleven CPF characters follow,
 * giving 18 bytes. UsesResponsibleCPF decides the layout for both GetSize and GetData, so the
 * buffer and what fills it stay in step.
 */
using System;
using System.Text;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
  class PrintPointDateTimeMessage : AbstractMessage
  {
    private const int DATE_TIME_MESSAGE_SIZE = 7;
    private const int PRINTPOINTIII_MESSAGE_SIZE = 18;

    private DateTime _date;
    private string _responsibleCPF;
    private WatchProtocolType _protocolType;

    public PrintPointDateTimeMessage(WatchProtocolType protocolType)
      : base(MessageType.SetDateAndDST)
    {
      this._protocolType = protocolType;
    }

    public DateTime Date
    {
      get { return this._date; }
      set { this._date = value; }
    }

    public string ResponsibleCPF
    {
      get { return this._responsibleCPF; }
      set { this._responsibleCPF = value; }
    }

    public override string ToString()
    {
      string text = "Date Time Message";
      text = text + "\nDate and Time: " + this._date.ToString();
      return text;
    }

    public override byte[] GetData()
    {
      byte[] data = new byte[this.GetSize()];
      int byteIndex = 0;

      // Data e hora
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Day)[0];
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Month)[0];
      // The year takes two BCD bytes, element 1 and then element 0 of Int64ToBCD's result.
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Year)[1];
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Year)[0];
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Hour)[0];
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Minute)[0];
      data[byteIndex++] = Util.Int64ToBCD(this.Date.Second)[0];

      // CPF do responsável
      if (this.UsesResponsibleCPF())
      {
        // The padded CPF replaces the stored value. It must be non-null and at most 11 characters,
        // since 7 + 11 fills the 18-byte buffer exactly.
        this._responsibleCPF = this._responsibleCPF.PadLeft(11, '0');
        for (int i = 0; i < this._responsibleCPF.Length; i++)
        {
          // For each character, the first byte of its UTF-16 little-endian encoding is kept, which
          // for digits is their single-byte character code.
          data[byteIndex++] = Encoding.Unicode.GetBytes(this._responsibleCPF.Substring(i, 1))[0];
        }
      }

      return data;
    }

    public override int GetSize()
    {
      if (this.UsesResponsibleCPF())
        return PRINTPOINTIII_MESSAGE_SIZE;

      return DATE_TIME_MESSAGE_SIZE;
    }

    private bool UsesResponsibleCPF()
    {
      return this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC;
    }
  }//class
}//namespace
