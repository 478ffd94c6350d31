namespace NetDBEngine.DBWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;
    using model;

    /// <summary>
    /// 网络数据库目录服务的客户端代理（服务器上的词典、术语库、记忆库）
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DBServiceSoap", Namespace="http://www.services.example/webservices/")]
    public class DBService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DBService() {
            this.Url = "http://localhost/TransServer/Service/DBService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllEnabledDictDatabasesNoExInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Database[] GetAllEnabledDictDatabasesNoExInfo(int userId, string checkString) {
            object[] results = this.Invoke("GetAllEnabledDictDatabasesNoExInfo", new object[] {
                        userId,
                        checkString});
            return ((Database[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllEnabledTermDatabasesNoExInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Database[] GetAllEnabledTermDatabasesNoExInfo(int userId, string checkString) {
            object[] results = this.Invoke("GetAllEnabledTermDatabasesNoExInfo", new object[] {
                        userId,
                        checkString});
            return ((Database[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllEnabledMemDatabasesNoExInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Database[] GetAllEnabledMemDatabasesNoExInfo(int userId, string checkString) {
            object[] results = this.Invoke("GetAllEnabledMemDatabasesNoExInfo", new object[] {
                        userId,
                        checkString});
            return ((Database[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllEnabledDictDatabaseNoExInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Database[] GetAllEnabledDictDatabaseNoExInfo(int userId, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("GetAllEnabledDictDatabaseNoExInfo", new object[] {
                        userId,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Database[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllEnabledTermDatabaseNoExInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Database[] GetAllEnabledTermDatabaseNoExInfo(int userId, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("GetAllEnabledTermDatabaseNoExInfo", new object[] {
                        userId,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Database[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllEnabledMemDatabaseNoExInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Database[] GetAllEnabledMemDatabaseNoExInfo(int userId, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("GetAllEnabledMemDatabaseNoExInfo", new object[] {
                        userId,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Database[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllLoadedDictDatabaseNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllLoadedDictDatabaseNames(int userId, string checkString) {
            object[] results = this.Invoke("GetAllLoadedDictDatabaseNames", new object[] {
                        userId,
                        checkString});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllLoadedTermDatabaseNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllLoadedTermDatabaseNames(int userId, string checkString) {
            object[] results = this.Invoke("GetAllLoadedTermDatabaseNames", new object[] {
                        userId,
                        checkString});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllLoadedMemDatabaseNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllLoadedMemDatabaseNames(int userId, string checkString) {
            object[] results = this.Invoke("GetAllLoadedMemDatabaseNames", new object[] {
                        userId,
                        checkString});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetTermDBInfoValue", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTermDBInfoValue(int userId, string dbName, string key, string checkString) {
            object[] results = this.Invoke("GetTermDBInfoValue", new object[] {
                        userId,
                        dbName,
                        key,
                        checkString});
            return ((string)(results[0]));
        }
    }
}
