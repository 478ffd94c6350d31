/*
 * Acts as a client-side SOAP proxy. Each public operation packs its arguments into an object
 * array, passes it with the operation name to the Invoke, BeginInvoke or EndInvoke it inherits
 * from SoapHttpClientProtocol, and casts the first element of the returned array to the declared
 * result type. The operations cover projects, project groups and the ProDatabase, ProDoc,
 * ProState, ProMark, ProEvent, ProSummary and ProFeedback records, plus several flag queries. Most
 * of them forward a userId and a checkString that the server receives unchanged. Every operation
 * has a blocking form and a Begin/End pair, and each Begin must be finished by its matching End on
 * the IAsyncResult it returned. The class declares no fields and relies on inherited settings such
 * as Url, which the constructor sets.
 */
namespace NetProjectEngine.ProjectWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using model;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and DesignerCategory "code"
    /// makes design tools open the class as code. WebServiceBinding names the SOAP binding and its
    /// XML namespace. The base class supplies the HTTP transport and the XML serialization of
    /// arguments and results, and it turns SOAP faults into SoapException. That leaves the methods
    /// below only the job of marshalling arguments and casting results.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ProjectServiceSoap", Namespace="http://www.solvanor.example/webservices/")]
    public class ProjectService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sets the endpoint that every request from this instance is posted to. A caller targeting
        /// another server assigns Url after construction and before the first call, because Invoke
        /// and BeginInvoke read it each time they build a request.
        /// </summary>
        public ProjectService() {
            this.Url = "http://localhost/TransServer/Service/ProjectService.asmx";
        }
        
        /// <summary>
        /// The first attribute argument becomes the SOAPAction header. With Literal use and Wrapped
        /// style, userId, data and checkString travel as child elements of one addProject element
        /// in the request namespace, and the int comes back inside an addProjectResponse element.
        /// Invoke finds this attribute by looking the method up through the name string it is
        /// given, so that string and the method name must stay identical.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addProject(int userId, model.Project data, string checkString) {
            // Element i of this array is written as parameter i of addProject. Keeping userId,
            // data and checkString in declaration order is what puts each value in its matching
            // XML element.
            object[] results = this.Invoke("addProject", new object[] {
                        userId,
                        data,
                        checkString});
            // Invoke returns the return value at index 0, followed by any out parameters, of which
            // there are none here. A reply carrying 7 yields results = {7}, and the method returns
            // 7. A SOAP fault makes Invoke throw SoapException before this cast runs.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts the same addProject exchange without blocking. BeginInvoke looks up the
        /// synchronous addProject by name and reuses its attribute, which is why this method needs
        /// none of its own. The callback runs when the reply arrives, and asyncState comes back as
        /// IAsyncResult.AsyncState.
        /// </summary>
        public System.IAsyncResult BeginaddProject(int userId, model.Project data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProject", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginaddProject. EndInvoke waits until the
        /// reply is in, rethrows any fault or transport error, and yields the same array shape as
        /// Invoke, so index 0 holds the int.
        /// </summary>
        public int EndaddProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends the same three arguments as addProject under its own SOAPAction. Its response
        /// element carries a bool rather than an int, so the two operations cannot share a result
        /// cast.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProject(int userId, model.Project data, string checkString) {
            object[] results = this.Invoke("modifyProject", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// This array must list userId, data and checkString exactly as modifyProject declares
        /// them. BeginInvoke serializes against that synchronous signature, not against this
        /// method's own parameter list.
        /// </summary>
        public System.IAsyncResult BeginmodifyProject(int userId, model.Project data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProject", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes a bool. Passing it the IAsyncResult from BeginaddProject would throw
        /// InvalidCastException, because that call's results[0] is a boxed int.
        /// </summary>
        public bool EndmodifyProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends the whole Project in data rather than a bare id, so the serialized Project element
        /// is all the server gets to identify the record. The bool it answers with is returned
        /// unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProject(int userId, model.Project data, string checkString) {
            object[] results = this.Invoke("deleteProject", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking deleteProject. If callback is null, the caller must poll IsCompleted or
        /// wait on AsyncWaitHandle of the returned IAsyncResult, or simply call EnddeleteProject,
        /// which blocks.
        /// </summary>
        public System.IAsyncResult BegindeleteProject(int userId, model.Project data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProject", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the request finishes if it has not already. Call it once
        /// per BegindeleteProject so that errors from the exchange are observed rather than lost.
        /// </summary>
        public bool EnddeleteProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Unlike the write operations, this one sends an int id in the middle slot instead of a
        /// Project. The response wrapper holds a Project element, which the serializer turns into a
        /// model.Project.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProjectById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Project getProjectById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProjectById", new object[] {
                        userId,
                        id,
                        checkString});
            // Casting to a reference type lets null through. If the deserialized reply leaves
            // index 0 empty, the caller receives null here instead of an exception and must check
            // before use.
            return ((model.Project)(results[0]));
        }
        
        /// <summary>
        /// Keeps the userId, id, checkString order. Both ints are the same type, so swapping userId
        /// and id would compile and serialize without complaint but ask for the wrong record.
        /// </summary>
        public System.IAsyncResult BegingetProjectById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProjectById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a getProjectById call and casts index 0 to model.Project. The same null
        /// pass-through as the blocking form applies.
        /// </summary>
        public model.Project EndgetProjectById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Project)(results[0]));
        }
        
        /// <summary>
        /// Takes only userId and checkString, so the wrapped request has two child elements, and
        /// the response carries a single int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProjectId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProjectId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProjectId", new object[] {
                        userId,
                        checkString});
            // For a reply of 128, results is {128} and the unboxing returns 128.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking getMaxProjectId. Its two-element array mirrors the synchronous signature it
        /// is serialized against.
        /// </summary>
        public System.IAsyncResult BegingetMaxProjectId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProjectId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from the completed getMaxProjectId exchange. Faults and transport errors
        /// from that exchange are rethrown here by EndInvoke.
        /// </summary>
        public int EndgetMaxProjectId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns model.Project[]. The serializer builds a new array from each reply, so a caller
        /// can keep or change what it receives without affecting later results.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Project[] getAllProject(int userId, string checkString) {
            object[] results = this.Invoke("getAllProject", new object[] {
                        userId,
                        checkString});
            // The cast passes a null array through unchanged. Code that iterates the result should
            // therefore handle null as well as an empty array.
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Starts getAllProject asynchronously with only userId and checkString in the argument
        /// array.
        /// </summary>
        public System.IAsyncResult BegingetAllProject(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProject", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Casts the finished reply to model.Project[]. Pairing it with an IAsyncResult from an
        /// int-returning Begin method would fail at this cast with InvalidCastException.
        /// </summary>
        public model.Project[] EndgetAllProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Has the same parameters and return type as getAllProject but a different SOAPAction and
        /// wrapper name. On the client the two calls differ only in the operation string, so
        /// whatever distinguishes their results is decided by the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProjectFromCatch", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Project[] getAllProjectFromCatch(int userId, string checkString) {
            object[] results = this.Invoke("getAllProjectFromCatch", new object[] {
                        userId,
                        checkString});
            // Same array handling as getAllProject: the serializer produces a new array, and a
            // null result stays null.
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProjectFromCatch. The string passed to BeginInvoke must match the
        /// synchronous method's name so its SOAP attribute is found.
        /// </summary>
        public System.IAsyncResult BegingetAllProjectFromCatch(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProjectFromCatch", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProjectFromCatch and returns the Project array from index 0.
        /// </summary>
        public model.Project[] EndgetAllProjectFromCatch(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Void operation. The response wrapper has no return element, so success is signalled only
        /// by Invoke returning without an exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/LoadAllProjectToCatch", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LoadAllProjectToCatch(int userId, string checkString) {
            // Invoke still waits for the server's reply before returning. This call therefore
            // blocks for the full round trip even though it yields no value, and its result array
            // is dropped.
            this.Invoke("LoadAllProjectToCatch", new object[] {
                        userId,
                        checkString});
        }
        
        /// <summary>
        /// Begin half of LoadAllProjectToCatch, the one operation here whose End returns nothing.
        /// EndLoadAllProjectToCatch must still be called for a fault or transport error to surface.
        /// </summary>
        public System.IAsyncResult BeginLoadAllProjectToCatch(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadAllProjectToCatch", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Calls EndInvoke only to wait for completion and rethrow any SoapException or
        /// WebException. The returned array carries nothing and is discarded.
        /// </summary>
        public void EndLoadAllProjectToCatch(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// condition goes out as a plain string element between userId and checkString, unchanged
        /// apart from the XML encoding the serializer applies. How it is interpreted is entirely up
        /// to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProjectByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Project[] getProjectByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProjectByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // Returns whatever Project array the server produced for the condition. No filtering,
            // sorting or paging happens on the client.
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking getProjectByCondition. userId, condition and checkString must stay in the
        /// synchronous method's order.
        /// </summary>
        public System.IAsyncResult BegingetProjectByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProjectByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProjectByCondition. A null array passes through the cast, as in the blocking
        /// form.
        /// </summary>
        public model.Project[] EndgetProjectByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Takes the same condition string as getProjectByCondition but returns only an int, so a
        /// caller can learn a size without transferring the array. The two are separate round
        /// trips, so a count and a later list can differ if the data changes in between.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProjectCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProjectCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProjectCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // A reply of 12 unboxes to 12. The value is the server's figure, with no client-side
            // check against any array.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProjectCountByCondition, with the same three-argument order as the
        /// blocking call.
        /// </summary>
        public System.IAsyncResult BegingetProjectCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProjectCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the count from the completed call. Passing an IAsyncResult from a bool or array
        /// operation throws InvalidCastException here.
        /// </summary>
        public int EndgetProjectCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Arguments go out as userId, setString, condition, checkString. setString and condition
        /// are both strings, so swapping them compiles and serializes silently while sending each
        /// value in the other's element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProjectByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProjectByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProjectByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            // Returns the server's bool for the update without any client-side interpretation.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Must list setString before condition, as updateProjectByCondition does, because
        /// BeginInvoke maps array positions onto that method's parameters.
        /// </summary>
        public System.IAsyncResult BeginupdateProjectByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProjectByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the bool result of the finished updateProjectByCondition call. Errors from the
        /// exchange are rethrown by EndInvoke first.
        /// </summary>
        public bool EndupdateProjectByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same parameters and bool result as modifyProject. Only the operation name and SOAPAction
        /// differ, so which server operation runs is chosen solely by the string passed to Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/disableProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool disableProject(int userId, model.Project data, string checkString) {
            object[] results = this.Invoke("disableProject", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts disableProject without blocking. The Project passed in data is serialized when
        /// the request is built.
        /// </summary>
        public System.IAsyncResult BegindisableProject(int userId, model.Project data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("disableProject", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends disableProject and unboxes its bool.
        /// </summary>
        public bool EnddisableProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Mirror of disableProject with a different operation name. Calling it sends the same
        /// three elements under the enableProject wrapper.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/enableProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool enableProject(int userId, model.Project data, string checkString) {
            object[] results = this.Invoke("enableProject", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of enableProject. Its operation string must match the method name that
        /// carries the attribute above.
        /// </summary>
        public System.IAsyncResult BeginenableProject(int userId, model.Project data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("enableProject", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends enableProject. Pairing it with BegindisableProject's IAsyncResult would not fail at
        /// the cast, since both return bool, but it would report the disable call's result.
        /// </summary>
        public bool EndenableProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Third operation with modifyProject's exact shape. It is distinguished from enableProject
        /// and disableProject only by its name and SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/closeProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool closeProject(int userId, model.Project data, string checkString) {
            object[] results = this.Invoke("closeProject", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking closeProject. The callback, if given, runs once the response has been
        /// received or the request has failed.
        /// </summary>
        public System.IAsyncResult BegincloseProject(int userId, model.Project data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("closeProject", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends closeProject and returns the unboxed bool.
        /// </summary>
        public bool EndcloseProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProjectGroup in data and, unlike addProject, gets back a bool rather than an
        /// int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProjectGroup", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProjectGroup(int userId, model.ProjectGroup data, string checkString) {
            object[] results = this.Invoke("addProjectGroup", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of addProjectGroup, with the same userId, data, checkString order as the
        /// synchronous method.
        /// </summary>
        public System.IAsyncResult BeginaddProjectGroup(int userId, model.ProjectGroup data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProjectGroup", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the bool from addProjectGroup. Using BeginaddProject's IAsyncResult here would
        /// throw InvalidCastException, because that result is an int.
        /// </summary>
        public bool EndaddProjectGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends the ProjectGroup under the modifyProjectGroup SOAPAction and returns the server's
        /// bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProjectGroup", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProjectGroup(int userId, model.ProjectGroup data, string checkString) {
            object[] results = this.Invoke("modifyProjectGroup", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking modifyProjectGroup. The asyncState object is returned untouched through
        /// IAsyncResult.AsyncState for the callback to use.
        /// </summary>
        public System.IAsyncResult BeginmodifyProjectGroup(int userId, model.ProjectGroup data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProjectGroup", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProjectGroup. It blocks if the reply has not arrived yet.
        /// </summary>
        public bool EndmodifyProjectGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Identifies the group to delete only through the serialized ProjectGroup element, not a
        /// separate id argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProjectGroup", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProjectGroup(int userId, model.ProjectGroup data, string checkString) {
            object[] results = this.Invoke("deleteProjectGroup", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProjectGroup.
        /// </summary>
        public System.IAsyncResult BegindeleteProjectGroup(int userId, model.ProjectGroup data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProjectGroup", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProjectGroup and returns its bool.
        /// </summary>
        public bool EnddeleteProjectGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends userId, an int id and checkString, and deserializes the reply into a
        /// model.ProjectGroup.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProjectGroupById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProjectGroup getProjectGroupById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProjectGroupById", new object[] {
                        userId,
                        id,
                        checkString});
            // A null ProjectGroup at index 0 passes through the cast, so callers should test the
            // result before dereferencing it.
            return ((model.ProjectGroup)(results[0]));
        }
        
        /// <summary>
        /// Starts getProjectGroupById. userId and id are both int, so their order in the array
        /// cannot be checked by the compiler.
        /// </summary>
        public System.IAsyncResult BegingetProjectGroupById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProjectGroupById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProjectGroupById and casts the reply to model.ProjectGroup.
        /// </summary>
        public model.ProjectGroup EndgetProjectGroupById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProjectGroup)(results[0]));
        }
        
        /// <summary>
        /// Returns every ProjectGroup the server sends for this userId and checkString, as a new
        /// array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProjectGroup", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProjectGroup[] getAllProjectGroup(int userId, string checkString) {
            object[] results = this.Invoke("getAllProjectGroup", new object[] {
                        userId,
                        checkString});
            return ((model.ProjectGroup[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProjectGroup, with a two-element argument array.
        /// </summary>
        public System.IAsyncResult BegingetAllProjectGroup(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProjectGroup", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProjectGroup. The cast keeps a null array as null.
        /// </summary>
        public model.ProjectGroup[] EndgetAllProjectGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProjectGroup[])(results[0]));
        }
        
        /// <summary>
        /// Sends the condition string unchanged between userId and checkString and returns the
        /// matching ProjectGroup array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProjectGroupByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProjectGroup[] getProjectGroupByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProjectGroupByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProjectGroup[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProjectGroupByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProjectGroupByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProjectGroupByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProjectGroupByCondition and casts to model.ProjectGroup[].
        /// </summary>
        public model.ProjectGroup[] EndgetProjectGroupByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProjectGroup[])(results[0]));
        }
        
        /// <summary>
        /// Returns the server's int count for the same kind of condition string that
        /// getProjectGroupByCondition accepts.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProjectGroupCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProjectGroupCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProjectGroupCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking getProjectGroupCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProjectGroupCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProjectGroupCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int count. An IAsyncResult from an array-returning Begin method throws
        /// InvalidCastException here.
        /// </summary>
        public int EndgetProjectGroupCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same four-argument order as updateProjectByCondition: userId, setString, condition,
        /// checkString. The two strings are easy to swap by mistake because both are typed string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProjectGroupByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProjectGroupByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProjectGroupByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProjectGroupByCondition. The array order must match the synchronous
        /// method exactly.
        /// </summary>
        public System.IAsyncResult BeginupdateProjectGroupByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProjectGroupByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProjectGroupByCondition and returns its bool.
        /// </summary>
        public bool EndupdateProjectGroupByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Two-argument query whose int reply is returned as is.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProjectGroupId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProjectGroupId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProjectGroupId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts getMaxProjectGroupId asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetMaxProjectGroupId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProjectGroupId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from the finished getMaxProjectGroupId call.
        /// </summary>
        public int EndgetMaxProjectGroupId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends only groupId, with no userId or checkString, so the wrapped request has a single
        /// child element and the reply is one string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getGroupProjectsId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getGroupProjectsId(int groupId) {
            object[] results = this.Invoke("getGroupProjectsId", new object[] {
                        groupId});
            // The string is cast, not parsed, so any structure inside it is left for the caller to
            // read.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getGroupProjectsId, with a one-element argument array.
        /// </summary>
        public System.IAsyncResult BegingetGroupProjectsId(int groupId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getGroupProjectsId", new object[] {
                        groupId}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getGroupProjectsId. A null string passes through the cast unchanged.
        /// </summary>
        public string EndgetGroupProjectsId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Also takes only groupId, but returns full Project objects instead of
        /// getGroupProjectsId's single string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getGroupProjects", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.Project[] getGroupProjects(int groupId) {
            object[] results = this.Invoke("getGroupProjects", new object[] {
                        groupId});
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getGroupProjects.
        /// </summary>
        public System.IAsyncResult BegingetGroupProjects(int groupId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getGroupProjects", new object[] {
                        groupId}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getGroupProjects and casts to model.Project[].
        /// </summary>
        public model.Project[] EndgetGroupProjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.Project[])(results[0]));
        }
        
        /// <summary>
        /// Sends groupId and the projectsId string, again without userId or checkString. projectsId
        /// is not inspected on the client, and the bool reply is returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/setGroupProjects", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool setGroupProjects(int groupId, string projectsId) {
            object[] results = this.Invoke("setGroupProjects", new object[] {
                        groupId,
                        projectsId});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of setGroupProjects. groupId must come first and projectsId second, as in the
        /// blocking call.
        /// </summary>
        public System.IAsyncResult BeginsetGroupProjects(int groupId, string projectsId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setGroupProjects", new object[] {
                        groupId,
                        projectsId}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends setGroupProjects and unboxes its bool.
        /// </summary>
        public bool EndsetGroupProjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProDatabase element in data and returns the server's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProDatabase", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProDatabase(int userId, model.ProDatabase data, string checkString) {
            object[] results = this.Invoke("addProDatabase", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts addProDatabase without blocking the caller.
        /// </summary>
        public System.IAsyncResult BeginaddProDatabase(int userId, model.ProDatabase data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProDatabase", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProDatabase. Faults raised by the server arrive here as SoapException.
        /// </summary>
        public bool EndaddProDatabase(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same shape as addProDatabase under the modifyProDatabase SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProDatabase", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProDatabase(int userId, model.ProDatabase data, string checkString) {
            object[] results = this.Invoke("modifyProDatabase", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProDatabase.
        /// </summary>
        public System.IAsyncResult BeginmodifyProDatabase(int userId, model.ProDatabase data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProDatabase", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProDatabase and unboxes the bool.
        /// </summary>
        public bool EndmodifyProDatabase(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletion keyed only by the serialized ProDatabase element. No separate id is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProDatabase", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProDatabase(int userId, model.ProDatabase data, string checkString) {
            object[] results = this.Invoke("deleteProDatabase", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProDatabase.
        /// </summary>
        public System.IAsyncResult BegindeleteProDatabase(int userId, model.ProDatabase data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProDatabase", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProDatabase and returns its bool.
        /// </summary>
        public bool EnddeleteProDatabase(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Looks up one ProDatabase by int id. The reply is deserialized into model.ProDatabase.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProDatabaseById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProDatabase getProDatabaseById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProDatabaseById", new object[] {
                        userId,
                        id,
                        checkString});
            // A null reply is returned as null, because the cast to a reference type does not
            // throw on null.
            return ((model.ProDatabase)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProDatabaseById, keeping userId before id.
        /// </summary>
        public System.IAsyncResult BegingetProDatabaseById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProDatabaseById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProDatabaseById and casts to model.ProDatabase.
        /// </summary>
        public model.ProDatabase EndgetProDatabaseById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProDatabase)(results[0]));
        }
        
        /// <summary>
        /// Returns the full ProDatabase array for the caller's userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProDatabase", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProDatabase[] getAllProDatabase(int userId, string checkString) {
            object[] results = this.Invoke("getAllProDatabase", new object[] {
                        userId,
                        checkString});
            return ((model.ProDatabase[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProDatabase.
        /// </summary>
        public System.IAsyncResult BegingetAllProDatabase(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProDatabase", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProDatabase. The array is new for each reply.
        /// </summary>
        public model.ProDatabase[] EndgetAllProDatabase(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProDatabase[])(results[0]));
        }
        
        /// <summary>
        /// Passes condition unchanged and returns the ProDatabase records the server selects with
        /// it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProDatabaseByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProDatabase[] getProDatabaseByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProDatabaseByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProDatabase[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProDatabaseByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProDatabaseByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProDatabaseByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProDatabaseByCondition and casts to model.ProDatabase[].
        /// </summary>
        public model.ProDatabase[] EndgetProDatabaseByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProDatabase[])(results[0]));
        }
        
        /// <summary>
        /// Count counterpart of getProDatabaseByCondition. It is a separate round trip, so the
        /// count and a list fetched later can differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProDatabaseCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProDatabaseCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProDatabaseCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProDatabaseCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProDatabaseCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProDatabaseCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int count from the completed call.
        /// </summary>
        public int EndgetProDatabaseCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// userId, setString, condition and checkString are sent in that order. Only their position
        /// tells the two strings apart.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProDatabaseByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProDatabaseByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProDatabaseByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProDatabaseByCondition. Its four values are listed in the same order
        /// as the blocking method.
        /// </summary>
        public System.IAsyncResult BeginupdateProDatabaseByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProDatabaseByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProDatabaseByCondition and returns the bool.
        /// </summary>
        public bool EndupdateProDatabaseByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Int-returning query with just userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProDatabaseId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProDatabaseId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProDatabaseId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProDatabaseId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProDatabaseId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProDatabaseId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int result of getMaxProDatabaseId.
        /// </summary>
        public int EndgetMaxProDatabaseId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProDoc element and returns the server's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProDoc", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProDoc(int userId, model.ProDoc data, string checkString) {
            object[] results = this.Invoke("addProDoc", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts addProDoc asynchronously. The callback may be null if the caller waits through
        /// EndaddProDoc instead.
        /// </summary>
        public System.IAsyncResult BeginaddProDoc(int userId, model.ProDoc data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProDoc", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProDoc and unboxes its bool.
        /// </summary>
        public bool EndaddProDoc(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same request shape as addProDoc under the modifyProDoc operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProDoc", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProDoc(int userId, model.ProDoc data, string checkString) {
            object[] results = this.Invoke("modifyProDoc", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProDoc.
        /// </summary>
        public System.IAsyncResult BeginmodifyProDoc(int userId, model.ProDoc data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProDoc", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProDoc.
        /// </summary>
        public bool EndmodifyProDoc(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletes by the serialized ProDoc element. Compare deleteProDocByCondition, which selects
        /// records with a condition string instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProDoc", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProDoc(int userId, model.ProDoc data, string checkString) {
            object[] results = this.Invoke("deleteProDoc", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProDoc.
        /// </summary>
        public System.IAsyncResult BegindeleteProDoc(int userId, model.ProDoc data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProDoc", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProDoc and returns its bool.
        /// </summary>
        public bool EnddeleteProDoc(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches one ProDoc by int id and deserializes it into model.ProDoc.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProDocById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProDoc getProDocById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProDocById", new object[] {
                        userId,
                        id,
                        checkString});
            // Null passes through this cast, so a caller has to check the result before reading
            // its members.
            return ((model.ProDoc)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProDocById. userId and id share the int type, so keep their order.
        /// </summary>
        public System.IAsyncResult BegingetProDocById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProDocById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProDocById and casts to model.ProDoc.
        /// </summary>
        public model.ProDoc EndgetProDocById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProDoc)(results[0]));
        }
        
        /// <summary>
        /// Returns all ProDoc records the server sends for this userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProDoc", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProDoc[] getAllProDoc(int userId, string checkString) {
            object[] results = this.Invoke("getAllProDoc", new object[] {
                        userId,
                        checkString});
            // The returned array belongs to the caller, because the serializer builds a new one
            // from each response.
            return ((model.ProDoc[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProDoc.
        /// </summary>
        public System.IAsyncResult BegingetAllProDoc(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProDoc", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProDoc and casts to model.ProDoc[].
        /// </summary>
        public model.ProDoc[] EndgetAllProDoc(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProDoc[])(results[0]));
        }
        
        /// <summary>
        /// condition is sent unchanged, and the ProDoc array the server chooses is returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProDocByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProDoc[] getProDocByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProDocByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProDoc[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProDocByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProDocByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProDocByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProDocByCondition.
        /// </summary>
        public model.ProDoc[] EndgetProDocByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProDoc[])(results[0]));
        }
        
        /// <summary>
        /// Int count for a ProDoc condition, fetched in its own round trip.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProDocCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProDocCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProDocCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProDocCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProDocCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProDocCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the ProDoc count.
        /// </summary>
        public int EndgetProDocCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Update by condition with setString before condition. Both are plain strings, so a swap
        /// goes unnoticed until the server acts on it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProDocByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProDocByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProDocByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            // Returns the server's bool unchanged.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProDocByCondition, with the four arguments in the blocking method's
        /// order.
        /// </summary>
        public System.IAsyncResult BeginupdateProDocByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProDocByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProDocByCondition.
        /// </summary>
        public bool EndupdateProDocByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Int query taking userId and checkString only.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProDocId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProDocId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProDocId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProDocId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProDocId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProDocId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from getMaxProDocId.
        /// </summary>
        public int EndgetMaxProDocId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends a condition string instead of a ProDoc object, so the server picks which records
        /// to delete from that string. The bool reply is returned unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProDocByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProDocByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteProDocByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProDocByCondition.
        /// </summary>
        public System.IAsyncResult BegindeleteProDocByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProDocByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProDocByCondition and returns its bool.
        /// </summary>
        public bool EnddeleteProDocByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends nine values in a fixed order: userId, fromUser, proId, fromUserFolder, docName,
        /// toUser, toProId, toUserFolder, checkString. Six are strings and three are ints, so
        /// swapping proId with toProId, or any two of the strings, compiles and serializes but
        /// names the wrong source or target.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/CopyUserProDocToOtherUser", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CopyUserProDocToOtherUser(int userId, string fromUser, int proId, string fromUserFolder, string docName, string toUser, int toProId, string toUserFolder, string checkString) {
            // The serializer relies on this order. Adding a parameter means changing the
            // signature, this array and the one in BeginCopyUserProDocToOtherUser together, or the
            // two call paths will send different messages.
            object[] results = this.Invoke("CopyUserProDocToOtherUser", new object[] {
                        userId,
                        fromUser,
                        proId,
                        fromUserFolder,
                        docName,
                        toUser,
                        toProId,
                        toUserFolder,
                        checkString});
            // Returns the server's bool for the copy. Nothing on the client checks folders or
            // files.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of the copy, with a callback and asyncState after the nine message values.
        /// Only the nine values go into the array that BeginInvoke serializes.
        /// </summary>
        public System.IAsyncResult BeginCopyUserProDocToOtherUser(int userId, string fromUser, int proId, string fromUserFolder, string docName, string toUser, int toProId, string toUserFolder, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CopyUserProDocToOtherUser", new object[] {
                        userId,
                        fromUser,
                        proId,
                        fromUserFolder,
                        docName,
                        toUser,
                        toProId,
                        toUserFolder,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the copy and unboxes its bool. The call can take as long as the server needs, and
        /// this method blocks until then.
        /// </summary>
        public bool EndCopyUserProDocToOtherUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProState element and returns a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProState", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProState(int userId, model.ProState data, string checkString) {
            object[] results = this.Invoke("addProState", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of addProState.
        /// </summary>
        public System.IAsyncResult BeginaddProState(int userId, model.ProState data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProState", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProState.
        /// </summary>
        public bool EndaddProState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// modifyProState has the same argument shape as addProState.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProState", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProState(int userId, model.ProState data, string checkString) {
            object[] results = this.Invoke("modifyProState", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProState.
        /// </summary>
        public System.IAsyncResult BeginmodifyProState(int userId, model.ProState data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProState", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProState and unboxes its bool.
        /// </summary>
        public bool EndmodifyProState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletes by the serialized ProState element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProState", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProState(int userId, model.ProState data, string checkString) {
            object[] results = this.Invoke("deleteProState", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProState.
        /// </summary>
        public System.IAsyncResult BegindeleteProState(int userId, model.ProState data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProState", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProState.
        /// </summary>
        public bool EnddeleteProState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches one ProState by int id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProStateById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProState getProStateById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProStateById", new object[] {
                        userId,
                        id,
                        checkString});
            // A null result reaches the caller unchanged.
            return ((model.ProState)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProStateById, keeping the userId, id, checkString order.
        /// </summary>
        public System.IAsyncResult BegingetProStateById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProStateById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProStateById and casts to model.ProState.
        /// </summary>
        public model.ProState EndgetProStateById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProState)(results[0]));
        }
        
        /// <summary>
        /// Returns every ProState the server sends for the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProState", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProState[] getAllProState(int userId, string checkString) {
            object[] results = this.Invoke("getAllProState", new object[] {
                        userId,
                        checkString});
            // The cast keeps a null array as null rather than substituting an empty one.
            return ((model.ProState[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProState.
        /// </summary>
        public System.IAsyncResult BegingetAllProState(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProState", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProState.
        /// </summary>
        public model.ProState[] EndgetAllProState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProState[])(results[0]));
        }
        
        /// <summary>
        /// Returns the ProState records chosen on the server by the unchanged condition string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProStateByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProState[] getProStateByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProStateByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            // Any order or limit on the array comes from the server. The client returns it as
            // received.
            return ((model.ProState[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProStateByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProStateByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProStateByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProStateByCondition and casts to model.ProState[].
        /// </summary>
        public model.ProState[] EndgetProStateByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProState[])(results[0]));
        }
        
        /// <summary>
        /// Int count for a ProState condition.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProStateCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProStateCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProStateCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProStateCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProStateCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProStateCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the ProState count.
        /// </summary>
        public int EndgetProStateCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Update with setString and condition in that order, followed by checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProStateByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProStateByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProStateByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProStateByCondition.
        /// </summary>
        public System.IAsyncResult BeginupdateProStateByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProStateByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProStateByCondition and returns its bool.
        /// </summary>
        public bool EndupdateProStateByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Two-argument int query for ProState.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProStateId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProStateId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProStateId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProStateId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProStateId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProStateId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int result of getMaxProStateId.
        /// </summary>
        public int EndgetMaxProStateId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Condition-based delete for ProState. The string is sent as is, and the bool reply is
        /// returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProStateByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProStateByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteProStateByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProStateByCondition.
        /// </summary>
        public System.IAsyncResult BegindeleteProStateByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProStateByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProStateByCondition.
        /// </summary>
        public bool EnddeleteProStateByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProMark element and returns a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProMark", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProMark(int userId, model.ProMark data, string checkString) {
            object[] results = this.Invoke("addProMark", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of addProMark.
        /// </summary>
        public System.IAsyncResult BeginaddProMark(int userId, model.ProMark data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProMark", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProMark and unboxes its bool.
        /// </summary>
        public bool EndaddProMark(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same argument shape as addProMark under the modifyProMark operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProMark", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProMark(int userId, model.ProMark data, string checkString) {
            object[] results = this.Invoke("modifyProMark", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProMark.
        /// </summary>
        public System.IAsyncResult BeginmodifyProMark(int userId, model.ProMark data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProMark", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProMark.
        /// </summary>
        public bool EndmodifyProMark(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletes by the serialized ProMark element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProMark", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProMark(int userId, model.ProMark data, string checkString) {
            object[] results = this.Invoke("deleteProMark", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProMark.
        /// </summary>
        public System.IAsyncResult BegindeleteProMark(int userId, model.ProMark data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProMark", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProMark and returns its bool.
        /// </summary>
        public bool EnddeleteProMark(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches one ProMark by int id and deserializes it into model.ProMark.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProMarkById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProMark getProMarkById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProMarkById", new object[] {
                        userId,
                        id,
                        checkString});
            return ((model.ProMark)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProMarkById. The two leading ints must not be swapped.
        /// </summary>
        public System.IAsyncResult BegingetProMarkById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProMarkById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProMarkById. A null result passes through the cast.
        /// </summary>
        public model.ProMark EndgetProMarkById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProMark)(results[0]));
        }
        
        /// <summary>
        /// Returns every ProMark the server sends for the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProMark", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProMark[] getAllProMark(int userId, string checkString) {
            object[] results = this.Invoke("getAllProMark", new object[] {
                        userId,
                        checkString});
            return ((model.ProMark[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProMark.
        /// </summary>
        public System.IAsyncResult BegingetAllProMark(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProMark", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProMark and casts to model.ProMark[].
        /// </summary>
        public model.ProMark[] EndgetAllProMark(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProMark[])(results[0]));
        }
        
        /// <summary>
        /// Returns the ProMark records the server selects by the unchanged condition string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProMarkByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProMark[] getProMarkByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProMarkByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProMark[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProMarkByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProMarkByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProMarkByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProMarkByCondition.
        /// </summary>
        public model.ProMark[] EndgetProMarkByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProMark[])(results[0]));
        }
        
        /// <summary>
        /// Int count for a ProMark condition, in its own round trip.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProMarkCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProMarkCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProMarkCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProMarkCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProMarkCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProMarkCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the ProMark count.
        /// </summary>
        public int EndgetProMarkCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Update with setString placed before condition. Both are strings, so their order is the
        /// only thing telling them apart.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProMarkByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProMarkByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProMarkByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProMarkByCondition.
        /// </summary>
        public System.IAsyncResult BeginupdateProMarkByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProMarkByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProMarkByCondition and returns its bool.
        /// </summary>
        public bool EndupdateProMarkByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Two-argument int query for ProMark.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProMarkId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProMarkId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProMarkId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProMarkId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProMarkId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProMarkId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from getMaxProMarkId.
        /// </summary>
        public int EndgetMaxProMarkId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Condition-based delete for ProMark, answered with a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProMarkByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProMarkByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteProMarkByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProMarkByCondition.
        /// </summary>
        public System.IAsyncResult BegindeleteProMarkByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProMarkByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProMarkByCondition.
        /// </summary>
        public bool EnddeleteProMarkByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProEvent element and returns the server's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProEvent", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProEvent(int userId, model.ProEvent data, string checkString) {
            object[] results = this.Invoke("addProEvent", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of addProEvent.
        /// </summary>
        public System.IAsyncResult BeginaddProEvent(int userId, model.ProEvent data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProEvent", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProEvent and unboxes its bool.
        /// </summary>
        public bool EndaddProEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// modifyProEvent has the same argument shape as addProEvent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProEvent", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProEvent(int userId, model.ProEvent data, string checkString) {
            object[] results = this.Invoke("modifyProEvent", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProEvent.
        /// </summary>
        public System.IAsyncResult BeginmodifyProEvent(int userId, model.ProEvent data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProEvent", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProEvent.
        /// </summary>
        public bool EndmodifyProEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletes by the serialized ProEvent element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProEvent", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProEvent(int userId, model.ProEvent data, string checkString) {
            object[] results = this.Invoke("deleteProEvent", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProEvent.
        /// </summary>
        public System.IAsyncResult BegindeleteProEvent(int userId, model.ProEvent data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProEvent", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProEvent and returns its bool.
        /// </summary>
        public bool EnddeleteProEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches one ProEvent by int id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProEventById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProEvent getProEventById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProEventById", new object[] {
                        userId,
                        id,
                        checkString});
            return ((model.ProEvent)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProEventById, in userId, id, checkString order.
        /// </summary>
        public System.IAsyncResult BegingetProEventById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProEventById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProEventById and casts to model.ProEvent. Null passes through.
        /// </summary>
        public model.ProEvent EndgetProEventById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProEvent)(results[0]));
        }
        
        /// <summary>
        /// Returns every ProEvent the server sends for this userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProEvent", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProEvent[] getAllProEvent(int userId, string checkString) {
            object[] results = this.Invoke("getAllProEvent", new object[] {
                        userId,
                        checkString});
            return ((model.ProEvent[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProEvent.
        /// </summary>
        public System.IAsyncResult BegingetAllProEvent(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProEvent", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProEvent and casts to model.ProEvent[].
        /// </summary>
        public model.ProEvent[] EndgetAllProEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProEvent[])(results[0]));
        }
        
        /// <summary>
        /// Returns the ProEvent records the server selects by the condition string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProEventByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProEvent[] getProEventByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProEventByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProEvent[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProEventByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProEventByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProEventByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProEventByCondition.
        /// </summary>
        public model.ProEvent[] EndgetProEventByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProEvent[])(results[0]));
        }
        
        /// <summary>
        /// Int count for a ProEvent condition.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProEventCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProEventCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProEventCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProEventCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProEventCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProEventCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the ProEvent count.
        /// </summary>
        public int EndgetProEventCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Update for ProEvent, in userId, setString, condition, checkString order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProEventByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProEventByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProEventByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProEventByCondition.
        /// </summary>
        public System.IAsyncResult BeginupdateProEventByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProEventByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProEventByCondition and returns its bool.
        /// </summary>
        public bool EndupdateProEventByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Two-argument int query for ProEvent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProEventId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProEventId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProEventId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProEventId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProEventId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProEventId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from getMaxProEventId.
        /// </summary>
        public int EndgetMaxProEventId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Condition-based delete for ProEvent, answered with a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProEventByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProEventByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteProEventByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProEventByCondition.
        /// </summary>
        public System.IAsyncResult BegindeleteProEventByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProEventByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProEventByCondition.
        /// </summary>
        public bool EnddeleteProEventByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProSummary element and returns a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProSummary", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProSummary(int userId, model.ProSummary data, string checkString) {
            object[] results = this.Invoke("addProSummary", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of addProSummary.
        /// </summary>
        public System.IAsyncResult BeginaddProSummary(int userId, model.ProSummary data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProSummary", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProSummary and unboxes its bool.
        /// </summary>
        public bool EndaddProSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same argument shape as addProSummary under the modifyProSummary operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProSummary", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProSummary(int userId, model.ProSummary data, string checkString) {
            object[] results = this.Invoke("modifyProSummary", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProSummary.
        /// </summary>
        public System.IAsyncResult BeginmodifyProSummary(int userId, model.ProSummary data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProSummary", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProSummary.
        /// </summary>
        public bool EndmodifyProSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletes by the serialized ProSummary element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProSummary", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProSummary(int userId, model.ProSummary data, string checkString) {
            object[] results = this.Invoke("deleteProSummary", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProSummary.
        /// </summary>
        public System.IAsyncResult BegindeleteProSummary(int userId, model.ProSummary data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProSummary", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProSummary and returns its bool.
        /// </summary>
        public bool EnddeleteProSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches one ProSummary by int id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProSummaryById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProSummary getProSummaryById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProSummaryById", new object[] {
                        userId,
                        id,
                        checkString});
            return ((model.ProSummary)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProSummaryById. userId comes before id.
        /// </summary>
        public System.IAsyncResult BegingetProSummaryById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProSummaryById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProSummaryById and casts to model.ProSummary. Null passes through.
        /// </summary>
        public model.ProSummary EndgetProSummaryById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProSummary)(results[0]));
        }
        
        /// <summary>
        /// Returns every ProSummary the server sends for the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProSummary", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProSummary[] getAllProSummary(int userId, string checkString) {
            object[] results = this.Invoke("getAllProSummary", new object[] {
                        userId,
                        checkString});
            return ((model.ProSummary[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProSummary.
        /// </summary>
        public System.IAsyncResult BegingetAllProSummary(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProSummary", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProSummary and casts to model.ProSummary[].
        /// </summary>
        public model.ProSummary[] EndgetAllProSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProSummary[])(results[0]));
        }
        
        /// <summary>
        /// Returns the ProSummary records the server selects by the unchanged condition string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProSummaryByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProSummary[] getProSummaryByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProSummaryByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProSummary[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProSummaryByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProSummaryByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProSummaryByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProSummaryByCondition.
        /// </summary>
        public model.ProSummary[] EndgetProSummaryByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProSummary[])(results[0]));
        }
        
        /// <summary>
        /// Int count for a ProSummary condition.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProSummaryCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProSummaryCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProSummaryCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProSummaryCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProSummaryCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProSummaryCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the ProSummary count.
        /// </summary>
        public int EndgetProSummaryCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Update for ProSummary, with setString before condition.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProSummaryByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProSummaryByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProSummaryByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProSummaryByCondition.
        /// </summary>
        public System.IAsyncResult BeginupdateProSummaryByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProSummaryByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProSummaryByCondition and returns its bool.
        /// </summary>
        public bool EndupdateProSummaryByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Two-argument int query for ProSummary.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProSummaryId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProSummaryId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProSummaryId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProSummaryId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProSummaryId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProSummaryId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from getMaxProSummaryId.
        /// </summary>
        public int EndgetMaxProSummaryId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Condition-based delete for ProSummary, answered with a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProSummaryByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProSummaryByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteProSummaryByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProSummaryByCondition.
        /// </summary>
        public System.IAsyncResult BegindeleteProSummaryByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProSummaryByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProSummaryByCondition.
        /// </summary>
        public bool EnddeleteProSummaryByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends a ProFeedback element and returns a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/addProFeedback", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool addProFeedback(int userId, model.ProFeedback data, string checkString) {
            object[] results = this.Invoke("addProFeedback", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of addProFeedback.
        /// </summary>
        public System.IAsyncResult BeginaddProFeedback(int userId, model.ProFeedback data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addProFeedback", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends addProFeedback and unboxes its bool.
        /// </summary>
        public bool EndaddProFeedback(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// modifyProFeedback has the same argument shape as addProFeedback.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/modifyProFeedback", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool modifyProFeedback(int userId, model.ProFeedback data, string checkString) {
            object[] results = this.Invoke("modifyProFeedback", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of modifyProFeedback.
        /// </summary>
        public System.IAsyncResult BeginmodifyProFeedback(int userId, model.ProFeedback data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("modifyProFeedback", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends modifyProFeedback.
        /// </summary>
        public bool EndmodifyProFeedback(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Deletes by the serialized ProFeedback element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProFeedback", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProFeedback(int userId, model.ProFeedback data, string checkString) {
            object[] results = this.Invoke("deleteProFeedback", new object[] {
                        userId,
                        data,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProFeedback.
        /// </summary>
        public System.IAsyncResult BegindeleteProFeedback(int userId, model.ProFeedback data, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProFeedback", new object[] {
                        userId,
                        data,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProFeedback and returns its bool.
        /// </summary>
        public bool EnddeleteProFeedback(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches one ProFeedback by int id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProFeedbackById", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProFeedback getProFeedbackById(int userId, int id, string checkString) {
            object[] results = this.Invoke("getProFeedbackById", new object[] {
                        userId,
                        id,
                        checkString});
            return ((model.ProFeedback)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProFeedbackById, in userId, id, checkString order.
        /// </summary>
        public System.IAsyncResult BegingetProFeedbackById(int userId, int id, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProFeedbackById", new object[] {
                        userId,
                        id,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProFeedbackById and casts to model.ProFeedback. Null passes through.
        /// </summary>
        public model.ProFeedback EndgetProFeedbackById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProFeedback)(results[0]));
        }
        
        /// <summary>
        /// Returns every ProFeedback the server sends for the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getAllProFeedback", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProFeedback[] getAllProFeedback(int userId, string checkString) {
            object[] results = this.Invoke("getAllProFeedback", new object[] {
                        userId,
                        checkString});
            return ((model.ProFeedback[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getAllProFeedback.
        /// </summary>
        public System.IAsyncResult BegingetAllProFeedback(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProFeedback", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getAllProFeedback and casts to model.ProFeedback[].
        /// </summary>
        public model.ProFeedback[] EndgetAllProFeedback(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProFeedback[])(results[0]));
        }
        
        /// <summary>
        /// Returns the ProFeedback records the server selects by the condition string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProFeedbackByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public model.ProFeedback[] getProFeedbackByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProFeedbackByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((model.ProFeedback[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProFeedbackByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProFeedbackByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProFeedbackByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getProFeedbackByCondition.
        /// </summary>
        public model.ProFeedback[] EndgetProFeedbackByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((model.ProFeedback[])(results[0]));
        }
        
        /// <summary>
        /// Int count for a ProFeedback condition.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getProFeedbackCountByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getProFeedbackCountByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("getProFeedbackCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getProFeedbackCountByCondition.
        /// </summary>
        public System.IAsyncResult BegingetProFeedbackCountByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProFeedbackCountByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the ProFeedback count.
        /// </summary>
        public int EndgetProFeedbackCountByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Update for ProFeedback, in userId, setString, condition, checkString order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/updateProFeedbackByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateProFeedbackByCondition(int userId, string setString, string condition, string checkString) {
            object[] results = this.Invoke("updateProFeedbackByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of updateProFeedbackByCondition.
        /// </summary>
        public System.IAsyncResult BeginupdateProFeedbackByCondition(int userId, string setString, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateProFeedbackByCondition", new object[] {
                        userId,
                        setString,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateProFeedbackByCondition and returns its bool.
        /// </summary>
        public bool EndupdateProFeedbackByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Two-argument int query for ProFeedback.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/getMaxProFeedbackId", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getMaxProFeedbackId(int userId, string checkString) {
            object[] results = this.Invoke("getMaxProFeedbackId", new object[] {
                        userId,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin half of getMaxProFeedbackId.
        /// </summary>
        public System.IAsyncResult BegingetMaxProFeedbackId(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMaxProFeedbackId", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int from getMaxProFeedbackId.
        /// </summary>
        public int EndgetMaxProFeedbackId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Condition-based delete for ProFeedback, answered with a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/deleteProFeedbackByCondition", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteProFeedbackByCondition(int userId, string condition, string checkString) {
            object[] results = this.Invoke("deleteProFeedbackByCondition", new object[] {
                        userId,
                        condition,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of deleteProFeedbackByCondition.
        /// </summary>
        public System.IAsyncResult BegindeleteProFeedbackByCondition(int userId, string condition, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteProFeedbackByCondition", new object[] {
                        userId,
                        condition,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteProFeedbackByCondition.
        /// </summary>
        public bool EnddeleteProFeedbackByCondition(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// One of the GetIs operations. It sends only userId and checkString and returns a bool, so
        /// the answer comes from whatever the server derives from those two values. Each call is a
        /// full round trip, and nothing is kept on the client between calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/GetIsManagerCanManageOtherProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsManagerCanManageOtherProject(int userId, string checkString) {
            object[] results = this.Invoke("GetIsManagerCanManageOtherProject", new object[] {
                        userId,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetIsManagerCanManageOtherProject.
        /// </summary>
        public System.IAsyncResult BeginGetIsManagerCanManageOtherProject(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsManagerCanManageOtherProject", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetIsManagerCanManageOtherProject and unboxes its bool.
        /// </summary>
        public bool EndGetIsManagerCanManageOtherProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same two-argument, bool-returning shape as GetIsManagerCanManageOtherProject, under its
        /// own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/GetIsManagerCanManageOtherProjectGroup", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsManagerCanManageOtherProjectGroup(int userId, string checkString) {
            object[] results = this.Invoke("GetIsManagerCanManageOtherProjectGroup", new object[] {
                        userId,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetIsManagerCanManageOtherProjectGroup.
        /// </summary>
        public System.IAsyncResult BeginGetIsManagerCanManageOtherProjectGroup(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsManagerCanManageOtherProjectGroup", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetIsManagerCanManageOtherProjectGroup. An IAsyncResult from another bool-returning
        /// Begin method would not fail at this cast but would return that other call's answer.
        /// </summary>
        public bool EndGetIsManagerCanManageOtherProjectGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Another two-argument bool query. It differs from its neighbours only in operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/GetIsManagerCanViewOtherProject", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsManagerCanViewOtherProject(int userId, string checkString) {
            object[] results = this.Invoke("GetIsManagerCanViewOtherProject", new object[] {
                        userId,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetIsManagerCanViewOtherProject.
        /// </summary>
        public System.IAsyncResult BeginGetIsManagerCanViewOtherProject(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsManagerCanViewOtherProject", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetIsManagerCanViewOtherProject and unboxes its bool.
        /// </summary>
        public bool EndGetIsManagerCanViewOtherProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Bool query sent with only userId and checkString.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/GetIsShowProjectGroupManagerOnNavTree", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsShowProjectGroupManagerOnNavTree(int userId, string checkString) {
            object[] results = this.Invoke("GetIsShowProjectGroupManagerOnNavTree", new object[] {
                        userId,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetIsShowProjectGroupManagerOnNavTree.
        /// </summary>
        public System.IAsyncResult BeginGetIsShowProjectGroupManagerOnNavTree(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsShowProjectGroupManagerOnNavTree", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetIsShowProjectGroupManagerOnNavTree.
        /// </summary>
        public bool EndGetIsShowProjectGroupManagerOnNavTree(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Bool query sent with only userId and checkString. No value is kept between calls, so
        /// every check goes to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/GetIsMustDistributeTask", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsMustDistributeTask(int userId, string checkString) {
            object[] results = this.Invoke("GetIsMustDistributeTask", new object[] {
                        userId,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetIsMustDistributeTask.
        /// </summary>
        public System.IAsyncResult BeginGetIsMustDistributeTask(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsMustDistributeTask", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetIsMustDistributeTask and unboxes its bool.
        /// </summary>
        public bool EndGetIsMustDistributeTask(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Bool query sent with userId and checkString. Its result is independent of the ProMark
        /// operations above, which do not consult it on the client.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.solvanor.example/webservices/GetIsEnableProMark", RequestNamespace="http://www.solvanor.example/webservices/", ResponseNamespace="http://www.solvanor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetIsEnableProMark(int userId, string checkString) {
            object[] results = this.Invoke("GetIsEnableProMark", new object[] {
                        userId,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetIsEnableProMark.
        /// </summary>
        public System.IAsyncResult BeginGetIsEnableProMark(int userId, string checkString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsEnableProMark", new object[] {
                        userId,
                        checkString}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetIsEnableProMark and returns its bool. Like every End method here, it rethrows
        /// any error from the exchange before the cast.
        /// </summary>
        public bool EndGetIsEnableProMark(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}
