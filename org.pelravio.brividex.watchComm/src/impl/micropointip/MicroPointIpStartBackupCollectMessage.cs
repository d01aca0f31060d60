/*
 * Builds the payload that starts a backup collection, using the start date as ddMMyy when
 * collecting by date and a fixed first-block string otherwise. GetSize rebuilds the payload to
 * measure it.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip {
  class MicroPointIpStartBackupCollectMessage : GenericStartBackupCollectMessage {
    private const string STRING_FIRST_BLOCK = "000000";

    public override byte[] GetData() {
      string hexMessage;

      if (this._genericStartBackupCollectType == GenericStartBackupCollectType.ByDate)
        hexMessage = this._startDate.ToString("ddMMyy");
      else
        hexMessage = STRING_FIRST_BLOCK;

      return Util.StringToByteArray(hexMessage);
    }

    public override int GetSize() {
      return GetData().Length;
    }
  }
}
