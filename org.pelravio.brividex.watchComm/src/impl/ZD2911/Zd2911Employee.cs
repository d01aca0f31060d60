/*
 * Holds one employee record for the ZD2911 device as properties. Two setters check their input:
 * Name rejects more than 12 characters, and Password is checked by Zd2911Util.isValidPassword. A
 * rejected value throws ArgumentException and leaves the previous value in place.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDual), Guid("A5413F80-5D97-499f-8272-8620C268C707")]
    public class Zd2911Employee
    {
        private ulong _employeeId;
        private string _name;
        private bool _enable;
        /// <summary>
        /// Start and end dates are stored as given, both defaulting to DateTime.MinValue; nothing
        /// here requires the start to precede the end.
        /// </summary>
        private DateTime _validEndDate;
        private DateTime _validStartDate;
        private ZD2911PrivilegeType _privilege;
        private string _password;
        /// <summary>
        /// Stored without any length or format check.
        /// </summary>
        private string _cardId;
        /// <summary>
        /// Null until assigned. The setter keeps the caller's list reference, so later changes to
        /// that list show through this property.
        /// </summary>
        private List<ZD2911FingerPrintType> _fingerPrintExisting;

        public ulong EmployeeId
        {
            get
            {
                return this._employeeId;
            }
            set
            {
                this._employeeId = value;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Null and empty names pass; only length is checked, so a 12-character name is
                // accepted and a 13-character one throws.
                if (!string.IsNullOrEmpty(value) && (value.Length > 12))
                {
                    throw new ArgumentException("Invalid argument name. Maximum size is 12 characters.");
                }
                this._name = value;
            }
        }

        public bool Enable
        {
            get
            {
                return this._enable;
            }
            set
            {
                this._enable = value;
            }
        }

        public DateTime ValidEndDate
        {
            get
            {
                return this._validEndDate;
            }
            set
            {
                this._validEndDate = value;
            }
        }

        public DateTime ValidStartDate
        {
            get
            {
                return this._validStartDate;
            }
            set
            {
                this._validStartDate = value;
            }
        }

        public ZD2911PrivilegeType Privilege
        {
            get
            {
                return this._privilege;
            }
            set
            {
                this._privilege = value;
            }
        }

        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                // Validation is left entirely to Zd2911Util.isValidPassword; this setter adds no
                // check of its own.
                if (!Zd2911Util.isValidPassword(value))
                {
                    throw new ArgumentException("Invalid argument password. Maximum size is 8 numbers.");
                }
                this._password = value;
            }
        }

        public string CardId
        {
            get
            {
                return this._cardId;
            }
            set
            {
                this._cardId = value;
            }
        }

        public List<ZD2911FingerPrintType> FingerPrintExisting
        {
            get
            {
                return this._fingerPrintExisting;
            }
            set
            {
                this._fingerPrintExisting = value;
            }
        }
    }
}
