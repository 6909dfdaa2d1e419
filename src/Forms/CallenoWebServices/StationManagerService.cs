namespace Calleno.OpenCNC.Forms.CallenoWebServices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StationManagerBinding", Namespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1" +
        ".0.1153.18882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CncParamItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CncTimerCounter))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Request))]
    public class StationManagerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback get_ControllerConnectionStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStationListOperationCompleted;
        
        private System.Threading.SendOrPostCallback putControllerInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback putCncStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback putParamDataNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback putParamDataValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback putPendingAlarmOperationCompleted;
        
        private System.Threading.SendOrPostCallback putHistoryAlarmOperationCompleted;
        
        private System.Threading.SendOrPostCallback putSysDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putGlobalVarsOperationCompleted;
        
        private System.Threading.SendOrPostCallback putIBitsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putOBitsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putCBitsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putSBitsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putABitsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putRegisterDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback putRegistryDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCncStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPartCncStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRequestListOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_Controller_InfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerIBitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerOBitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerCBitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerSBitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerABitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerRegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerRegistryOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerTimerOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerCounterOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerSysDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerProgTextOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerGlobalVarsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_PendingAlarmOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_HistoryAlarmOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_ControllerParamOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public StationManagerService() {
            this.Url = global::Calleno.OpenCNC.Forms.Properties.Settings.Default.Calleno_OpenCNC_CallenoWebServices_StationManagerService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event get_ControllerConnectionStatusCompletedEventHandler get_ControllerConnectionStatusCompleted;
        
        public event getStationListCompletedEventHandler getStationListCompleted;
        
        public event putControllerInfoCompletedEventHandler putControllerInfoCompleted;
        
        public event putCncStateCompletedEventHandler putCncStateCompleted;
        
        public event putParamDataNoCompletedEventHandler putParamDataNoCompleted;
        
        public event putParamDataValueCompletedEventHandler putParamDataValueCompleted;
        
        public event putPendingAlarmCompletedEventHandler putPendingAlarmCompleted;
        
        public event putHistoryAlarmCompletedEventHandler putHistoryAlarmCompleted;
        
        public event putSysDataCompletedEventHandler putSysDataCompleted;
        
        public event putGlobalVarsCompletedEventHandler putGlobalVarsCompleted;
        
        public event putIBitsDataCompletedEventHandler putIBitsDataCompleted;
        
        public event putOBitsDataCompletedEventHandler putOBitsDataCompleted;
        
        public event putCBitsDataCompletedEventHandler putCBitsDataCompleted;
        
        public event putSBitsDataCompletedEventHandler putSBitsDataCompleted;
        
        public event putABitsDataCompletedEventHandler putABitsDataCompleted;
        
        public event putRegisterDataCompletedEventHandler putRegisterDataCompleted;
        
        public event putRegistryDataCompletedEventHandler putRegistryDataCompleted;
        
        public event getCncStateCompletedEventHandler getCncStateCompleted;
        
        public event getPartCncStateCompletedEventHandler getPartCncStateCompleted;
        
        public event getRequestListCompletedEventHandler getRequestListCompleted;
        
        public event get_Controller_InfoCompletedEventHandler get_Controller_InfoCompleted;
        
        public event get_ControllerIBitsCompletedEventHandler get_ControllerIBitsCompleted;
        
        public event get_ControllerOBitsCompletedEventHandler get_ControllerOBitsCompleted;
        
        public event get_ControllerCBitsCompletedEventHandler get_ControllerCBitsCompleted;
        
        public event get_ControllerSBitsCompletedEventHandler get_ControllerSBitsCompleted;
        
        public event get_ControllerABitsCompletedEventHandler get_ControllerABitsCompleted;
        
        public event get_ControllerRegisterCompletedEventHandler get_ControllerRegisterCompleted;
        
        public event get_ControllerRegistryCompletedEventHandler get_ControllerRegistryCompleted;
        
        public event get_ControllerTimerCompletedEventHandler get_ControllerTimerCompleted;
        
        public event get_ControllerCounterCompletedEventHandler get_ControllerCounterCompleted;
        
        public event get_ControllerSysDataCompletedEventHandler get_ControllerSysDataCompleted;
        
        public event get_ControllerProgTextCompletedEventHandler get_ControllerProgTextCompleted;
        
        public event get_ControllerGlobalVarsCompletedEventHandler get_ControllerGlobalVarsCompleted;
        
        public event get_PendingAlarmCompletedEventHandler get_PendingAlarmCompleted;
        
        public event get_HistoryAlarmCompletedEventHandler get_HistoryAlarmCompleted;
        
        public event get_ControllerParamCompletedEventHandler get_ControllerParamCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Con" +
            "trollerConnectionStatus", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int get_ControllerConnectionStatus(string station) {
            object[] results = this.Invoke("get_ControllerConnectionStatus", new object[] {
                        station});
            return ((int)(results[0]));
        }
        
        public void get_ControllerConnectionStatusAsync(string station) {
            this.get_ControllerConnectionStatusAsync(station, null);
        }
        
        public void get_ControllerConnectionStatusAsync(string station, object userState) {
            if ((this.get_ControllerConnectionStatusOperationCompleted == null)) {
                this.get_ControllerConnectionStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerConnectionStatusOperationCompleted);
            }
            this.InvokeAsync("get_ControllerConnectionStatus", new object[] {
                        station}, this.get_ControllerConnectionStatusOperationCompleted, userState);
        }
        
        private void Onget_ControllerConnectionStatusOperationCompleted(object arg) {
            if ((this.get_ControllerConnectionStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerConnectionStatusCompleted(this, new get_ControllerConnectionStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getSt" +
            "ationList", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] getStationList() {
            object[] results = this.Invoke("getStationList", new object[0]);
            return ((string[])(results[0]));
        }
        
        public void getStationListAsync() {
            this.getStationListAsync(null);
        }
        
        public void getStationListAsync(object userState) {
            if ((this.getStationListOperationCompleted == null)) {
                this.getStationListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStationListOperationCompleted);
            }
            this.InvokeAsync("getStationList", new object[0], this.getStationListOperationCompleted, userState);
        }
        
        private void OngetStationListOperationCompleted(object arg) {
            if ((this.getStationListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStationListCompleted(this, new getStationListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putCon" +
            "trollerInfo", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putControllerInfo(string station, ControllerData MachineInfo) {
            this.Invoke("putControllerInfo", new object[] {
                        station,
                        MachineInfo});
        }
        
        public void putControllerInfoAsync(string station, ControllerData MachineInfo) {
            this.putControllerInfoAsync(station, MachineInfo, null);
        }
        
        public void putControllerInfoAsync(string station, ControllerData MachineInfo, object userState) {
            if ((this.putControllerInfoOperationCompleted == null)) {
                this.putControllerInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputControllerInfoOperationCompleted);
            }
            this.InvokeAsync("putControllerInfo", new object[] {
                        station,
                        MachineInfo}, this.putControllerInfoOperationCompleted, userState);
        }
        
        private void OnputControllerInfoOperationCompleted(object arg) {
            if ((this.putControllerInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putControllerInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putCnc" +
            "State", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putCncState(string station, CncState state) {
            this.Invoke("putCncState", new object[] {
                        station,
                        state});
        }
        
        public void putCncStateAsync(string station, CncState state) {
            this.putCncStateAsync(station, state, null);
        }
        
        public void putCncStateAsync(string station, CncState state, object userState) {
            if ((this.putCncStateOperationCompleted == null)) {
                this.putCncStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputCncStateOperationCompleted);
            }
            this.InvokeAsync("putCncState", new object[] {
                        station,
                        state}, this.putCncStateOperationCompleted, userState);
        }
        
        private void OnputCncStateOperationCompleted(object arg) {
            if ((this.putCncStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putCncStateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putPar" +
            "amDataNo", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putParamDataNo(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putParamDataNo", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putParamDataNoAsync(string station, int start, int length, long[] arrayValue) {
            this.putParamDataNoAsync(station, start, length, arrayValue, null);
        }
        
        public void putParamDataNoAsync(string station, int start, int length, long[] arrayValue, object userState) {
            if ((this.putParamDataNoOperationCompleted == null)) {
                this.putParamDataNoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputParamDataNoOperationCompleted);
            }
            this.InvokeAsync("putParamDataNo", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putParamDataNoOperationCompleted, userState);
        }
        
        private void OnputParamDataNoOperationCompleted(object arg) {
            if ((this.putParamDataNoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putParamDataNoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putPar" +
            "amDataValue", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putParamDataValue(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putParamDataValue", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putParamDataValueAsync(string station, int start, int length, long[] arrayValue) {
            this.putParamDataValueAsync(station, start, length, arrayValue, null);
        }
        
        public void putParamDataValueAsync(string station, int start, int length, long[] arrayValue, object userState) {
            if ((this.putParamDataValueOperationCompleted == null)) {
                this.putParamDataValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputParamDataValueOperationCompleted);
            }
            this.InvokeAsync("putParamDataValue", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putParamDataValueOperationCompleted, userState);
        }
        
        private void OnputParamDataValueOperationCompleted(object arg) {
            if ((this.putParamDataValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putParamDataValueCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putPen" +
            "dingAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putPendingAlarm(string station, string[] arrayValue) {
            this.Invoke("putPendingAlarm", new object[] {
                        station,
                        arrayValue});
        }
        
        public void putPendingAlarmAsync(string station, string[] arrayValue) {
            this.putPendingAlarmAsync(station, arrayValue, null);
        }
        
        public void putPendingAlarmAsync(string station, string[] arrayValue, object userState) {
            if ((this.putPendingAlarmOperationCompleted == null)) {
                this.putPendingAlarmOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputPendingAlarmOperationCompleted);
            }
            this.InvokeAsync("putPendingAlarm", new object[] {
                        station,
                        arrayValue}, this.putPendingAlarmOperationCompleted, userState);
        }
        
        private void OnputPendingAlarmOperationCompleted(object arg) {
            if ((this.putPendingAlarmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putPendingAlarmCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putHis" +
            "toryAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putHistoryAlarm(string station, string[] arrayValue) {
            this.Invoke("putHistoryAlarm", new object[] {
                        station,
                        arrayValue});
        }
        
        public void putHistoryAlarmAsync(string station, string[] arrayValue) {
            this.putHistoryAlarmAsync(station, arrayValue, null);
        }
        
        public void putHistoryAlarmAsync(string station, string[] arrayValue, object userState) {
            if ((this.putHistoryAlarmOperationCompleted == null)) {
                this.putHistoryAlarmOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputHistoryAlarmOperationCompleted);
            }
            this.InvokeAsync("putHistoryAlarm", new object[] {
                        station,
                        arrayValue}, this.putHistoryAlarmOperationCompleted, userState);
        }
        
        private void OnputHistoryAlarmOperationCompleted(object arg) {
            if ((this.putHistoryAlarmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putHistoryAlarmCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putSys" +
            "Data", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putSysData(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putSysData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putSysDataAsync(string station, int start, int length, long[] arrayValue) {
            this.putSysDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putSysDataAsync(string station, int start, int length, long[] arrayValue, object userState) {
            if ((this.putSysDataOperationCompleted == null)) {
                this.putSysDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputSysDataOperationCompleted);
            }
            this.InvokeAsync("putSysData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putSysDataOperationCompleted, userState);
        }
        
        private void OnputSysDataOperationCompleted(object arg) {
            if ((this.putSysDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putSysDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putGlo" +
            "balVars", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putGlobalVars(string station, int start, int length, string[] arrayValue) {
            this.Invoke("putGlobalVars", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putGlobalVarsAsync(string station, int start, int length, string[] arrayValue) {
            this.putGlobalVarsAsync(station, start, length, arrayValue, null);
        }
        
        public void putGlobalVarsAsync(string station, int start, int length, string[] arrayValue, object userState) {
            if ((this.putGlobalVarsOperationCompleted == null)) {
                this.putGlobalVarsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputGlobalVarsOperationCompleted);
            }
            this.InvokeAsync("putGlobalVars", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putGlobalVarsOperationCompleted, userState);
        }
        
        private void OnputGlobalVarsOperationCompleted(object arg) {
            if ((this.putGlobalVarsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putGlobalVarsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putIBi" +
            "tsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putIBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putIBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putIBitsDataAsync(string station, int start, int length, int[] arrayValue) {
            this.putIBitsDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putIBitsDataAsync(string station, int start, int length, int[] arrayValue, object userState) {
            if ((this.putIBitsDataOperationCompleted == null)) {
                this.putIBitsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputIBitsDataOperationCompleted);
            }
            this.InvokeAsync("putIBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putIBitsDataOperationCompleted, userState);
        }
        
        private void OnputIBitsDataOperationCompleted(object arg) {
            if ((this.putIBitsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putIBitsDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putOBi" +
            "tsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putOBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putOBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putOBitsDataAsync(string station, int start, int length, int[] arrayValue) {
            this.putOBitsDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putOBitsDataAsync(string station, int start, int length, int[] arrayValue, object userState) {
            if ((this.putOBitsDataOperationCompleted == null)) {
                this.putOBitsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputOBitsDataOperationCompleted);
            }
            this.InvokeAsync("putOBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putOBitsDataOperationCompleted, userState);
        }
        
        private void OnputOBitsDataOperationCompleted(object arg) {
            if ((this.putOBitsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putOBitsDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putCBi" +
            "tsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putCBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putCBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putCBitsDataAsync(string station, int start, int length, int[] arrayValue) {
            this.putCBitsDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putCBitsDataAsync(string station, int start, int length, int[] arrayValue, object userState) {
            if ((this.putCBitsDataOperationCompleted == null)) {
                this.putCBitsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputCBitsDataOperationCompleted);
            }
            this.InvokeAsync("putCBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putCBitsDataOperationCompleted, userState);
        }
        
        private void OnputCBitsDataOperationCompleted(object arg) {
            if ((this.putCBitsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putCBitsDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putSBi" +
            "tsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putSBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putSBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putSBitsDataAsync(string station, int start, int length, int[] arrayValue) {
            this.putSBitsDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putSBitsDataAsync(string station, int start, int length, int[] arrayValue, object userState) {
            if ((this.putSBitsDataOperationCompleted == null)) {
                this.putSBitsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputSBitsDataOperationCompleted);
            }
            this.InvokeAsync("putSBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putSBitsDataOperationCompleted, userState);
        }
        
        private void OnputSBitsDataOperationCompleted(object arg) {
            if ((this.putSBitsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putSBitsDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putABi" +
            "tsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putABitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putABitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putABitsDataAsync(string station, int start, int length, int[] arrayValue) {
            this.putABitsDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putABitsDataAsync(string station, int start, int length, int[] arrayValue, object userState) {
            if ((this.putABitsDataOperationCompleted == null)) {
                this.putABitsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputABitsDataOperationCompleted);
            }
            this.InvokeAsync("putABitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putABitsDataOperationCompleted, userState);
        }
        
        private void OnputABitsDataOperationCompleted(object arg) {
            if ((this.putABitsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putABitsDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putReg" +
            "isterData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putRegisterData(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putRegisterData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putRegisterDataAsync(string station, int start, int length, long[] arrayValue) {
            this.putRegisterDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putRegisterDataAsync(string station, int start, int length, long[] arrayValue, object userState) {
            if ((this.putRegisterDataOperationCompleted == null)) {
                this.putRegisterDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputRegisterDataOperationCompleted);
            }
            this.InvokeAsync("putRegisterData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putRegisterDataOperationCompleted, userState);
        }
        
        private void OnputRegisterDataOperationCompleted(object arg) {
            if ((this.putRegisterDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putRegisterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putReg" +
            "istryData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putRegistryData(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putRegistryData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        public void putRegistryDataAsync(string station, int start, int length, long[] arrayValue) {
            this.putRegistryDataAsync(station, start, length, arrayValue, null);
        }
        
        public void putRegistryDataAsync(string station, int start, int length, long[] arrayValue, object userState) {
            if ((this.putRegistryDataOperationCompleted == null)) {
                this.putRegistryDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnputRegistryDataOperationCompleted);
            }
            this.InvokeAsync("putRegistryData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, this.putRegistryDataOperationCompleted, userState);
        }
        
        private void OnputRegistryDataOperationCompleted(object arg) {
            if ((this.putRegistryDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.putRegistryDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getCnc" +
            "State", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncState getCncState(string station) {
            object[] results = this.Invoke("getCncState", new object[] {
                        station});
            return ((CncState)(results[0]));
        }
        
        public void getCncStateAsync(string station) {
            this.getCncStateAsync(station, null);
        }
        
        public void getCncStateAsync(string station, object userState) {
            if ((this.getCncStateOperationCompleted == null)) {
                this.getCncStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCncStateOperationCompleted);
            }
            this.InvokeAsync("getCncState", new object[] {
                        station}, this.getCncStateOperationCompleted, userState);
        }
        
        private void OngetCncStateOperationCompleted(object arg) {
            if ((this.getCncStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCncStateCompleted(this, new getCncStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getPar" +
            "tCncState", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] getPartCncState(string station, int Start, int Length) {
            object[] results = this.Invoke("getPartCncState", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }
        
        public void getPartCncStateAsync(string station, int Start, int Length) {
            this.getPartCncStateAsync(station, Start, Length, null);
        }
        
        public void getPartCncStateAsync(string station, int Start, int Length, object userState) {
            if ((this.getPartCncStateOperationCompleted == null)) {
                this.getPartCncStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPartCncStateOperationCompleted);
            }
            this.InvokeAsync("getPartCncState", new object[] {
                        station,
                        Start,
                        Length}, this.getPartCncStateOperationCompleted, userState);
        }
        
        private void OngetPartCncStateOperationCompleted(object arg) {
            if ((this.getPartCncStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPartCncStateCompleted(this, new getPartCncStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getReq" +
            "uestList", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Request[] getRequestList(string station) {
            object[] results = this.Invoke("getRequestList", new object[] {
                        station});
            return ((Request[])(results[0]));
        }
        
        public void getRequestListAsync(string station) {
            this.getRequestListAsync(station, null);
        }
        
        public void getRequestListAsync(string station, object userState) {
            if ((this.getRequestListOperationCompleted == null)) {
                this.getRequestListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRequestListOperationCompleted);
            }
            this.InvokeAsync("getRequestList", new object[] {
                        station}, this.getRequestListOperationCompleted, userState);
        }
        
        private void OngetRequestListOperationCompleted(object arg) {
            if ((this.getRequestListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRequestListCompleted(this, new getRequestListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntroller_Info", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public ControllerData get_Controller_Info(string station) {
            object[] results = this.Invoke("get_Controller_Info", new object[] {
                        station});
            return ((ControllerData)(results[0]));
        }
        
        public void get_Controller_InfoAsync(string station) {
            this.get_Controller_InfoAsync(station, null);
        }
        
        public void get_Controller_InfoAsync(string station, object userState) {
            if ((this.get_Controller_InfoOperationCompleted == null)) {
                this.get_Controller_InfoOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_Controller_InfoOperationCompleted);
            }
            this.InvokeAsync("get_Controller_Info", new object[] {
                        station}, this.get_Controller_InfoOperationCompleted, userState);
        }
        
        private void Onget_Controller_InfoOperationCompleted(object arg) {
            if ((this.get_Controller_InfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_Controller_InfoCompleted(this, new get_Controller_InfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerIBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerIBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerIBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        public void get_ControllerIBitsAsync(string station, int Start, int Length) {
            this.get_ControllerIBitsAsync(station, Start, Length, null);
        }
        
        public void get_ControllerIBitsAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerIBitsOperationCompleted == null)) {
                this.get_ControllerIBitsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerIBitsOperationCompleted);
            }
            this.InvokeAsync("get_ControllerIBits", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerIBitsOperationCompleted, userState);
        }
        
        private void Onget_ControllerIBitsOperationCompleted(object arg) {
            if ((this.get_ControllerIBitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerIBitsCompleted(this, new get_ControllerIBitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerOBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerOBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerOBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        public void get_ControllerOBitsAsync(string station, int Start, int Length) {
            this.get_ControllerOBitsAsync(station, Start, Length, null);
        }
        
        public void get_ControllerOBitsAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerOBitsOperationCompleted == null)) {
                this.get_ControllerOBitsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerOBitsOperationCompleted);
            }
            this.InvokeAsync("get_ControllerOBits", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerOBitsOperationCompleted, userState);
        }
        
        private void Onget_ControllerOBitsOperationCompleted(object arg) {
            if ((this.get_ControllerOBitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerOBitsCompleted(this, new get_ControllerOBitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerCBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerCBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerCBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        public void get_ControllerCBitsAsync(string station, int Start, int Length) {
            this.get_ControllerCBitsAsync(station, Start, Length, null);
        }
        
        public void get_ControllerCBitsAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerCBitsOperationCompleted == null)) {
                this.get_ControllerCBitsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerCBitsOperationCompleted);
            }
            this.InvokeAsync("get_ControllerCBits", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerCBitsOperationCompleted, userState);
        }
        
        private void Onget_ControllerCBitsOperationCompleted(object arg) {
            if ((this.get_ControllerCBitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerCBitsCompleted(this, new get_ControllerCBitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerSBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerSBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerSBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        public void get_ControllerSBitsAsync(string station, int Start, int Length) {
            this.get_ControllerSBitsAsync(station, Start, Length, null);
        }
        
        public void get_ControllerSBitsAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerSBitsOperationCompleted == null)) {
                this.get_ControllerSBitsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerSBitsOperationCompleted);
            }
            this.InvokeAsync("get_ControllerSBits", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerSBitsOperationCompleted, userState);
        }
        
        private void Onget_ControllerSBitsOperationCompleted(object arg) {
            if ((this.get_ControllerSBitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerSBitsCompleted(this, new get_ControllerSBitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerABits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerABits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerABits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        public void get_ControllerABitsAsync(string station, int Start, int Length) {
            this.get_ControllerABitsAsync(station, Start, Length, null);
        }
        
        public void get_ControllerABitsAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerABitsOperationCompleted == null)) {
                this.get_ControllerABitsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerABitsOperationCompleted);
            }
            this.InvokeAsync("get_ControllerABits", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerABitsOperationCompleted, userState);
        }
        
        private void Onget_ControllerABitsOperationCompleted(object arg) {
            if ((this.get_ControllerABitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerABitsCompleted(this, new get_ControllerABitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerRegister", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] get_ControllerRegister(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerRegister", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }
        
        public void get_ControllerRegisterAsync(string station, int Start, int Length) {
            this.get_ControllerRegisterAsync(station, Start, Length, null);
        }
        
        public void get_ControllerRegisterAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerRegisterOperationCompleted == null)) {
                this.get_ControllerRegisterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerRegisterOperationCompleted);
            }
            this.InvokeAsync("get_ControllerRegister", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerRegisterOperationCompleted, userState);
        }
        
        private void Onget_ControllerRegisterOperationCompleted(object arg) {
            if ((this.get_ControllerRegisterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerRegisterCompleted(this, new get_ControllerRegisterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerRegistry", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] get_ControllerRegistry(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerRegistry", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }
        
        public void get_ControllerRegistryAsync(string station, int Start, int Length) {
            this.get_ControllerRegistryAsync(station, Start, Length, null);
        }
        
        public void get_ControllerRegistryAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerRegistryOperationCompleted == null)) {
                this.get_ControllerRegistryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerRegistryOperationCompleted);
            }
            this.InvokeAsync("get_ControllerRegistry", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerRegistryOperationCompleted, userState);
        }
        
        private void Onget_ControllerRegistryOperationCompleted(object arg) {
            if ((this.get_ControllerRegistryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerRegistryCompleted(this, new get_ControllerRegistryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerTimer", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncTimerCounter[] get_ControllerTimer(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerTimer", new object[] {
                        station,
                        Start,
                        Length});
            return ((CncTimerCounter[])(results[0]));
        }
        
        public void get_ControllerTimerAsync(string station, int Start, int Length) {
            this.get_ControllerTimerAsync(station, Start, Length, null);
        }
        
        public void get_ControllerTimerAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerTimerOperationCompleted == null)) {
                this.get_ControllerTimerOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerTimerOperationCompleted);
            }
            this.InvokeAsync("get_ControllerTimer", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerTimerOperationCompleted, userState);
        }
        
        private void Onget_ControllerTimerOperationCompleted(object arg) {
            if ((this.get_ControllerTimerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerTimerCompleted(this, new get_ControllerTimerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerCounter", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncTimerCounter[] get_ControllerCounter(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerCounter", new object[] {
                        station,
                        Start,
                        Length});
            return ((CncTimerCounter[])(results[0]));
        }
        
        public void get_ControllerCounterAsync(string station, int Start, int Length) {
            this.get_ControllerCounterAsync(station, Start, Length, null);
        }
        
        public void get_ControllerCounterAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerCounterOperationCompleted == null)) {
                this.get_ControllerCounterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerCounterOperationCompleted);
            }
            this.InvokeAsync("get_ControllerCounter", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerCounterOperationCompleted, userState);
        }
        
        private void Onget_ControllerCounterOperationCompleted(object arg) {
            if ((this.get_ControllerCounterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerCounterCompleted(this, new get_ControllerCounterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerSysData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] get_ControllerSysData(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerSysData", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }
        
        public void get_ControllerSysDataAsync(string station, int Start, int Length) {
            this.get_ControllerSysDataAsync(station, Start, Length, null);
        }
        
        public void get_ControllerSysDataAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerSysDataOperationCompleted == null)) {
                this.get_ControllerSysDataOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerSysDataOperationCompleted);
            }
            this.InvokeAsync("get_ControllerSysData", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerSysDataOperationCompleted, userState);
        }
        
        private void Onget_ControllerSysDataOperationCompleted(object arg) {
            if ((this.get_ControllerSysDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerSysDataCompleted(this, new get_ControllerSysDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerProgText", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_ControllerProgText(string station, int LineNo, int PreCount, int NextCount) {
            object[] results = this.Invoke("get_ControllerProgText", new object[] {
                        station,
                        LineNo,
                        PreCount,
                        NextCount});
            return ((string[])(results[0]));
        }
        
        public void get_ControllerProgTextAsync(string station, int LineNo, int PreCount, int NextCount) {
            this.get_ControllerProgTextAsync(station, LineNo, PreCount, NextCount, null);
        }
        
        public void get_ControllerProgTextAsync(string station, int LineNo, int PreCount, int NextCount, object userState) {
            if ((this.get_ControllerProgTextOperationCompleted == null)) {
                this.get_ControllerProgTextOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerProgTextOperationCompleted);
            }
            this.InvokeAsync("get_ControllerProgText", new object[] {
                        station,
                        LineNo,
                        PreCount,
                        NextCount}, this.get_ControllerProgTextOperationCompleted, userState);
        }
        
        private void Onget_ControllerProgTextOperationCompleted(object arg) {
            if ((this.get_ControllerProgTextCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerProgTextCompleted(this, new get_ControllerProgTextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerGlobalVars", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_ControllerGlobalVars(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerGlobalVars", new object[] {
                        station,
                        Start,
                        Length});
            return ((string[])(results[0]));
        }
        
        public void get_ControllerGlobalVarsAsync(string station, int Start, int Length) {
            this.get_ControllerGlobalVarsAsync(station, Start, Length, null);
        }
        
        public void get_ControllerGlobalVarsAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerGlobalVarsOperationCompleted == null)) {
                this.get_ControllerGlobalVarsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerGlobalVarsOperationCompleted);
            }
            this.InvokeAsync("get_ControllerGlobalVars", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerGlobalVarsOperationCompleted, userState);
        }
        
        private void Onget_ControllerGlobalVarsOperationCompleted(object arg) {
            if ((this.get_ControllerGlobalVarsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerGlobalVarsCompleted(this, new get_ControllerGlobalVarsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Pe" +
            "ndingAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_PendingAlarm(string station) {
            object[] results = this.Invoke("get_PendingAlarm", new object[] {
                        station});
            return ((string[])(results[0]));
        }
        
        public void get_PendingAlarmAsync(string station) {
            this.get_PendingAlarmAsync(station, null);
        }
        
        public void get_PendingAlarmAsync(string station, object userState) {
            if ((this.get_PendingAlarmOperationCompleted == null)) {
                this.get_PendingAlarmOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_PendingAlarmOperationCompleted);
            }
            this.InvokeAsync("get_PendingAlarm", new object[] {
                        station}, this.get_PendingAlarmOperationCompleted, userState);
        }
        
        private void Onget_PendingAlarmOperationCompleted(object arg) {
            if ((this.get_PendingAlarmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_PendingAlarmCompleted(this, new get_PendingAlarmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Hi" +
            "storyAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_HistoryAlarm(string station) {
            object[] results = this.Invoke("get_HistoryAlarm", new object[] {
                        station});
            return ((string[])(results[0]));
        }
        
        public void get_HistoryAlarmAsync(string station) {
            this.get_HistoryAlarmAsync(station, null);
        }
        
        public void get_HistoryAlarmAsync(string station, object userState) {
            if ((this.get_HistoryAlarmOperationCompleted == null)) {
                this.get_HistoryAlarmOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_HistoryAlarmOperationCompleted);
            }
            this.InvokeAsync("get_HistoryAlarm", new object[] {
                        station}, this.get_HistoryAlarmOperationCompleted, userState);
        }
        
        private void Onget_HistoryAlarmOperationCompleted(object arg) {
            if ((this.get_HistoryAlarmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_HistoryAlarmCompleted(this, new get_HistoryAlarmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_Co" +
            "ntrollerParam", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncParamItem[] get_ControllerParam(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerParam", new object[] {
                        station,
                        Start,
                        Length});
            return ((CncParamItem[])(results[0]));
        }
        
        public void get_ControllerParamAsync(string station, int Start, int Length) {
            this.get_ControllerParamAsync(station, Start, Length, null);
        }
        
        public void get_ControllerParamAsync(string station, int Start, int Length, object userState) {
            if ((this.get_ControllerParamOperationCompleted == null)) {
                this.get_ControllerParamOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_ControllerParamOperationCompleted);
            }
            this.InvokeAsync("get_ControllerParam", new object[] {
                        station,
                        Start,
                        Length}, this.get_ControllerParamOperationCompleted, userState);
        }
        
        private void Onget_ControllerParamOperationCompleted(object arg) {
            if ((this.get_ControllerParamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_ControllerParamCompleted(this, new get_ControllerParamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
