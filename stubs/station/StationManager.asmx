<%@ WebService Language="C#" Class="StationManager" %>
// Stands in for the station manager that StationManagerService reports to: keeps in memory what each station puts and answers the gets from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[SoapType(Namespace = StationManager.TypeNs)]
public class CncParamItem {
    public long No;
    public long Value;
}

[SoapType(Namespace = StationManager.TypeNs)]
public class CncState {
    public long[] Values;
}

[SoapType(Namespace = StationManager.TypeNs)]
public class CncTimerCounter {
    public int State;
    public int Setting;
    public int Value;
}

[SoapType(Namespace = StationManager.TypeNs)]
public class ControllerData {
    public string Name;
    public string Version;
}

[SoapType(Namespace = StationManager.TypeNs)]
public class Request {
    public string Name;
    public int Start;
    public int Length;
}

class Station {
    public ControllerData Info;
    public CncState State;
    public string[] PendingAlarm, HistoryAlarm;
    public Dictionary<int, long> ParamNo = new Dictionary<int, long>(), ParamValue = new Dictionary<int, long>(),
        SysData = new Dictionary<int, long>(), Register = new Dictionary<int, long>(), Registry = new Dictionary<int, long>();
    public Dictionary<int, int> IBits = new Dictionary<int, int>(), OBits = new Dictionary<int, int>(),
        CBits = new Dictionary<int, int>(), SBits = new Dictionary<int, int>(), ABits = new Dictionary<int, int>();
    public Dictionary<int, string> GlobalVars = new Dictionary<int, string>();
}

[WebService(Namespace = StationManager.Ns)]
[WebServiceBinding(Name = "StationManagerBinding", Namespace = StationManager.TypeNs)]
public class StationManager : WebService {
    public const string Ns = "http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting";
    public const string TypeNs = "http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0.1153.18882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull";

    static readonly Dictionary<string, Station> stations = new Dictionary<string, Station>();

    static Station Find(string station) {
        Station s;
        stations.TryGetValue(station ?? "", out s);
        return s;
    }

    static Station Put(string station) {
        Station s = Find(station);
        if (s == null)
            stations[station ?? ""] = s = new Station();
        return s;
    }

    static void Store<T>(Dictionary<int, T> table, int start, int length, T[] values) {
        for (int i = 0; i < length && values != null && i < values.Length; i++)
            table[start + i] = values[i];
    }

    static T[] Read<T>(Dictionary<int, T> table, int start, int length, T empty) {
        T[] result = new T[length];
        for (int i = 0; i < length; i++) {
            T v;
            result[i] = table.TryGetValue(start + i, out v) ? v : empty;
        }
        return result;
    }

    static T[] Range<T>(string station, int start, int length, Func<Station, Dictionary<int, T>> table, T empty) {
        lock (stations) {
            Station s = Find(station);
            return s == null ? new T[0] : Read(table(s), start, length, empty);
        }
    }

    static void PutRange<T>(string station, int start, int length, T[] values, Func<Station, Dictionary<int, T>> table) {
        lock (stations) Store(table(Put(station)), start, length, values);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerConnectionStatus", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public int get_ControllerConnectionStatus(string station) {
        lock (stations) return Find(station) == null ? 0 : 1;
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#getStationList", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public string[] getStationList() {
        lock (stations) return stations.Keys.OrderBy(k => k, StringComparer.Ordinal).ToArray();
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putControllerInfo", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putControllerInfo(string station, ControllerData MachineInfo) {
        lock (stations) Put(station).Info = MachineInfo;
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putCncState", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putCncState(string station, CncState state) {
        lock (stations) Put(station).State = state;
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putParamDataNo", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putParamDataNo(string station, int start, int length, long[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.ParamNo);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putParamDataValue", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putParamDataValue(string station, int start, int length, long[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.ParamValue);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putPendingAlarm", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putPendingAlarm(string station, string[] arrayValue) {
        lock (stations) Put(station).PendingAlarm = arrayValue;
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putHistoryAlarm", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putHistoryAlarm(string station, string[] arrayValue) {
        lock (stations) Put(station).HistoryAlarm = arrayValue;
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putSysData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putSysData(string station, int start, int length, long[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.SysData);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putGlobalVars", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putGlobalVars(string station, int start, int length, string[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.GlobalVars);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putIBitsData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putIBitsData(string station, int start, int length, int[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.IBits);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putOBitsData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putOBitsData(string station, int start, int length, int[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.OBits);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putCBitsData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putCBitsData(string station, int start, int length, int[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.CBits);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putSBitsData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putSBitsData(string station, int start, int length, int[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.SBits);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putABitsData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putABitsData(string station, int start, int length, int[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.ABits);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putRegisterData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putRegisterData(string station, int start, int length, long[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.Register);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#putRegistryData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    public void putRegistryData(string station, int start, int length, long[] arrayValue) {
        PutRange(station, start, length, arrayValue, s => s.Registry);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#getCncState", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public CncState getCncState(string station) {
        lock (stations) {
            Station s = Find(station);
            return s == null ? null : s.State;
        }
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#getPartCncState", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public long[] getPartCncState(string station, int Start, int Length) {
        lock (stations) {
            Station s = Find(station);
            if (s == null)
                return new long[0];
            long[] values = s.State == null || s.State.Values == null ? new long[0] : s.State.Values;
            long[] result = new long[Length];
            for (int i = 0; i < Length; i++)
                result[i] = Start + i >= 0 && Start + i < values.Length ? values[Start + i] : 0;
            return result;
        }
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#getRequestList", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public Request[] getRequestList(string station) {
        return new Request[0];
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_Controller_Info", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public ControllerData get_Controller_Info(string station) {
        lock (stations) {
            Station s = Find(station);
            return s == null ? null : s.Info;
        }
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerIBits", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public int[] get_ControllerIBits(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.IBits, 0);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerOBits", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public int[] get_ControllerOBits(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.OBits, 0);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerCBits", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public int[] get_ControllerCBits(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.CBits, 0);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerSBits", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public int[] get_ControllerSBits(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.SBits, 0);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerABits", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public int[] get_ControllerABits(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.ABits, 0);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerRegister", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public long[] get_ControllerRegister(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.Register, 0L);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerRegistry", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public long[] get_ControllerRegistry(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.Registry, 0L);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerTimer", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public CncTimerCounter[] get_ControllerTimer(string station, int Start, int Length) {
        return TimersOrCounters(station, Length);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerCounter", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public CncTimerCounter[] get_ControllerCounter(string station, int Start, int Length) {
        return TimersOrCounters(station, Length);
    }

    static CncTimerCounter[] TimersOrCounters(string station, int length) {
        lock (stations) {
            if (Find(station) == null)
                return new CncTimerCounter[0];
            CncTimerCounter[] result = new CncTimerCounter[length];
            for (int i = 0; i < length; i++)
                result[i] = new CncTimerCounter();
            return result;
        }
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerSysData", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public long[] get_ControllerSysData(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.SysData, 0L);
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerProgText", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public string[] get_ControllerProgText(string station, int LineNo, int PreCount, int NextCount) {
        return new string[0];
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerGlobalVars", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public string[] get_ControllerGlobalVars(string station, int Start, int Length) {
        return Range(station, Start, Length, s => s.GlobalVars, "");
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_PendingAlarm", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public string[] get_PendingAlarm(string station) {
        lock (stations) {
            Station s = Find(station);
            return s == null || s.PendingAlarm == null ? new string[0] : s.PendingAlarm;
        }
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_HistoryAlarm", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public string[] get_HistoryAlarm(string station) {
        lock (stations) {
            Station s = Find(station);
            return s == null || s.HistoryAlarm == null ? new string[0] : s.HistoryAlarm;
        }
    }

    [WebMethod]
    [SoapRpcMethod(Ns + "#get_ControllerParam", RequestNamespace = Ns, ResponseNamespace = Ns)]
    [return: SoapElement("return")]
    public CncParamItem[] get_ControllerParam(string station, int Start, int Length) {
        lock (stations) {
            Station s = Find(station);
            if (s == null)
                return new CncParamItem[0];
            long[] no = Read(s.ParamNo, Start, Length, 0L), value = Read(s.ParamValue, Start, Length, 0L);
            CncParamItem[] result = new CncParamItem[Length];
            for (int i = 0; i < Length; i++)
                result[i] = new CncParamItem { No = no[i], Value = value[i] };
            return result;
        }
    }
}
