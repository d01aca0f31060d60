/*
 * Holds one event record from a TimePointCV9814 device: its NSR and PIS as strings, the marking
 * date and time, and the event type. Each is a plain get/set property with no checks.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.impl.timepointCV9814 {
  /// <summary>
  /// AutoDual with a fixed Guid exposes these properties to COM clients through a dual interface.
  /// </summary>
  [Guid("DDFC483C-BD5F-4def-B3B0-8BDAFDBDACB8")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class TimePointCV9814EventRecords {
    private string _nsr;
    private DateTime _dateTimeMarkingPoint;
    private string _pis;
    private TipoPointCV9814EventRecordType _eventRecordType;

    public string NSR {
      set {
        this._nsr = value;
      }
      get {
        return this._nsr;
      }
    }

    public DateTime DateTimeMarkingPoint {
      set {
        this._dateTimeMarkingPoint = value;
      }
      get {
        return this._dateTimeMarkingPoint;
      }
    }

    public string Pis {
      set {
        this._pis = value;
      }
      get {
        return this._pis;
      }
    }

    public TipoPointCV9814EventRecordType EventRecordType {
      set {
        this._eventRecordType = value;
      }
      get {
        return this._eventRecordType;
      }
    }
  }

}
