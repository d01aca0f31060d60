using System;
using System.Text;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    #region Class org.pelravio.watchComm.business.TemplateF300AC

    /// <summary>
    /// Holds a raw template as bytes and exposes hex and text views of them for COM callers.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [Guid("B17D3D7B-C5BD-4ee6-8BD8-6D0950A31FF6")]
    public class TemplateF300AC
    {
        /// <summary>
        /// The raw data of the template.
        /// </summary>
        public byte[] data { get; set; }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="value">byte[] data to set on the template.</param>
        public void SetData(object value)
        {
            // The cast throws InvalidCastException when value is not a byte array; a null value is
            // stored as null.
            this.data = (byte[])value;
        }

        /// <summary>
        /// Returns a string representation of the template.
        /// </summary>
        /// <returns>String with the template data.</returns>
        public override string ToString()
        {
            String buf = "";

            StringBuilder sb = new StringBuilder();
            // The loop covers every byte of data, so the whole template is included in
            // the hex text; a null data throws here rather than with NotSupportedException.
            for (int i = 0; i < this.data.Length; i++)
                sb.AppendFormat("{0:X2}", this.data[i]);

            buf = sb.ToString();

            return buf;
        }

        /// <summary>
        /// Returns a text string of the template.
        /// </summary>
        /// <returns>String with the template data decoded with the default encoding.</returns>
        public String ToStringAscii()
        {
            if (this.data == null)
                throw new NotSupportedException();

            // Decodes with the process default code page, so the text depends on the machine's
            // regional settings.
            return ASCIIEncoding.Default.GetString(this.data);
        }
    }
    #endregion
}
