namespace com.selrelio {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// TWIN 用户服务（WCF，TranslatorService.svc）的客户端代理
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_ITranslatorService", Namespace="http://tempuri.org/")]
    public class TranslatorService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ITranslatorService/GetUserInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ExUserInfo GetUserInfo(string userName) {
            object[] results = this.Invoke("GetUserInfo", new object[] {
                        userName});
            return ((ExUserInfo)(results[0]));
        }
    }

    /// <summary>
    /// TWIN 外部用户信息
    /// </summary>
    public class ExUserInfo {
        public int UserId;
        public ExMember Member;
        public ExSSOAccount SSOAccount;
    }

    /// <summary>
    /// 外部用户的会员资料
    /// </summary>
    public class ExMember {
        public string TrueName;
    }

    /// <summary>
    /// 外部用户的单点登录帐号
    /// </summary>
    public class ExSSOAccount {
        public string Email;
    }

    /// <remarks/>
    public class ChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal ChangePasswordCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class CheckUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal CheckUserCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetBatchUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetBatchUserInfoCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetDataCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetDataUsingDataContractCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetDataUsingDataContractCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetUserCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserCountCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetUserCountByConditionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserCountByConditionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserInfoCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetUserNamesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserNamesCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetUserNamesByConditionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserNamesByConditionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class IsUserExistsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal IsUserExistsCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
}
