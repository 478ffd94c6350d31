namespace NetSentEngine.SentWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;
    using model;

    /// <summary>
    /// 网络句库服务的客户端代理（记忆库、收集句的查询与维护）
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SentServiceSoap", Namespace="http://www.services.example/webservices/")]
    public class SentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public SentService() {
            this.Url = "http://localhost/TransServer/Service/SentService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIncludeSents", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Sent[] GetIncludeSents(int userId, string source, int sourceLan, int targetLan, int top, bool isIncludeSystem, string memDBNames, string checkString) {
            object[] results = this.Invoke("GetIncludeSents", new object[] {
                        userId,
                        source,
                        sourceLan,
                        targetLan,
                        top,
                        isIncludeSystem,
                        memDBNames,
                        checkString});
            return ((Sent[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetMatchSents", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Sent[] GetMatchSents(int userId, string source, int sourceLan, int targetLan, int similarity, int top, bool isIncludeSystem, string memDBNames, string checkString) {
            object[] results = this.Invoke("GetMatchSents", new object[] {
                        userId,
                        source,
                        sourceLan,
                        targetLan,
                        similarity,
                        top,
                        isIncludeSystem,
                        memDBNames,
                        checkString});
            return ((Sent[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddSent", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddSent(int userId, Sent sent, string dbName, string checkString) {
            object[] results = this.Invoke("AddSent", new object[] {
                        userId,
                        sent,
                        dbName,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddColSent", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddColSent(int userId, Sent sent, string checkString) {
            object[] results = this.Invoke("AddColSent", new object[] {
                        userId,
                        sent,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/ModifySent", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ModifySent(int userId, Sent sent, string dbName, string checkString) {
            object[] results = this.Invoke("ModifySent", new object[] {
                        userId,
                        sent,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteSent", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteSent(int userId, Sent sent, string dbName, string checkString) {
            object[] results = this.Invoke("DeleteSent", new object[] {
                        userId,
                        sent,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetSentsByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Sent[] GetSentsByCondition(int userId, string condition, string dbName, string checkString) {
            object[] results = this.Invoke("GetSentsByCondition", new object[] {
                        userId,
                        condition,
                        dbName,
                        checkString});
            return ((Sent[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/IsMemDBExists", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsMemDBExists(string dbName) {
            object[] results = this.Invoke("IsMemDBExists", new object[] {
                        dbName});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddMemDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddMemDB(int userId, Database db, string checkString) {
            object[] results = this.Invoke("AddMemDB", new object[] {
                        userId,
                        db,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteMemDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteMemDB(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("DeleteMemDB", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/MakeMemIndex", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool MakeMemIndex(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("MakeMemIndex", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
    }
}
