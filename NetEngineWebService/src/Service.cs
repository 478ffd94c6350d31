/*
 * Exposes a set of remote SOAP operations as typed C# methods on one client proxy derived from
 * SoapHttpClientProtocol. Each synchronous method packs its arguments, in signature order, into an
 * object array and passes the operation name to Invoke. Invoke serializes a document/literal
 * wrapped request, posts it over HTTP to the instance's Url, and deserializes the reply into an
 * array whose slot 0 is the return value, followed by any out parameters. Most operations also
 * have a Begin/End pair that sends the same request through BeginInvoke and unpacks the same array
 * layout in End, reusing the wire mapping of the attributed synchronous method. The only state
 * shared across calls is the inherited proxy state, such as Url, which the constructor sets and
 * each call reads.
 */
namespace NetEngine.WebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these proxy methods. DesignerCategory
    /// "code" stops the designer from opening the class as a component surface. The binding name
    /// and namespace must match the service description, or the SOAP envelopes will not line up
    /// with the server's operations.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://www.services.example/webservices/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// The constructor only sets a default endpoint. Callers that talk to another host have to
        /// assign Url before the first call, because every request goes to whatever Url holds at
        /// that moment.
        /// </summary>
        public Service() {
            // This is a local default address. Setting Url later overrides it for all subsequent
            // calls on this instance.
            this.Url = "http://localhost/TransServer/Service/Service.asmx";
        }
        
        /// <summary>
        /// The SoapAction URI, the request and response namespaces, Literal use and Wrapped style
        /// together define the wire format. Changing any of them means the server no longer
        /// recognises the request. Every method in this class repeats the same pattern.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/CheckUser", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckUser(string userName, string password) {
            // The operation name string must equal the web method name. The array elements must
            // follow the parameter order of the method signature, because Invoke pairs the values
            // with parameters by position.
            object[] results = this.Invoke("CheckUser", new object[] {
                        userName,
                        password});
            // results[0] is always the return value. The cast to string yields null when the
            // response carries no value, and it does not throw.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin starts the request and returns immediately. The callback runs on a worker thread
        /// when the response arrives. Each Begin call must be paired with exactly one End call on
        /// the same proxy to collect the result or the exception.
        /// </summary>
        public System.IAsyncResult BeginCheckUser(string userName, string password, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke looks up the operation by the same name string as CheckUser and reuses
            // that method's attribute metadata, which is why this method needs no
            // SoapDocumentMethod attribute. The array keeps the userName, password order for the
            // same positional pairing.
            return this.BeginInvoke("CheckUser", new object[] {
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// End blocks until the response arrives if the request has not finished. Any SoapException
        /// or WebException from the call is raised here, not from Begin.
        /// </summary>
        public string EndCheckUser(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and returns the reply in the layout
            // Invoke uses, so the string sits at index 0 here as it does in CheckUser.
            object[] results = this.EndInvoke(asyncResult);
            // An IAsyncResult from another operation's Begin call carries that operation's reply.
            // One from BeginGetAllDomain, for example, puts a Domain array here, and the string
            // cast then throws InvalidCastException.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// IsServiceReady is the only operation in this class with no parameters, so its request
        /// wrapper element has no children. An unreachable Url surfaces as a WebException from
        /// Invoke rather than as a false result, so callers must catch it to tell the two outcomes
        /// apart.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/IsServiceReady", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsServiceReady() {
            // An operation with no parameters still needs an empty array, not null, because Invoke
            // builds the request body from the array.
            object[] results = this.Invoke("IsServiceReady", new object[0]);
            // Unboxing to bool throws if the slot is null. A successful literal response always
            // carries the element, so a missing value points to a malformed reply.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// asyncState comes back untouched as the AsyncState of the returned IAsyncResult, which
        /// lets one callback shared by several outstanding probes tell them apart.
        /// </summary>
        public System.IAsyncResult BeginIsServiceReady(System.AsyncCallback callback, object asyncState) {
            // The empty array mirrors the synchronous call.
            return this.BeginInvoke("IsServiceReady", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Accepts only the IAsyncResult produced by BeginIsServiceReady. The unbox below fails the
        /// same way as in the synchronous method when the reply slot is empty.
        /// </summary>
        public bool EndIsServiceReady(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// SetSettingValue is the first operation here to send userId first and checkString last, a
        /// pattern most later operations follow. The proxy passes both values through unchanged and
        /// neither computes nor checks checkString itself.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SetSettingValue", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetSettingValue(int userId, string key, string value, string checkString) {
            // The order here is userId, key, value, checkString, which must match the parameter
            // list. Swapping key and value would still compile, because both are strings.
            object[] results = this.Invoke("SetSettingValue", new object[] {
                        userId,
                        key,
                        value,
                        checkString});
            // A false result and an exception are different outcomes. False is a value the server
            // sent back, while a SOAP fault is raised as SoapException inside Invoke before this
            // line runs.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The inputs match SetSettingValue in number and order, followed by the callback and
        /// asyncState that every Begin method in this class appends.
        /// </summary>
        public System.IAsyncResult BeginSetSettingValue(int userId, string key, string value, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetSettingValue", new object[] {
                        userId,
                        key,
                        value,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// If the request is still in flight, this blocks the calling thread until the reply
        /// arrives. Called from inside the callback, it returns at once because the response has
        /// already been received.
        /// </summary>
        public bool EndSetSettingValue(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// GetSettingValue has no value argument, so its request array holds three elements where
        /// SetSettingValue's holds four, and key stays in the second slot in both.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetSettingValue", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSettingValue(int userId, string key, string checkString) {
            object[] results = this.Invoke("GetSettingValue", new object[] {
                        userId,
                        key,
                        checkString});
            // The string cast lets a missing element through as null, so null and an empty string
            // are distinct results that a caller may need to handle separately.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The three inputs precede callback and asyncState. BeginInvoke takes their element names
        /// from GetSettingValue's metadata.
        /// </summary>
        public System.IAsyncResult BeginGetSettingValue(int userId, string key, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSettingValue", new object[] {
                        userId,
                        key,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The result follows the same null rules as GetSettingValue. Any fault recorded during the
        /// asynchronous call is raised here.
        /// </summary>
        public string EndGetSettingValue(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The XML serializer rebuilds each model.Domain from the reply elements. The proxy adds no
        /// filtering, ordering or copying of its own before handing the array back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllDomain", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Domain[] GetAllDomain(int userId, string checkString) {
            object[] results = this.Invoke("GetAllDomain", new object[] {
                        userId,
                        checkString});
            // The cast passes null through, so a reply without the array element gives the caller
            // null rather than an empty array. Iterating the result needs a null check.
            return ((model.Domain[])(results[0]));
        }
        
        /// <summary>
        /// Same two inputs as GetAllDomain. The returned IAsyncResult is the only handle that can
        /// collect the array later.
        /// </summary>
        public System.IAsyncResult BeginGetAllDomain(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllDomain", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The array comes from EndInvoke slot 0 with the same null pass-through as the synchronous
        /// call.
        /// </summary>
        public model.Domain[] EndGetAllDomain(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Domain[])(results[0]));
        }
        
        /// <summary>
        /// GetAllLanguage has the same two-argument shape as GetAllDomain. Only the operation name
        /// string and the element type of the returned array differ, so a mistyped name can still
        /// compile.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllLanguage", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Language[] GetAllLanguage(int userId, string checkString) {
            object[] results = this.Invoke("GetAllLanguage", new object[] {
                        userId,
                        checkString});
            // Deserialization maps reply elements onto model.Language, so that type's serialized
            // members must stay in step with the server's schema, or fields come back unset.
            return ((model.Language[])(results[0]));
        }
        
        /// <summary>
        /// The callback runs when the response is complete. EndGetAllLanguage must still be called
        /// with this IAsyncResult to obtain the array.
        /// </summary>
        public System.IAsyncResult BeginGetAllLanguage(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllLanguage", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Passing an IAsyncResult from a different operation hands this cast a reply it does not
        /// expect. A bool or string in slot 0 would throw InvalidCastException here.
        /// </summary>
        public model.Language[] EndGetAllLanguage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Language[])(results[0]));
        }
        
        /// <summary>
        /// GetAllSpeech returns model.Speech objects in the same way the other list queries above
        /// return their types. A null result is possible on the same terms as for GetAllDomain.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllSpeech", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Speech[] GetAllSpeech(int userId, string checkString) {
            object[] results = this.Invoke("GetAllSpeech", new object[] {
                        userId,
                        checkString});
            // The cast target must match the array type the serializer produces from this
            // operation's metadata, which is model.Speech[].
            return ((model.Speech[])(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form keeps the user pair in the same two slots as the synchronous call.
        /// </summary>
        public System.IAsyncResult BeginGetAllSpeech(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllSpeech", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// This returns whatever array the reply produced, including null when the element was
        /// absent.
        /// </summary>
        public model.Speech[] EndGetAllSpeech(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Speech[])(results[0]));
        }
        
        /// <summary>
        /// GetAllLanguageInfo is distinct from GetAllLanguage. The two operation name strings
        /// differ only by a suffix, and each returns its own model type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAllLanguageInfo", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.LanguageInfo[] GetAllLanguageInfo(int userId, string checkString) {
            object[] results = this.Invoke("GetAllLanguageInfo", new object[] {
                        userId,
                        checkString});
            // The model.LanguageInfo[] cast must stay aligned with the declared return type,
            // because the serializer builds the array type from that declaration.
            return ((model.LanguageInfo[])(results[0]));
        }
        
        /// <summary>
        /// The request array holds only the user pair, just as in the synchronous variant.
        /// </summary>
        public System.IAsyncResult BeginGetAllLanguageInfo(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllLanguageInfo", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The result comes from EndInvoke slot 0. Faults from the asynchronous request are raised
        /// here rather than in the Begin call.
        /// </summary>
        public model.LanguageInfo[] EndGetAllLanguageInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.LanguageInfo[])(results[0]));
        }
        
        /// <summary>
        /// Login, Bump and Logout share the same four-argument signature and an int result. Only
        /// the operation name string decides which server operation runs, so copying one method to
        /// make another requires updating that string and the SoapAction together.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/Login", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Login(int userId, int varInt, string varString, string checkString) {
            // The order is userId, varInt, varString, checkString. varInt and userId are both int,
            // so the compiler cannot catch a swap between them.
            object[] results = this.Invoke("Login", new object[] {
                        userId,
                        varInt,
                        varString,
                        checkString});
            // The int result is unboxed from results[0]. A null value there throws
            // NullReferenceException.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// BeginInvoke names each element from Login's metadata, so this array must keep Login's
        /// order of userId, varInt, varString, checkString.
        /// </summary>
        public System.IAsyncResult BeginLogin(int userId, int varInt, string varString, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Login", new object[] {
                        userId,
                        varInt,
                        varString,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The int is unboxed from the reply. When the slot is null the unbox throws
        /// NullReferenceException, the same as in the synchronous Login.
        /// </summary>
        public int EndLogin(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Bump sends the same four values as Login. Its SoapAction and Invoke name must both read
        /// Bump for the server to dispatch it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/Bump", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Bump(int userId, int varInt, string varString, string checkString) {
            // The operation name "Bump" must match the server; it is not derived from the method
            // name.
            object[] results = this.Invoke("Bump", new object[] {
                        userId,
                        varInt,
                        varString,
                        checkString});
            // A server fault would already have been raised by Invoke as SoapException, so
            // reaching this line means a reply body was received.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The four inputs keep Bump's synchronous order. callback may be null, in which case the
        /// caller collects the result only by calling EndBump.
        /// </summary>
        public System.IAsyncResult BeginBump(int userId, int varInt, string varString, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Bump", new object[] {
                        userId,
                        varInt,
                        varString,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The result must come from a BeginBump handle, because the cast assumes an int in slot 0.
        /// </summary>
        public int EndBump(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Logout's four-argument shape is identical to Login's, so a call site switched between
        /// them compiles unchanged. Only the SoapAction and Invoke name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/Logout", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Logout(int userId, int varInt, string varString, string checkString) {
            object[] results = this.Invoke("Logout", new object[] {
                        userId,
                        varInt,
                        varString,
                        checkString});
            // An int result unboxed from slot 0. The proxy attaches no meaning to particular
            // values and returns whatever number the server sent.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The same argument order as Logout. BeginInvoke reads element names from Logout's
        /// metadata.
        /// </summary>
        public System.IAsyncResult BeginLogout(int userId, int varInt, string varString, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Logout", new object[] {
                        userId,
                        varInt,
                        varString,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Logout request and unboxes its int reply, throwing any transport or SOAP
        /// fault that occurred.
        /// </summary>
        public int EndLogout(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The operation name starts with a lowercase letter in the SoapAction, the Invoke string
        /// and the method name. XML element names are case-sensitive, so capitalising any one of
        /// them breaks the match with the server or the metadata lookup.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getMaxOnlineUserNumber", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxOnlineUserNumber(int userId, string checkString) {
            object[] results = this.Invoke("getMaxOnlineUserNumber", new object[] {
                        userId,
                        checkString});
            // The server's int comes back unboxed. Any value outside the int range could not have
            // been deserialized into this slot.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The Begin prefix is joined directly to the lowercase operation name, so the method name
        /// reads BegingetMaxOnlineUserNumber.
        /// </summary>
        public System.IAsyncResult BegingetMaxOnlineUserNumber(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke uses the lowercase name too, which must equal the synchronous method's
            // name exactly for the metadata lookup to find it.
            return this.BeginInvoke("getMaxOnlineUserNumber", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The lowercase operation name is joined directly to End, just as it is to Begin.
        /// </summary>
        public int EndgetMaxOnlineUserNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// msg is a model.Message instance that the XML serializer writes into the request. The
        /// proxy passes it through without argument checks, so a null msg reaches the serializer as
        /// is.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SendMessage", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SendMessage(int userId, model.Message msg, string checkString) {
            object[] results = this.Invoke("SendMessage", new object[] {
                        userId,
                        msg,
                        checkString});
            // The int reply is unboxed from slot 0. SendMessage has no out parameters, so the
            // results array holds just that one value.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The msg object stays referenced by the argument array until BeginInvoke serializes it
        /// for sending.
        /// </summary>
        public System.IAsyncResult BeginSendMessage(int userId, model.Message msg, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendMessage", new object[] {
                        userId,
                        msg,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a SendMessage request and returns its int. Serialization problems with msg can
        /// surface here instead of at Begin.
        /// </summary>
        public int EndSendMessage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// GetMessage pairs an input lastDate with an out rLastDate of the same long type, so the
        /// value returned can be passed back unchanged in a later call. userId and msgType are both
        /// int and sit in the first and third slots.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetMessage", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Message[] GetMessage(int userId, string user, int msgType, long lastDate, string checkString, out long rLastDate) {
            // Only the five input values go into the array. The out parameter is not sent, and its
            // value comes back in the response.
            object[] results = this.Invoke("GetMessage", new object[] {
                        userId,
                        user,
                        msgType,
                        lastDate,
                        checkString});
            // The out value sits at index 1 because Invoke returns the method's return value first
            // and then each out parameter in declared order. Reading index 0 here would hand a
            // message array to a long cast and throw InvalidCastException.
            rLastDate = ((long)(results[1]));
            // The returned Message array follows the same null pass-through as the other array
            // results in this class.
            return ((model.Message[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetMessage(int userId, string user, int msgType, long lastDate, string checkString, System.AsyncCallback callback, object asyncState) {
            // The Begin method omits the out parameter. Its value is only available from
            // EndGetMessage.
            return this.BeginInvoke("GetMessage", new object[] {
                        userId,
                        user,
                        msgType,
                        lastDate,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// The out value is delivered here, not at Begin.
        /// </summary>
        public model.Message[] EndGetMessage(System.IAsyncResult asyncResult, out long rLastDate) {
            // EndInvoke returns a two-element array here, one slot for the return value and one
            // for the out parameter.
            object[] results = this.EndInvoke(asyncResult);
            // This must match the synchronous GetMessage. Index 1 holds the out value and index 0
            // the return array. Swapping the order of out parameters in the attribute or signature
            // moves these indexes.
            rLastDate = ((long)(results[1]));
            // The Message array is returned after rLastDate has been written to the caller's
            // variable.
            return ((model.Message[])(results[0]));
        }
        
        /// <summary>
        /// InitTransFile sends a model.TransFile object with the user pair and returns a string.
        /// That string may be null when the reply omits it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/InitTransFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitTransFile(int userId, model.TransFile transFile, string checkString) {
            object[] results = this.Invoke("InitTransFile", new object[] {
                        userId,
                        transFile,
                        checkString});
            // The string cast never throws for a missing value. An absent element simply becomes
            // null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// transFile is serialized at send time from the object referenced in this array.
        /// </summary>
        public System.IAsyncResult BeginInitTransFile(int userId, model.TransFile transFile, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitTransFile", new object[] {
                        userId,
                        transFile,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the string from an InitTransFile request and raises any fault from it.
        /// </summary>
        public string EndInitTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The byte[] data is sent as base64Binary text, which makes it about a third larger on the
        /// wire: 3000 bytes become 4000 characters, and 3001 bytes become 4004 because the last
        /// partial group is padded.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/TransFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TransFile(int userId, string fileName, int posBegin, int len, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, string checkString) {
            // The order is userId, fileName, posBegin, len, data, checkString. posBegin and len
            // are both int and can be swapped silently.
            object[] results = this.Invoke("TransFile", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        data,
                        checkString});
            // posBegin and len are int, so neither can express a position or length above
            // 2,147,483,647. The int result is unboxed from slot 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The Begin variant has no XmlElement attribute, because the serializer takes the base64
        /// mapping from the synchronous method's metadata.
        /// </summary>
        public System.IAsyncResult BeginTransFile(int userId, string fileName, int posBegin, int len, byte[] data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TransFile", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a TransFile upload chunk. The request body, including the base64 data, has
        /// already been sent by the time this returns.
        /// </summary>
        public int EndTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// CancelTransFile takes the same userId, fileName, checkString triple as WaitTransFile,
        /// AnswerTransFile, UpdateCancelGetFile and UpdateFinalGetFile, all of which return int.
        /// Calling the wrong one still type-checks.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/CancelTransFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CancelTransFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("CancelTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            // The int result is unboxed from slot 0. A null slot throws rather than reading as
            // zero.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The triple keeps CancelTransFile's order. fileName is the only value in the middle slot.
        /// </summary>
        public System.IAsyncResult BeginCancelTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int reply of a CancelTransFile request once it completes.
        /// </summary>
        public int EndCancelTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// GetUserTransFile mirrors GetMessage, with five inputs, a returned array and an out long.
        /// fileType takes the int slot that msgType holds there.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetUserTransFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.TransFile[] GetUserTransFile(int userId, string user, int fileType, long lastDate, string checkString, out long rLastDate) {
            // Only the inputs are sent; rLastDate comes back in the response.
            object[] results = this.Invoke("GetUserTransFile", new object[] {
                        userId,
                        user,
                        fileType,
                        lastDate,
                        checkString});
            // Index 1 is the out parameter rLastDate and index 0 is the TransFile array. This
            // follows the layout Invoke uses: the return value first, then the out parameters in
            // declared order.
            rLastDate = ((long)(results[1]));
            // The TransFile array may be null if the reply omitted it, while rLastDate has already
            // been set from slot 1.
            return ((model.TransFile[])(results[0]));
        }
        
        /// <summary>
        /// Each BeginGetUserTransFile call must be matched by an EndGetUserTransFile call, because
        /// only End delivers both the array and the out value.
        /// </summary>
        public System.IAsyncResult BeginGetUserTransFile(int userId, string user, int fileType, long lastDate, string checkString, System.AsyncCallback callback, object asyncState) {
            // The out parameter is excluded here and returned by EndGetUserTransFile.
            return this.BeginInvoke("GetUserTransFile", new object[] {
                        userId,
                        user,
                        fileType,
                        lastDate,
                        checkString}, callback, asyncState);
        }
        
        public model.TransFile[] EndGetUserTransFile(System.IAsyncResult asyncResult, out long rLastDate) {
            // EndInvoke yields the same two-slot array as the synchronous Invoke call.
            object[] results = this.EndInvoke(asyncResult);
            // This keeps the same index layout as GetUserTransFile. The out long is at 1 and the
            // returned array at 0.
            rLastDate = ((long)(results[1]));
            // The returned array is the second value delivered, after the out long has been
            // written.
            return ((model.TransFile[])(results[0]));
        }
        
        /// <summary>
        /// GetFileData reverses TransFile's direction. The bytes come back as an out parameter and
        /// the int is the return value, so the request carries no data element at all.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetFileData", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFileData(int userId, string fileName, int posBegin, int len, string checkString, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] data) {
            object[] results = this.Invoke("GetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString});
            // The out byte array is read from index 1. The XmlElement base64Binary attribute on
            // the out parameter tells the serializer to decode the base64 text in the response
            // back into bytes. Without it the element would not map to a byte array in that form.
            data = ((byte[])(results[1]));
            // A len of 0 still produces a full request. The proxy does not short-circuit
            // zero-length reads and returns whatever int the server sends.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The Begin method sends the chunk request only. The bytes are returned from
        /// EndGetFileData.
        /// </summary>
        public System.IAsyncResult BeginGetFileData(int userId, string fileName, int posBegin, int len, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString}, callback, asyncState);
        }
        
        public int EndGetFileData(System.IAsyncResult asyncResult, out byte[] data) {
            // Faults during the asynchronous download are raised here, before data is assigned.
            object[] results = this.EndInvoke(asyncResult);
            // This mirrors GetFileData. The data is at index 1 and the int return at 0. The
            // asynchronous End method has no XmlElement attribute on its out parameter, because
            // the serializer's mapping comes from the synchronous method's metadata.
            data = ((byte[])(results[1]));
            // The int result is unboxed after data has been set from slot 1.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// WaitTransFile sends only identifiers. Invoke blocks the calling thread until the server
        /// replies or the inherited Timeout expires, and a timeout surfaces as a WebException.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/WaitTransFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int WaitTransFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("WaitTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            // The int reply is returned unboxed. Slot 0 is the only slot, since there are no out
            // parameters.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The Begin form keeps the calling thread free for as long as the server holds this
        /// request open.
        /// </summary>
        public System.IAsyncResult BeginWaitTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("WaitTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// If called before the reply arrives, this waits as long as the synchronous WaitTransFile
        /// would have.
        /// </summary>
        public int EndWaitTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// AnswerTransFile has the same shape as WaitTransFile. Only the operation name string
        /// separates the two on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AnswerTransFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AnswerTransFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("AnswerTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            // The int result is unboxed from slot 0, as in the other single-int replies.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The triple order matches AnswerTransFile, and callback and asyncState follow.
        /// </summary>
        public System.IAsyncResult BeginAnswerTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnswerTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the int reply of an AnswerTransFile request.
        /// </summary>
        public int EndAnswerTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// GetMaxTransFileSize returns an int, so the value it reports is capped at 2,147,483,647.
        /// That is the same range as the posBegin and len parameters elsewhere.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetMaxTransFileSize", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMaxTransFileSize(int userId, string checkString) {
            object[] results = this.Invoke("GetMaxTransFileSize", new object[] {
                        userId,
                        checkString});
            // Unboxing requires a value in slot 0. An empty reply throws instead of yielding zero.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Only the user pair is sent.
        /// </summary>
        public System.IAsyncResult BeginGetMaxTransFileSize(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMaxTransFileSize", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same int that the synchronous call would have returned.
        /// </summary>
        public int EndGetMaxTransFileSize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// GetAppVerType returns an int, while GetAppVerCode below returns a string. Despite the
        /// similar names, the casts differ and must match each method's declared type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAppVerType", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetAppVerType(int userId, string checkString) {
            object[] results = this.Invoke("GetAppVerType", new object[] {
                        userId,
                        checkString});
            // The int is unboxed directly. A string in this slot would throw InvalidCastException.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The user pair is the entire request.
        /// </summary>
        public System.IAsyncResult BeginGetAppVerType(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAppVerType", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the GetAppVerType request.
        /// </summary>
        public int EndGetAppVerType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// IsNeedRecordLog returns bool from the user pair. A reply that carries no value throws on
        /// unboxing rather than reading as false.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/IsNeedRecordLog", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsNeedRecordLog(int userId, string checkString) {
            object[] results = this.Invoke("IsNeedRecordLog", new object[] {
                        userId,
                        checkString});
            // The bool comes from slot 0 of a one-slot results array.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form sends the same two values.
        /// </summary>
        public System.IAsyncResult BeginIsNeedRecordLog(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsNeedRecordLog", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the IsNeedRecordLog request and unboxes its bool.
        /// </summary>
        public bool EndIsNeedRecordLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// GetUserNoteTitle and GetUserNoteText share the same inputs and both return string. Only
        /// the operation name tells them apart.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetUserNoteTitle", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUserNoteTitle(int userId, string checkString) {
            object[] results = this.Invoke("GetUserNoteTitle", new object[] {
                        userId,
                        checkString});
            // A missing string becomes null rather than an empty string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The user pair goes into the request, as in the synchronous form.
        /// </summary>
        public System.IAsyncResult BeginGetUserNoteTitle(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserNoteTitle", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string reply or null.
        /// </summary>
        public string EndGetUserNoteTitle(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The same shape as GetUserNoteTitle, with a different operation name string in the
        /// attribute and in Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetUserNoteText", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUserNoteText(int userId, string checkString) {
            object[] results = this.Invoke("GetUserNoteText", new object[] {
                        userId,
                        checkString});
            // Returns the string as sent, possibly null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin form of GetUserNoteText with the same two inputs.
        /// </summary>
        public System.IAsyncResult BeginGetUserNoteText(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserNoteText", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request and casts slot 0 to string.
        /// </summary>
        public string EndGetUserNoteText(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// GetAppVerCode takes the user pair. GetClientAppVerCode further down returns a string too
        /// but sends no userId or checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetAppVerCode", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAppVerCode(int userId, string checkString) {
            object[] results = this.Invoke("GetAppVerCode", new object[] {
                        userId,
                        checkString});
            // The string cast passes null through without throwing.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The user pair keeps its synchronous order.
        /// </summary>
        public System.IAsyncResult BeginGetAppVerCode(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAppVerCode", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the string from a GetAppVerCode request.
        /// </summary>
        public string EndGetAppVerCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// GetDBType adds dbSourceName between userId and checkString. Because both neighbours of
        /// dbSourceName are strings on one side, swapping it with checkString would compile.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetDBType", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDBType(int userId, string dbSourceName, string checkString) {
            object[] results = this.Invoke("GetDBType", new object[] {
                        userId,
                        dbSourceName,
                        checkString});
            // Returns the string reply, which may be null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// dbSourceName stays in the second slot.
        /// </summary>
        public System.IAsyncResult BeginGetDBType(int userId, string dbSourceName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDBType", new object[] {
                        userId,
                        dbSourceName,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a GetDBType request.
        /// </summary>
        public string EndGetDBType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// TestService sends the user pair and returns a string, taking the same path through
        /// Invoke as the other string queries.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/TestService", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TestService(int userId, string checkString) {
            object[] results = this.Invoke("TestService", new object[] {
                        userId,
                        checkString});
            // The string cast passes null through when the reply omits the value.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The Begin form of TestService.
        /// </summary>
        public System.IAsyncResult BeginTestService(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestService", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Faults from the test request are raised here.
        /// </summary>
        public string EndTestService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// GetIsOnlyAsDict and the GetIsEnable operations that follow it, up to
        /// GetIsEnableProjectManager, all take userId and checkString and return bool. They differ
        /// only in the operation name string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsOnlyAsDict", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsOnlyAsDict(int userId, string checkString) {
            object[] results = this.Invoke("GetIsOnlyAsDict", new object[] {
                        userId,
                        checkString});
            // The bool is unboxed from slot 0.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same two inputs as the synchronous call.
        /// </summary>
        public System.IAsyncResult BeginGetIsOnlyAsDict(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsOnlyAsDict", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request and unboxes the bool.
        /// </summary>
        public bool EndGetIsOnlyAsDict(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Another bool flag query over the user pair, dispatched by its own SoapAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsEnableTrans", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsEnableTrans(int userId, string checkString) {
            object[] results = this.Invoke("GetIsEnableTrans", new object[] {
                        userId,
                        checkString});
            // An absent value throws here rather than reading as false.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The user pair is all the request carries.
        /// </summary>
        public System.IAsyncResult BeginGetIsEnableTrans(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsEnableTrans", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the unboxed bool of a GetIsEnableTrans request.
        /// </summary>
        public bool EndGetIsEnableTrans(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// GetIsEnablePlugTrans differs from GetIsEnableTrans only by the extra word in the
        /// operation name, so the name string in the attribute and in Invoke must match exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsEnablePlugTrans", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsEnablePlugTrans(int userId, string checkString) {
            object[] results = this.Invoke("GetIsEnablePlugTrans", new object[] {
                        userId,
                        checkString});
            // The bool reply is unboxed from slot 0.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same two inputs.
        /// </summary>
        public System.IAsyncResult BeginGetIsEnablePlugTrans(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsEnablePlugTrans", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public bool EndGetIsEnablePlugTrans(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// A bool flag query over the user pair, like its neighbours.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsEnableIM", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsEnableIM(int userId, string checkString) {
            object[] results = this.Invoke("GetIsEnableIM", new object[] {
                        userId,
                        checkString});
            // Unboxing the bool from the reply.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the user pair.
        /// </summary>
        public System.IAsyncResult BeginGetIsEnableIM(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsEnableIM", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the unboxed bool.
        /// </summary>
        public bool EndGetIsEnableIM(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The last of the two-argument bool flag queries over the user pair.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsEnableProjectManager", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsEnableProjectManager(int userId, string checkString) {
            object[] results = this.Invoke("GetIsEnableProjectManager", new object[] {
                        userId,
                        checkString});
            // The bool reply is unboxed from slot 0.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same two inputs as the synchronous method.
        /// </summary>
        public System.IAsyncResult BeginGetIsEnableProjectManager(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsEnableProjectManager", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public bool EndGetIsEnableProjectManager(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Unlike the other flag queries, GetIsEnableOnlineUpdate sends neither userId nor
        /// checkString, only varString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetIsEnableOnlineUpdate", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsEnableOnlineUpdate(string varString) {
            // The array has a single element, matching the single parameter.
            object[] results = this.Invoke("GetIsEnableOnlineUpdate", new object[] {
                        varString});
            // The bool is unboxed from slot 0. A null slot throws.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// A single-element array followed by callback and asyncState.
        /// </summary>
        public System.IAsyncResult BeginGetIsEnableOnlineUpdate(string varString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsEnableOnlineUpdate", new object[] {
                        varString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request and returns its bool.
        /// </summary>
        public bool EndGetIsEnableOnlineUpdate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// GetClientAppVerCode sends two strings and no userId. With literal wrapped style, each
        /// parameter name becomes a request element name, so renaming AppType or varString changes
        /// the wire format.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetClientAppVerCode", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetClientAppVerCode(string AppType, string varString) {
            // AppType comes first and varString second, matching the signature order.
            object[] results = this.Invoke("GetClientAppVerCode", new object[] {
                        AppType,
                        varString});
            // Returns the string reply, or null if the reply omits it.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// AppType and varString keep their synchronous order.
        /// </summary>
        public System.IAsyncResult BeginGetClientAppVerCode(string AppType, string varString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetClientAppVerCode", new object[] {
                        AppType,
                        varString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a GetClientAppVerCode request.
        /// </summary>
        public string EndGetClientAppVerCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// UpdateInitGetFile takes the same inputs as InitTransFile but adds an out int fileSize,
        /// so its reply carries two values, the string and the int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/UpdateInitGetFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateInitGetFile(int userId, model.TransFile transFile, string checkString, out int fileSize) {
            // The out fileSize is not sent; only userId, transFile and checkString go into the
            // array.
            object[] results = this.Invoke("UpdateInitGetFile", new object[] {
                        userId,
                        transFile,
                        checkString});
            // fileSize is at index 1 and the returned string at 0. Unboxing to int throws
            // NullReferenceException if the response leaves that slot null, because a null object
            // cannot be unboxed to a value type.
            fileSize = ((int)(results[1]));
            // The string is returned after fileSize has already been written to the caller's
            // variable.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The three inputs match the synchronous call. callback and asyncState follow.
        /// </summary>
        public System.IAsyncResult BeginUpdateInitGetFile(int userId, model.TransFile transFile, string checkString, System.AsyncCallback callback, object asyncState) {
            // The Begin method omits fileSize, which comes from EndUpdateInitGetFile.
            return this.BeginInvoke("UpdateInitGetFile", new object[] {
                        userId,
                        transFile,
                        checkString}, callback, asyncState);
        }
        
        public string EndUpdateInitGetFile(System.IAsyncResult asyncResult, out int fileSize) {
            // EndInvoke returns two slots here, matching the synchronous layout.
            object[] results = this.EndInvoke(asyncResult);
            // This is the same layout as UpdateInitGetFile. fileSize is at 1 and the string at 0.
            fileSize = ((int)(results[1]));
            // Returns the string from slot 0.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// UpdateGetFileData has the same shape as GetFileData, with five inputs, an int return and
        /// a base64 out byte array. Only the operation name differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/UpdateGetFileData", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateGetFileData(int userId, string fileName, int posBegin, int len, string checkString, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] data) {
            object[] results = this.Invoke("UpdateGetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString});
            // The update download chunk arrives as base64 in the response and is decoded to bytes
            // in index 1. The int return value is at index 0.
            data = ((byte[])(results[1]));
            // The int return is unboxed after data has been assigned.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Chunk bytes are available only from EndUpdateGetFileData.
        /// </summary>
        public System.IAsyncResult BeginUpdateGetFileData(int userId, string fileName, int posBegin, int len, string checkString, System.AsyncCallback callback, object asyncState) {
            // The request array holds only the five inputs.
            return this.BeginInvoke("UpdateGetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString}, callback, asyncState);
        }
        
        public int EndUpdateGetFileData(System.IAsyncResult asyncResult, out byte[] data) {
            // Faults in the download request are raised here, before any out value is set.
            object[] results = this.EndInvoke(asyncResult);
            // This mirrors UpdateGetFileData. The data is at 1 and the return value at 0.
            data = ((byte[])(results[1]));
            // Returns the int from slot 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// UpdateCancelGetFile takes the same identifying triple as CancelTransFile but is
        /// dispatched by its own operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/UpdateCancelGetFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateCancelGetFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("UpdateCancelGetFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            // The int result is unboxed from slot 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The triple order matches the synchronous call.
        /// </summary>
        public System.IAsyncResult BeginUpdateCancelGetFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateCancelGetFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request and unboxes its int.
        /// </summary>
        public int EndUpdateCancelGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// UpdateFinalGetFile uses the same triple and int result as UpdateCancelGetFile, so only
        /// the name string separates them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/UpdateFinalGetFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFinalGetFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("UpdateFinalGetFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            // The int reply is unboxed.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the same three inputs.
        /// </summary>
        public System.IAsyncResult BeginUpdateFinalGetFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateFinalGetFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the int result.
        /// </summary>
        public int EndUpdateFinalGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// UpdateGetMaxTransFileSize mirrors GetMaxTransFileSize, returning an int from the user
        /// pair, so it is capped at 2,147,483,647.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/UpdateGetMaxTransFileSize", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateGetMaxTransFileSize(int userId, string checkString) {
            object[] results = this.Invoke("UpdateGetMaxTransFileSize", new object[] {
                        userId,
                        checkString});
            // The int is unboxed from slot 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The user pair is the whole request.
        /// </summary>
        public System.IAsyncResult BeginUpdateGetMaxTransFileSize(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateGetMaxTransFileSize", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public int EndUpdateGetMaxTransFileSize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// addCompany, modifyCompany and deleteCompany each send a whole model.Company object
        /// between userId and checkString and return bool. Their lowercase names must match the
        /// server's case exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/addCompany", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addCompany(int userId, model.Company data, string checkString) {
            object[] results = this.Invoke("addCompany", new object[] {
                        userId,
                        data,
                        checkString});
            // The bool reply is unboxed. A missing value throws instead of reading as false.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The lowercase name is appended directly to Begin, as in BeginaddCompany.
        /// </summary>
        public System.IAsyncResult BeginaddCompany(int userId, model.Company data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addCompany", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request and unboxes the bool.
        /// </summary>
        public bool EndaddCompany(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The same shape as addCompany. Only the operation name string decides which server
        /// operation receives the Company object.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/modifyCompany", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyCompany(int userId, model.Company data, string checkString) {
            object[] results = this.Invoke("modifyCompany", new object[] {
                        userId,
                        data,
                        checkString});
            // The bool reply is unboxed from slot 0.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the Company object in the middle slot.
        /// </summary>
        public System.IAsyncResult BeginmodifyCompany(int userId, model.Company data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyCompany", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the unboxed bool.
        /// </summary>
        public bool EndmodifyCompany(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// deleteCompany serializes the full Company object, not just an identifier, so every
        /// serialized member of data goes into the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/deleteCompany", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteCompany(int userId, model.Company data, string checkString) {
            object[] results = this.Invoke("deleteCompany", new object[] {
                        userId,
                        data,
                        checkString});
            // The bool reply is unboxed.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The Company object is held in the argument array until it is serialized.
        /// </summary>
        public System.IAsyncResult BegindeleteCompany(int userId, model.Company data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteCompany", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public bool EnddeleteCompany(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// userId and id are adjacent ints. getCompanyById(5, 12, s) sends userId 5 and id 12,
        /// while writing (12, 5, s) compiles and sends userId 12 and id 5.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getCompanyById", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Company getCompanyById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getCompanyById", new object[] {
                        userId,
                        id,
                        checkString});
            // A single model.Company, not an array. The reference cast yields null when the reply
            // has no company element.
            return ((model.Company)(results[0]));
        }
        
        /// <summary>
        /// userId and id keep their order ahead of checkString.
        /// </summary>
        public System.IAsyncResult BegingetCompanyById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCompanyById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Company from slot 0, or null.
        /// </summary>
        public model.Company EndgetCompanyById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Company)(results[0]));
        }
        
        /// <summary>
        /// getAllCompany returns an array of model.Company from the user pair.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getAllCompany", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Company[] getAllCompany(int userId, string checkString) {
            object[] results = this.Invoke("getAllCompany", new object[] {
                        userId,
                        checkString});
            // The array cast passes null through, as with the other list queries.
            return ((model.Company[])(results[0]));
        }
        
        /// <summary>
        /// Only the user pair is sent.
        /// </summary>
        public System.IAsyncResult BegingetAllCompany(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllCompany", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the array or null.
        /// </summary>
        public model.Company[] EndgetAllCompany(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Company[])(results[0]));
        }
        
        /// <summary>
        /// The condition string is sent as is between userId and checkString. The proxy does not
        /// inspect or alter it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getCompanyByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Company[] getCompanyByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getCompanyByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // Returns the array, which may be null.
            return ((model.Company[])(results[0]));
        }
        
        /// <summary>
        /// condition stays in the second slot.
        /// </summary>
        public System.IAsyncResult BegingetCompanyByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCompanyByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public model.Company[] EndgetCompanyByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Company[])(results[0]));
        }
        
        /// <summary>
        /// getCompanyCountByCondition takes the same inputs as getCompanyByCondition but returns an
        /// int instead of an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getCompanyCountByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getCompanyCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getCompanyCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // The int is unboxed, so a count in the reply must fit the int range.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The same three inputs in the same order.
        /// </summary>
        public System.IAsyncResult BegingetCompanyCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCompanyCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int reply.
        /// </summary>
        public int EndgetCompanyCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// setString comes before condition, and both are strings, so swapping them compiles and
        /// sends each value under the other's element name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/updateCompanyByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateCompanyByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateCompanyByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            // The bool reply is unboxed.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// setString and condition keep the synchronous order.
        /// </summary>
        public System.IAsyncResult BeginupdateCompanyByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateCompanyByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public bool EndupdateCompanyByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// getMaxCompanyId returns an int from the user pair.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/getMaxCompanyId", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxCompanyId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxCompanyId", new object[] {
                        userId,
                        checkString});
            // The int is unboxed from slot 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the same two inputs.
        /// </summary>
        public System.IAsyncResult BegingetMaxCompanyId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxCompanyId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the unboxed int.
        /// </summary>
        public int EndgetMaxCompanyId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// deleteCompanyByCondition sends a condition string rather than a Company object, unlike
        /// deleteCompany.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/deleteCompanyByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteCompanyByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteCompanyByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // The bool reply is unboxed.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// condition keeps its place between userId and checkString.
        /// </summary>
        public System.IAsyncResult BegindeleteCompanyByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteCompanyByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request.
        /// </summary>
        public bool EnddeleteCompanyByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        // 以下为 NetEngine 的文件、查询与邮件操作
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/FindForString", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FindForString(int userId, string sql, string tableName, string checkString) {
            // FindForString has only this synchronous form in the class, so the calling thread
            // blocks until the reply arrives or Invoke throws. sql and tableName are two adjacent
            // strings whose order must match the signature.
            object[] results = this.Invoke("FindForString", new object[] {
                        userId,
                        sql,
                        tableName,
                        checkString});
            // Returns a single string, or null if the reply omits it.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/FindForStrings", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] FindForStrings(int userId, string sql, string tableName, string checkString) {
            // FindForStrings sends the same four inputs as FindForString but returns a string
            // array.
            object[] results = this.Invoke("FindForStrings", new object[] {
                        userId,
                        sql,
                        tableName,
                        checkString});
            // The string[] cast passes null through, so callers must check for null before
            // iterating.
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/CreateDir", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreateDir(int userId, string path, string checkString) {
            // CreateDir sends path as a plain string between userId and checkString. The call
            // blocks until the bool reply returns.
            object[] results = this.Invoke("CreateDir", new object[] {
                        userId,
                        path,
                        checkString});
            // The bool is unboxed from slot 0, and a missing value throws.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/CopyFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CopyFile(int userId, string fileName, string fromDir, string toDir, string checkString) {
            // CopyFile sends fileName, fromDir and toDir in that order. All three are strings, so
            // a swapped fromDir and toDir still compiles.
            object[] results = this.Invoke("CopyFile", new object[] {
                        userId,
                        fileName,
                        fromDir,
                        toDir,
                        checkString});
            // The bool reply is unboxed.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteFile", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteFile(int userId, string dir, string fileName, string checkString) {
            // DeleteFile puts dir before fileName, the opposite of CopyFile where fileName comes
            // first, so the two calls must not share an argument order.
            object[] results = this.Invoke("DeleteFile", new object[] {
                        userId,
                        dir,
                        fileName,
                        checkString});
            // The bool reply is unboxed from slot 0.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SendMail", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendMail(int userId, string to, string subject, string body, string checkString) {
            // SendMail sends to, subject and body as three adjacent strings, so their order is
            // checked only by position.
            object[] results = this.Invoke("SendMail", new object[] {
                        userId,
                        to,
                        subject,
                        body,
                        checkString});
            // Returns the unboxed bool. Transport failures surface as WebException from Invoke
            // before this line runs.
            return ((bool)(results[0]));
        }
    }
}
