using System;
using System.Runtime.InteropServices;
namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Fixed GUID and AutoDual interface expose this class to COM clients, so reordering or
    /// removing public members changes the interface they bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
        Guid("AB390C4F-8892-4c0a-B34A-884CCA85A65B")]
    public class SystemLogF300AC
    {
        /* unit 0. turn on !
         * unit 1. add user
         * unit 2. modify user
         * unit 3. delete user
         * unit 4. add face
         * unit 5. modify face
         * unit 6. delete face
         * unit 7. log burst error
         * unit 8. photo log burst error
         * unit 9. system log burst error
         * unit 10.turn off
         * unit 11.ilegal alarm
         * unit 12.tamper operation 
         * unit 13.enter menu
         * unit 14.system setting clip
         * unit 15.set fixed 
         * unit 16.set PWD
         * unit 17.enroll card
         * unit 18.change PWD
         * unit 19.del PWD
         * unit 20.del card
         * unit 21.del all
         * unit 22.set time
         * unit 23. restore !
         * unit 24. del log!
         * unit 25.--------
         * unit 26.--------
         * unit 27.--------
         * unit 28.--------
         * unit 29.--------
         * unit 30.--------
         * unit 31.door lock open alarm
         * unit 32.ilegal open alarm
         * unit 33.------- 
         * unit 34.------- 
         * unit 35.enroll photo
         * unit 36.delete photo
         * unit 37.------
        */
        public enum SystemLogType
        {
            /// <summary>
            /// Values must match the device's numeric event codes; implicit members count up from
            /// the previous explicit one, so inserting a member shifts every later code.
            /// </summary>
            TurnOn = 0,
            UserAdded,
            UserModified,
            UserDeleted,
            FaceAdded,
            FaceModified,
            FaceDeleted,
            LogOverflewAndDeleted,
            PhotoLogOverflewAndDeleted,
            SystemLogOverflewAndDeleted,
            TurnOff,
            IlgAlarm,
            Tamper,
            EnterMenu,
            SettingChanged,
            /// <summary>
            /// Explicit values skip codes 15, 18 and 25-30, which have no member; such codes still
            /// cast to this type and print as plain numbers.
            /// </summary>
            SetPWD = 16,
            EnrollCard,
            DeletePWD = 19,
            DeleteCard,
            DeleteAll,
            SetTime,
            Restore,
            DelAllLog,
            /// <summary>
            /// Codes 31-32 and 35-36 are set explicitly because of the gaps before them.
            /// </summary>
            DoorOpenTimeoutAlarm = 31,
            IlgOpenAlarm,
            EnrollPhoto = 35,
            DeletePhoto
        }
        
        public long id{ get; set;}
        public long param1{ get; set;}
        public DateTime time{ get; set;}
        public SystemLogType type{ get; set;}

        public string ParamToStr()
        {
           return param1.ToString();
        }
        public string TypeToStr(SystemLogType t)
        {
            return t.ToString();
        }
        public override string ToString()
        {
            String str = "";
            // The time part uses the current culture's default DateTime format, so the text
            // differs between machines.
            str= String.Format("Id:{0} param1:{1} time:{2} type:{3}",id.ToString(),param1.ToString(),time.ToString(),type.ToString());
            return str;
        }
    }
}
