/*
 * Acts as a client-side proxy that turns C# calls into SOAP requests to a remote document web
 * service and turns the responses back into typed values. Nineteen operations are exposed, each in
 * three forms: a blocking call, a Begin method that starts the same request without waiting, and
 * an End method that waits for the reply and unpacks it. Every form goes through the Invoke,
 * BeginInvoke or EndInvoke methods inherited from SoapHttpClientProtocol. These serialize the
 * argument array by position and return an object array whose first slot holds the return value
 * and whose later slots hold out parameters. The proxy keeps no state of its own beyond the
 * endpoint Url chosen in the constructor, so the order of upload or download calls is left to the
 * caller and the server.
 */
namespace NetDocumentEngine.DocumentWebService {
    /// <summary>
    /// The binding name and namespace must match the service description the server publishes.
    /// Together with the per-method attributes they set the XML element names and namespaces sent
    /// on the wire, so changing them produces requests the server no longer recognizes.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentServiceSoap", Namespace="http://www.docs-vendor.example/webservices/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DocumentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Picks the endpoint once per instance; a caller may still assign Url afterwards to point
        /// this one proxy at another server.
        /// </summary>
        public DocumentService() {
            // Reads the appSettings entry with exactly this key from the application
            // configuration; a missing key yields null rather than an exception.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["NDocEngine.DocumentWebService.DocumentService"];
            // Any value present in the configuration is used as is, whatever its text; only a
            // missing key reaches the fallback.
            if ((urlSetting != null)) {
                // Appending an empty string leaves the configured value unchanged.
                this.Url = (urlSetting + "");
            }
            else {
                // Fallback endpoint used when the configuration entry is absent; requests then go
                // to the local host.
                this.Url = "http://localhost/TransServer/Service/DocumentService.asmx";
            }
        }
        
        /// <summary>
        /// Every operation in this class uses literal use and wrapped style. With wrapped style the
        /// arguments are sent as child elements of one element named after the operation, and those
        /// child elements take the C# parameter names, so renaming userId, data or checkString
        /// changes the request the server receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/addDocument", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addDocument(int userId, model.Document data, string checkString) {
            // Invoke looks up this method's attributes by the name string, so the string must stay
            // equal to the C# method name. The array order must match the parameter order, because
            // the serializer pairs values with parameters by position.
            object[] results = this.Invoke("addDocument", new object[] {
                        userId,
                        data,
                        checkString});
            // Slot 0 holds the deserialized return value; casting it to bool unboxes it, which
            // throws if that slot is null.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts the same addDocument request and returns at once. The callback, if given, runs
        /// when the response arrives, and asyncState comes back unchanged through the returned
        /// IAsyncResult's AsyncState.
        /// </summary>
        public System.IAsyncResult BeginaddDocument(int userId, model.Document data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addDocument", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginaddDocument on this same proxy. It blocks
        /// until the response is in, and a SOAP fault or transport error from the request is raised
        /// here rather than in the Begin call.
        /// </summary>
        public bool EndaddDocument(System.IAsyncResult asyncResult) {
            // EndInvoke returns the same layout as Invoke, so slot 0 again holds the return value.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends the same three arguments as addDocument under its own action name; how the two
        /// differ is decided only by the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/modifyDocument", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyDocument(int userId, model.Document data, string checkString) {
            object[] results = this.Invoke("modifyDocument", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same non-blocking pattern as BeginaddDocument; finish it with EndmodifyDocument.
        /// </summary>
        public System.IAsyncResult BeginmodifyDocument(int userId, model.Document data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyDocument", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        public bool EndmodifyDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletion here takes a whole Document rather than an id, so the caller must supply a
        /// Document instance; which of its fields the server reads is not decided in this class.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/deleteDocument", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteDocument(int userId, model.Document data, string checkString) {
            object[] results = this.Invoke("deleteDocument", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BegindeleteDocument(int userId, model.Document data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteDocument", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the deleteDocument response arrives; the IAsyncResult must come from
        /// BegindeleteDocument on this proxy.
        /// </summary>
        public bool EnddeleteDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Unlike the operations that pass a Document, this one sends only an integer id alongside
        /// userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/getDocumentById", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Document getDocumentById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getDocumentById", new object[] {
                        userId,
                        id,
                        checkString});
            // If slot 0 is null, the reference cast yields null instead of throwing, so callers
            // must expect a null Document.
            return ((model.Document)(results[0]));
        }
        
        public System.IAsyncResult BegingetDocumentById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDocumentById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Like the blocking form, this returns null when slot 0 is null.
        /// </summary>
        public model.Document EndgetDocumentById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Document)(results[0]));
        }
        
        /// <summary>
        /// Takes no filter beyond userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/getAllDocument", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Document[] getAllDocument(int userId, string checkString) {
            object[] results = this.Invoke("getAllDocument", new object[] {
                        userId,
                        checkString});
            // A null slot becomes a null array rather than an empty one, so callers should test
            // for null before iterating.
            return ((model.Document[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllDocument(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllDocument", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        public model.Document[] EndgetAllDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Document[])(results[0]));
        }
        
        /// <summary>
        /// The proxy sends the condition string unaltered; it neither checks nor rewrites it, apart
        /// from the XML escaping the serializer applies to any string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/getDocumentByCondition", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Document[] getDocumentByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getDocumentByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.Document[])(results[0]));
        }
        
        public System.IAsyncResult BegingetDocumentByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDocumentByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        public model.Document[] EndgetDocumentByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Document[])(results[0]));
        }
        
        /// <summary>
        /// Takes the same arguments as getDocumentByCondition but receives only an int instead of
        /// the documents themselves.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/getDocumentCountByCondition", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getDocumentCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getDocumentCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // Unboxing to int throws if slot 0 is null.
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BegingetDocumentCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDocumentCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        public int EndgetDocumentCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// setString and condition are sent in that order as separately named elements. Swapping
        /// the two arguments at a call site still compiles, since both are strings, but sends each
        /// value under the other's element name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/updateDocumentByCondition", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateDocumentByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateDocumentByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginupdateDocumentByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateDocumentByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        public bool EndupdateDocumentByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The proxy only unboxes the server's figure; it does not cache it, so each call makes a
        /// fresh request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/getMaxDocumentId", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxDocumentId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxDocumentId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BegingetMaxDocumentId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxDocumentId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        public int EndgetMaxDocumentId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Unlike deleteDocument, which sends a Document, this sends a condition string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/deleteDocumentByCondition", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteDocumentByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteDocumentByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BegindeleteDocumentByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteDocumentByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        public bool EnddeleteDocumentByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// InitTransFile, TransFile, CancelTransFile and FinalTransFile share the TransFile name.
        /// Only this one takes a model.TransFile; the others identify the file by a fileName
        /// string. The string returned here is handed to the caller without being interpreted.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/InitTransFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitTransFile(int userId, model.TransFile transFile, string checkString) {
            object[] results = this.Invoke("InitTransFile", new object[] {
                        userId,
                        transFile,
                        checkString});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginInitTransFile(int userId, model.TransFile transFile, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitTransFile", new object[] {
                        userId,
                        transFile,
                        checkString}, callback, asyncState);
        }
        
        public string EndInitTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The XmlElement attribute makes the serializer write data as base64 text, which takes
        /// four characters for every three bytes, so a 3000-byte chunk travels as 4000 characters.
        /// posBegin and len are sent as plain ints beside it and are not checked against
        /// data.Length here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/TransFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TransFile(int userId, string fileName, int posBegin, int len, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, string checkString) {
            // The order of the six values must match the parameter list, because each value is
            // serialized under the parameter name at the same position.
            object[] results = this.Invoke("TransFile", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        data,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// BeginInvoke finds the operation by its name string, so the attributes declared on
        /// TransFile, including the base64 encoding of data, apply to this non-blocking form as
        /// well.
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
        /// Returns the server's int, unboxed from slot 0; this throws if that slot is null.
        /// </summary>
        public int EndTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Takes only the file name, with no data or position.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/CancelTransFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CancelTransFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("CancelTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginCancelTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        public int EndCancelTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Has the same arguments as CancelTransFile and differs only in the action name sent, so
        /// calling the wrong one of the two sends a different operation to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/FinalTransFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FinalTransFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("FinalTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginFinalTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FinalTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        public int EndFinalTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Besides its string return value, the server's response carries fileSize as a second
        /// output value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/InitGetFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitGetFile(int userId, model.TransFile transFile, string checkString, out int fileSize) {
            // Only the three inputs go into the request array; the out parameter is not sent.
            object[] results = this.Invoke("InitGetFile", new object[] {
                        userId,
                        transFile,
                        checkString});
            // Out parameters follow the return value in the results array, so fileSize sits in
            // slot 1. It is assigned before the return, so it is set whenever the method returns
            // normally; unboxing throws if slot 1 is null.
            fileSize = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginInitGetFile(int userId, model.TransFile transFile, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitGetFile", new object[] {
                        userId,
                        transFile,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// In the non-blocking form the out parameter moves to the End method, because its value
        /// exists only after the response has arrived.
        /// </summary>
        public string EndInitGetFile(System.IAsyncResult asyncResult, out int fileSize) {
            object[] results = this.EndInvoke(asyncResult);
            fileSize = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Mirrors TransFile in the other direction: posBegin and len go to the server, and the
        /// bytes come back through the base64-encoded out parameter data rather than through the
        /// return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/GetFileData", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFileData(int userId, string fileName, int posBegin, int len, string checkString, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] data) {
            // data is absent from the request array because it is output only.
            object[] results = this.Invoke("GetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString});
            // Slot 1 holds the received bytes. The cast passes null through, and the array's
            // length is whatever the server sent; this code does not compare it with len.
            data = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFileData(int userId, string fileName, int posBegin, int len, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// As in EndInitGetFile, the out value is read from slot 1 only once the response is
        /// complete.
        /// </summary>
        public int EndGetFileData(System.IAsyncResult asyncResult, out byte[] data) {
            object[] results = this.EndInvoke(asyncResult);
            data = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Has the same arguments as FinalGetFile; only the action name differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/CancelGetFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CancelGetFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("CancelGetFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginCancelGetFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelGetFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        public int EndCancelGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/FinalGetFile", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FinalGetFile(int userId, string fileName, string checkString) {
            object[] results = this.Invoke("FinalGetFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginFinalGetFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FinalGetFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        public int EndFinalGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Needs only userId and checkString. The proxy never applies the returned figure itself,
        /// and TransFile and GetFileData do not check chunk sizes against it, so any size limit
        /// must be enforced by the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.docs-vendor.example/webservices/GetMaxTransFileSize", RequestNamespace="http://www.docs-vendor.example/webservices/", ResponseNamespace="http://www.docs-vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMaxTransFileSize(int userId, string checkString) {
            object[] results = this.Invoke("GetMaxTransFileSize", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMaxTransFileSize(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMaxTransFileSize", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        public int EndGetMaxTransFileSize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
    }
}
