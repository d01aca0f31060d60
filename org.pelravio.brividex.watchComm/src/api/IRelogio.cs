using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    /// <summary>
    /// Exposed to COM as a dispatch-only interface, so clients call its members late-bound through
    /// IDispatch; registered clients depend on this Guid, so changing it breaks them.
    /// </summary>
    [Guid("7BD20046-DF8C-44A6-8F6B-687FAA26FA71")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
   
    public interface IRelogio
    {
      
        /// <summary>
        /// Each DispId must stay unique and unchanged, because late-bound callers invoke members by
        /// these numbers rather than by name.
        /// </summary>
        [DispId(1)]
        bool setListaBrancaPorIP(string path, string name, string ip, String id);
        [DispId(2)]
        bool setListaBrancaPorDriver(string pathIn, string nameIn,string pathOut, string nameOut);
        [DispId(3)]
        bool setListaNegraPorIP(string path, string name, string ip, String id);
        [DispId(4)]
        bool setListaNegraPorDriver(string pathIn, string nameIn, string pathOut, string nameOut);
        [DispId(5)]
        bool setDataHora(string ip, string datahora,string id);
        [DispId(6)]
        bool coletaPorIP(string ip,string path, string name, String id);
        /// <summary>
        /// Like the other Driver members, this takes separate path and name pairs for input and
        /// output.
        /// </summary>
        [DispId(7)]
        bool coletaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut);
       


    }
}
