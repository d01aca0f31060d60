/*
 * Holds one card record as a plain COM-visible data object: a code, name, document and password, a
 * few byte-sized settings, a Jornada value, six access counters, a master flag, a template
 * collection, a NortaVex value and a retain-in-safe flag. Every property is a bare get/set pair
 * over its own field, with no checks or conversions, so a reader gets back exactly what a caller
 * assigned. No member depends on another, so the properties may be set in any order.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// The fixed Guid keeps the COM class id stable. AutoDual generates a dual interface from the
    /// public members, so adding, removing or reordering public properties changes the interface
    /// that COM clients bind to.
    /// </summary>
    [Guid("4EA399E7-3A75-47d2-9166-F594FC97DB03")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Card
    {
        private String code;
        public String Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        private byte dummy;
        public byte Dummy
        {
            get
            {
                return dummy;
            }
            set
            {
                dummy = value;
            }
        }

        private byte _message;
        public byte Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        private byte _way;
        public byte Way
        {
            get
            {
                return _way;
            }
            set
            {
                _way = value;
            }
        }

        private short jornada;
        public short Jornada
        {
            get
            {
                return jornada;
            }
            set
            {
                jornada = value;
            }
        }

        /// <summary>
        /// Six independent byte counters. Because this is a struct, CounterAccess returns a copy on
        /// every get, so changing a field of that result leaves the card unchanged; change a copy
        /// and assign it back through the setter.
        /// </summary>
        public struct TypeCounter_Access
        {
            public byte Counter_Access1;
            public byte Counter_Access2;
            public byte Counter_Access3;
            public byte Counter_Access4;
            public byte Counter_Access5;
            public byte Counter_Access6;
        }

        private TypeCounter_Access _counter_access;
        public TypeCounter_Access CounterAccess
        {
            get
            {
                return _counter_access;
            }
            set
            {
                _counter_access = value;
            }
        }

        /// <summary>
        /// Stored as an int, so a password with leading zeros, such as 0042, reads back as 42.
        /// </summary>
        private int password;
        public int PassWord
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        /// <summary>
        /// Created together with the card, so Template is non-null unless a caller assigns null to
        /// it.
        /// </summary>
        private TemplateCollection template = new TemplateCollection();
        public TemplateCollection Template
        {
            get
            {
                return template;
            }
            set
            {
                template = value;
            }
        }

        private Boolean isMaster;
        public Boolean IsMaster
        {
            get
            {
                return isMaster;
            }
            set
            {
                isMaster = value;
            }
        }

        private String name;
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private TypeNortaVex nortaVex;
        public TypeNortaVex NortaVex
        {
            get
            {
                return nortaVex;
            }
            set
            {
                nortaVex = value;
            }
        }

        private String document;
        public String Document
        {
            get
            {
                return document;
            }
            set
            {
                document = value;
            }
        }

        private Boolean retainInSafe = false;
        public Boolean RetainInSafe {
            get {
                return retainInSafe;
            }
            set {
                retainInSafe = value;
            }
        }
    }
}
