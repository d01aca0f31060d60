using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("2FD1BCAF-8633-4286-B9F0-BB66EF3A5431")]
    public class FaceLogRecordF300AC
    {
        /// <summary>
        /// Verification status
        /// </summary>
        public enum VerificationStatus
        {
            /// <summary>
            /// Flag values that can be combined, so a status may hold several bits at once. A
            /// status equal to a combination such as 0x05 prints as FaceAndCard through ToString.
            /// </summary>
            Failed = 0,//0000 0000
            Face = 0x01, //0000 0001
            GuestCard = 0x02, //0000 0010
            UserCard = 0x04, //0000 0100
            Pin = 0x08, //0000 1000
            NortaVex = 0x10, //0001 0000
            Server = 0x20, //0010 0000
            // combinations
            FaceAndCard = Face | UserCard, //0000 0101
            FaceAndPin = Face | Pin, //0000 1001
            FaceAndCardAndPin = Face | UserCard | Pin //0000 1101
        };

        /// <summary>
        /// Log sequence number. 0,1,2,3.The biggest one is the latest. 
        /// The next number is 0 when the value is 3 Or before 
        /// the value is 3.Overwrite old record when memory full.
        /// </summary>
        public long IdLog
        {
            get;
            set;
        }
        
        /// <summary>
        /// User id is 0 when you use master card to verify.
        /// </summary>
        private Nullable<long> _idPerson;
        /// <summary>
        /// The setter also keeps IdPersonVb6 in step, writing "0" when the value is null. Setting
        /// IdPersonVb6 directly does not update this property.
        /// </summary>
        public Nullable<long> IdPerson
        {
            get
            {   
                return _idPerson;
            }
            set
            {
                if (!value.HasValue)
                {
                    this.IdPersonVb6 = "0";
                }
                else
                {
                    this.IdPersonVb6 = value.Value.ToString();
                }
                _idPerson = value;
            }
        }

        /// <summary>
        /// String copy of IdPerson that only the IdPerson setter fills in.
        /// </summary>
        public String IdPersonVb6
        {
            get;
            set;
        }

        /// <summary>
        ///  Verification status of Success or Failed and the way to verify the user.
        /// </summary>
        public VerificationStatus status
        {
            get;
            set;
        }


        public DateTime DateTimeRecord
        {
            get;
            set;
        }

        /// <summary>
        /// Bool true if have photo, false if not have photo
        /// </summary>
        public Boolean PhotoCaptured
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the enum name. A combination of flags with no named member prints as the flag
        /// names joined by commas, or as a number.
        /// </summary>
        public string statusToStr(VerificationStatus s)
        {
            return s.ToString();
        }

        public override string ToString()
        {
            string re = String.Format("IdLog:{0}\tIdPerson:{1}\tStatus:{2}\tExistPhoto:{3}" +
                    "\tDateTime:{4} ", this.IdLog, this.IdPerson, this.status, this.PhotoCaptured, 
                    this.DateTimeRecord);
            return re;
        }
    }
}
