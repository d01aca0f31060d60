/*
 * Holds one access record read from a FaceHanvon device as a COM-visible object: employee id, work
 * code, status, the date and time of the mark, and the places the mark came from. Its only logic
 * is SetCardsrcFromStr, which maps the Cardsrc column text to a FaceHanvonMarkingPointType and
 * appends it to MarkingPointType, so the list grows by one entry per successful call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// The fixed Guid and the AutoDual class interface give COM clients a stable class identity and
    /// a dual interface built from the public members.
    /// </summary>
    [Guid("8A2E8DEE-EFFD-4F48-A31D-260D1193024E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaceHanvonLogRecord
    {
        private DateTime _dateTimeMarkingPoint;
        /// <summary>
        /// The list is created with the object, so SetCardsrcFromStr can Add without a null check;
        /// if the setter is given null, the next Add throws.
        /// </summary>
        private List<FaceHanvonMarkingPointType> _markingPointType = new List<FaceHanvonMarkingPointType>();
        private string _employeeId;
        private string _workcode;
        private int _status;

        /// <summary>
        /// Procesa registros de acceso para obtener el lugar de marcaje segun el valor
        /// obtenido en el la columna Cardsrc de la marcacion.
        /// </summary>
        /// <param name="value">Valor del campo Cardsrc de la marcacion</param>
        internal void SetCardsrcFromStr(string value)
        {
            try
            {
                // The match is exact and case-sensitive, so "From_Check" or " from_check" ends in
                // the exception below; a null value throws before any branch because Equals is
                // called on it.
                if (value.Equals("from_check"))
                {
                    // Appends rather than replaces, so two calls with "from_check" leave two
                    // FromCheck entries in the list.
                    MarkingPointType.Add(FaceHanvonMarkingPointType.FromCheck);
                }
                else if (value.Equals("from_door"))
                {
                    MarkingPointType.Add(FaceHanvonMarkingPointType.FromDoor);
                }
                else
                {
                    throw new Exception("Invalid value for MarkingPointType field.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string Workcode
        {
            get { return _workcode; }
            set { _workcode = value; }
        }
        public string EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }
        /// <summary>
        /// Devuelve la marcacion representada en un formato DateTime.
        /// </summary>
        public DateTime DateTimeMarkingPoint
        {
            get { return _dateTimeMarkingPoint; }
            set { _dateTimeMarkingPoint = value; }
        }
        public List<FaceHanvonMarkingPointType> MarkingPointType
        {
            get { return _markingPointType; }
            set { _markingPointType = value; }
        }
    }
}
