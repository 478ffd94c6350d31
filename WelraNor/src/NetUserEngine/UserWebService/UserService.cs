namespace NetUserEngine.UserWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;
    using model;

    /// <summary>
    /// 网络用户服务的客户端代理（用户、权限、在线用户）
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserServiceSoap", Namespace="http://www.services.example/webservices/")]
    public class UserService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public UserService() {
            this.Url = "http://localhost/TransServer/Service/UserService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetUserById", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User GetUserById(int userId, int id, string checkString) {
            object[] results = this.Invoke("GetUserById", new object[] {
                        userId,
                        id,
                        checkString});
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetUserRightsByUserId", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Right[] GetUserRightsByUserId(int userId, int id, string checkString) {
            object[] results = this.Invoke("GetUserRightsByUserId", new object[] {
                        userId,
                        id,
                        checkString});
            return ((Right[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetUserByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User[] GetUserByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("GetUserByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((User[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllUser", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User[] GetAllUser(int userId, string checkString) {
            object[] results = this.Invoke("GetAllUser", new object[] {
                        userId,
                        checkString});
            return ((User[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllUserFromCatch", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User[] GetAllUserFromCatch(int userId, string checkString) {
            object[] results = this.Invoke("GetAllUserFromCatch", new object[] {
                        userId,
                        checkString});
            return ((User[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getAllOnlineUserNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getAllOnlineUserNames(int userId, string checkString) {
            object[] results = this.Invoke("getAllOnlineUserNames", new object[] {
                        userId,
                        checkString});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsUserMustTransWithProject", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsUserMustTransWithProject(int userId, string id, string checkString) {
            object[] results = this.Invoke("GetIsUserMustTransWithProject", new object[] {
                        userId,
                        id,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/IsUserHasRight", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsUserHasRight(int userId, int id, string rightCode, string checkString) {
            object[] results = this.Invoke("IsUserHasRight", new object[] {
                        userId,
                        id,
                        rightCode,
                        checkString});
            return ((bool)(results[0]));
        }
    }
}
