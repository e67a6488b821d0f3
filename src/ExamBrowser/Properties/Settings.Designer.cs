namespace ExamBrowser.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;
        
        static Settings() {
            global::App.Collections.CallDispatcher.Invoke(7963369, null, null);
        }
        
        public static Settings Default {
            get {
                object obj = global::App.Collections.CallDispatcher.Invoke(7964563, null, null);
                return ((Settings)(obj));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://exam-server.example/examservice/CBTservices/WorkstationService.svc")]
        public string ExamBrowser_Evbetec_WorkstationService_WorkstationService {
            get {
                return ((string)(global::App.Collections.CallDispatcher.Invoke(7964591, this, null)));
            }
        }
    }
}
