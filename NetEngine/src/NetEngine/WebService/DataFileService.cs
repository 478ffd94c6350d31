/*
 * Acts as a SOAP client proxy for the remote file transfer service, built on
 * SoapHttpClientProtocol. Each operation comes as a blocking method plus a Begin/End pair. The
 * blocking method and Begin pack the input arguments into an object array and pass it, with the
 * operation name, to Invoke or BeginInvoke. The blocking method and End unpack the reply array,
 * where index 0 holds the return value and index 1 the out parameter. Url is set by the
 * constructor and replaced by NetDataFileEngine.Init, and it decides which server each call goes
 * to.
 */
namespace NetEngine.WebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;

    /// <summary>
    ///此源代码由 wsdl 自动生成。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DataFileServiceSoap", Namespace="http://tempuri.org/")]
    public class DataFileService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DataFileService() {
            // This default endpoint applies only until Url is reassigned; NetDataFileEngine.Init
            // overwrites it with the address it builds.
            this.Url = "http://localhost/TransServer/Service/DataFileService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InitTransFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitTransFile(int userId, model.TransFile transFile, string checkString) {
            // Invoke serializes the array by position against this method's parameters, so the
            // elements must stay in declaration order; the SOAPAction and the wrapped literal
            // style come from the attribute above.
            object[] results = this.Invoke("InitTransFile", new object[] {
                        userId,
                        transFile,
                        checkString});
            // Element 0 is cast to the string reply; a reply of another type throws
            // InvalidCastException here.
            return ((string)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginInitTransFile(int userId, model.TransFile transFile, string checkString, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking; callback runs when the reply arrives, and
            // asyncState is handed back through the returned IAsyncResult.
            return this.BeginInvoke("InitTransFile", new object[] {
                        userId,
                        transFile,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndInitTransFile(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call begun above, rethrows any failure from it, and returns
            // the same reply array that the blocking form gets.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/TransFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TransFile(int userId, string fileName, int posBegin, int len, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, string checkString) {
            // data travels as base64 text inside its XML element because of the DataType on that
            // parameter, so a chunk grows by about a third on the wire; posBegin and len go as
            // plain integers.
            object[] results = this.Invoke("TransFile", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        data,
                        checkString});
            // The integer status is unboxed from element 0; NetDataFileEngine maps any exception
            // thrown here to -5.
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginTransFile(int userId, string fileName, int posBegin, int len, byte[] data, string checkString, System.AsyncCallback callback, object asyncState) {
            // The async form has no SOAP attribute of its own; BeginInvoke looks up the settings
            // of the TransFile method by the name passed here.
            return this.BeginInvoke("TransFile", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndTransFile(System.IAsyncResult asyncResult) {
            // Only the status comes back for an upload chunk, so only element 0 is read.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CancelTransFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CancelTransFile(int userId, string fileName, string checkString) {
            // Only the user, the file name and the check string are sent to cancel an upload.
            object[] results = this.Invoke("CancelTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginCancelTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndCancelTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FinalTransFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FinalTransFile(int userId, string fileName, string checkString) {
            // Uses the same three-argument request shape as the cancel call; only the operation
            // name and the SOAPAction differ.
            object[] results = this.Invoke("FinalTransFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginFinalTransFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FinalTransFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndFinalTransFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InitGetFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitGetFile(int userId, model.TransFile transFile, string checkString, out int fileSize) {
            // The out parameter fileSize is not part of the request; only the three inputs are
            // sent.
            object[] results = this.Invoke("InitGetFile", new object[] {
                        userId,
                        transFile,
                        checkString});
            // The reply carries the out value at index 1, after the return value at index 0, and
            // both are read from the same array.
            fileSize = ((int)(results[1]));
            return ((string)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginInitGetFile(int userId, model.TransFile transFile, string checkString, System.AsyncCallback callback, object asyncState) {
            // Begin takes no fileSize argument because out values exist only in the reply;
            // EndInitGetFile supplies it.
            return this.BeginInvoke("InitGetFile", new object[] {
                        userId,
                        transFile,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndInitGetFile(System.IAsyncResult asyncResult, out int fileSize) {
            // Unpacks the reply in the same layout as the blocking InitGetFile.
            object[] results = this.EndInvoke(asyncResult);
            fileSize = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFileData(int userId, string fileName, int posBegin, int len, string checkString, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] data) {
            // The chunk position and length go out, and the bytes come back base64-decoded into
            // data from reply element 1.
            object[] results = this.Invoke("GetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString});
            // data is assigned before the status is returned, so both come from one reply.
            data = ((byte[])(results[1]));
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginGetFileData(int userId, string fileName, int posBegin, int len, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFileData", new object[] {
                        userId,
                        fileName,
                        posBegin,
                        len,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetFileData(System.IAsyncResult asyncResult, out byte[] data) {
            // Mirrors GetFileData, with the status at index 0 and the downloaded bytes at index 1.
            object[] results = this.EndInvoke(asyncResult);
            data = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CancelGetFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CancelGetFile(int userId, string fileName, string checkString) {
            // The request layout matches CancelTransFile but targets the download-side operation
            // name.
            object[] results = this.Invoke("CancelGetFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginCancelGetFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelGetFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndCancelGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FinalGetFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FinalGetFile(int userId, string fileName, string checkString) {
            // Closes a download with the same three inputs as the cancel call.
            object[] results = this.Invoke("FinalGetFile", new object[] {
                        userId,
                        fileName,
                        checkString});
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginFinalGetFile(int userId, string fileName, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FinalGetFile", new object[] {
                        userId,
                        fileName,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndFinalGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMaxTransFileSize", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMaxTransFileSize(int userId, string checkString) {
            // Only the user id and the check string are sent; the reply holds the size limit as an
            // integer at index 0.
            object[] results = this.Invoke("GetMaxTransFileSize", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }

	/// <remarks/>
        public System.IAsyncResult BeginGetMaxTransFileSize(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMaxTransFileSize", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetMaxTransFileSize(System.IAsyncResult asyncResult) {
            // Unboxes the same integer limit that the blocking form returns.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
    }
}
