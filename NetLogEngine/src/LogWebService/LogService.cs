/*
 * Client-side SOAP proxy for a remote log web service, exposing each remote operation (add,
 * delete, fetch by id, fetch and count by condition, delete by condition) as a blocking call plus
 * a Begin/End asynchronous pair. Every call goes through the inherited SoapHttpClientProtocol
 * Invoke, BeginInvoke or EndInvoke, which send the argument array as a document/literal wrapped
 * request and hand back the response values as an object array. The first element of that array is
 * cast to the declared return type. The only state used is inherited, such as Url and Timeout; the
 * constructor sets a default Url that NetLogEngine.Init later overwrites.
 */
namespace NetLogEngine.LogWebService {
using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;
using model;

/// <summary>
/// DebuggerStepThrough stops the debugger stepping into these members, and the WebServiceBinding
/// attribute names the SOAP binding and XML namespace that every SoapDocumentMethod below refers
/// to.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="LogServiceSoap", Namespace="http://www.solvanor.com/webservices/")]
public class LogService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    public LogService() {
        // Default endpoint, used only when the caller does not assign Url before the first call.
        this.Url = "http://localhost/TransServer/Service/LogService.asmx";
    }
    
    /// <summary>
    /// Wrapped parameter style sends the arguments as child elements of one element named after the
    /// operation, so the names and order of userId, data and checkString must match what the server
    /// expects.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.com/webservices/addLog", RequestNamespace="http://www.solvanor.com/webservices/", ResponseNamespace="http://www.solvanor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool addLog(int userId, Log data, string checkString) {
        // Invoke looks up this method's metadata by the name "addLog" and serializes the array by
        // position, so the array order must follow the parameter list exactly.
        object[] results = this.Invoke("addLog", new object[] {
                    userId,
                    data,
                    checkString});
        // results[0] is the operation's return value; unboxing it to bool fails if the response
        // carried no value.
        return ((bool)(results[0]));
    }
    
    /// <summary>
    /// Returns at once without waiting; the callback fires when the response arrives, and the
    /// caller must pass the returned IAsyncResult to EndaddLog to obtain the result.
    /// </summary>
    public System.IAsyncResult BeginaddLog(int userId, Log data, string checkString, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("addLog", new object[] {
                    userId,
                    data,
                    checkString}, callback, asyncState);
    }
    
    public bool EndaddLog(System.IAsyncResult asyncResult) {
        // EndInvoke blocks until the call completes and rethrows any SOAP fault or transport error
        // raised during it.
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.com/webservices/deleteLog", RequestNamespace="http://www.solvanor.com/webservices/", ResponseNamespace="http://www.solvanor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool deleteLog(int userId, Log data, string checkString) {
        // Same argument layout as addLog; the server decides what to delete from the contents of
        // data.
        object[] results = this.Invoke("deleteLog", new object[] {
                    userId,
                    data,
                    checkString});
        return ((bool)(results[0]));
    }
    
    public System.IAsyncResult BegindeleteLog(int userId, Log data, string checkString, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("deleteLog", new object[] {
                    userId,
                    data,
                    checkString}, callback, asyncState);
    }
    
    public bool EnddeleteLog(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.com/webservices/getLogById", RequestNamespace="http://www.solvanor.com/webservices/", ResponseNamespace="http://www.solvanor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public Log getLogById(int id) {
        // The id is the only argument, so no user id or check string travels with reads.
        object[] results = this.Invoke("getLogById", new object[] {
                    id});
        return ((Log)(results[0]));
    }
    
    public System.IAsyncResult BegingetLogById(int id, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getLogById", new object[] {
                    id}, callback, asyncState);
    }
    
    public Log EndgetLogById(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Log)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.com/webservices/getLogByCondition", RequestNamespace="http://www.solvanor.com/webservices/", ResponseNamespace="http://www.solvanor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public Log[] getLogByCondition(string condition) {
        // The condition string is passed through untouched; its syntax is whatever the server
        // interprets.
        object[] results = this.Invoke("getLogByCondition", new object[] {
                    condition});
        return ((Log[])(results[0]));
    }
    
    public System.IAsyncResult BegingetLogByCondition(string condition, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getLogByCondition", new object[] {
                    condition}, callback, asyncState);
    }
    
    public Log[] EndgetLogByCondition(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Log[])(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.com/webservices/getLogCountByCondition", RequestNamespace="http://www.solvanor.com/webservices/", ResponseNamespace="http://www.solvanor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public int getLogCountByCondition(string condition) {
        // Uses the same condition format as getLogByCondition but returns only the number of
        // matches.
        object[] results = this.Invoke("getLogCountByCondition", new object[] {
                    condition});
        return ((int)(results[0]));
    }
    
    public System.IAsyncResult BegingetLogCountByCondition(string condition, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getLogCountByCondition", new object[] {
                    condition}, callback, asyncState);
    }
    
    public int EndgetLogCountByCondition(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((int)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.com/webservices/deleteLogByCondition", RequestNamespace="http://www.solvanor.com/webservices/", ResponseNamespace="http://www.solvanor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool deleteLogByCondition(int userId, string condition, string checkString) {
        // Carries the same userId and checkString as the single-record calls, with a condition
        // string in place of a Log.
        object[] results = this.Invoke("deleteLogByCondition", new object[] {
                    userId,
                    condition,
                    checkString});
        return ((bool)(results[0]));
    }
    
    public System.IAsyncResult BegindeleteLogByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
        // Asynchronous form of deleteLogByCondition; must be completed with
        // EnddeleteLogByCondition.
        return this.BeginInvoke("deleteLogByCondition", new object[] {
                    userId,
                    condition,
                    checkString}, callback, asyncState);
    }
    
    public bool EnddeleteLogByCondition(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
}
}
