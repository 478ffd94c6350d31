namespace NetDictEngine.DictWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;
    using model;

    /// <summary>
    /// 网络词典服务的客户端代理（词典、术语库的查询与维护）
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DictServiceSoap", Namespace="http://www.services.example/webservices/")]
    public class DictService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DictService() {
            this.Url = "http://localhost/TransServer/Service/DictService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchWord", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchWord(int userId, string name, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchWord", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        isIncludeTerm,
                        dictDBNames,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchWords", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchWords(int userId, string[] names, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchWords", new object[] {
                        userId,
                        names,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        isIncludeTerm,
                        dictDBNames,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchSysWord", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchSysWord(int userId, string name, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("SearchSysWord", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchSysWords", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchSysWords(int userId, string[] names, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("SearchSysWords", new object[] {
                        userId,
                        names,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTerm", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTerm(int userId, string name, int sourceLan, int targetLan, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchTerm", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTerms", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTerms(int userId, string[] names, int sourceLan, int targetLan, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchTerms", new object[] {
                        userId,
                        names,
                        sourceLan,
                        targetLan,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTerm2", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTerm2(int userId, string name, int sourceLan, int targetLan, bool isIncludeSystem, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchTerm2", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTerms2", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTerms2(int userId, string[] names, int sourceLan, int targetLan, bool isIncludeSystem, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchTerms2", new object[] {
                        userId,
                        names,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchWordsBySource", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchWordsBySource(int userId, string source, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchWordsBySource", new object[] {
                        userId,
                        source,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        isIncludeTerm,
                        dictDBNames,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchWordsBySource2", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchWordsBySource2(int userId, string source2, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchWordsBySource2", new object[] {
                        userId,
                        source2,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        isIncludeTerm,
                        dictDBNames,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTermsBySource", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTermsBySource(int userId, string source, int sourceLan, int targetLan, bool isIncludeSystem, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchTermsBySource", new object[] {
                        userId,
                        source,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTermsBySource2", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTermsBySource2(int userId, string source2, int sourceLan, int targetLan, bool isIncludeSystem, string termDBNames, string checkString) {
            object[] results = this.Invoke("SearchTermsBySource2", new object[] {
                        userId,
                        source2,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        termDBNames,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchSysWordsBySource", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchSysWordsBySource(int userId, string source, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("SearchSysWordsBySource", new object[] {
                        userId,
                        source,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchSysWordsBySource2", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchSysWordsBySource2(int userId, string source2, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("SearchSysWordsBySource2", new object[] {
                        userId,
                        source2,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetWordsByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] GetWordsByCondition(int userId, string condition, string dbName, string checkString) {
            object[] results = this.Invoke("GetWordsByCondition", new object[] {
                        userId,
                        condition,
                        dbName,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetTermsByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] GetTermsByCondition(int userId, string condition, string dbName, string checkString) {
            object[] results = this.Invoke("GetTermsByCondition", new object[] {
                        userId,
                        condition,
                        dbName,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetPageWordsByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] GetPageWordsByCondition(int userId, int recordCount, int pageSize, int pageIndex, string condition, string dbName, string checkString, out int rRecordCount, out int rPageCount, out int rPageIndex) {
            object[] results = this.Invoke("GetPageWordsByCondition", new object[] {
                        userId,
                        recordCount,
                        pageSize,
                        pageIndex,
                        condition,
                        dbName,
                        checkString});
            rRecordCount = ((int)(results[1]));
            rPageCount = ((int)(results[2]));
            rPageIndex = ((int)(results[3]));
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetPageTermsByCondition", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] GetPageTermsByCondition(int userId, int recordCount, int pageSize, int pageIndex, string condition, string dbName, string checkString, out int rRecordCount, out int rPageCount, out int rPageIndex) {
            object[] results = this.Invoke("GetPageTermsByCondition", new object[] {
                        userId,
                        recordCount,
                        pageSize,
                        pageIndex,
                        condition,
                        dbName,
                        checkString});
            rRecordCount = ((int)(results[1]));
            rPageCount = ((int)(results[2]));
            rPageIndex = ((int)(results[3]));
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchWordsBySource2OnlySysWordsName", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchWordsBySource2OnlySysWordsName(int userId, string source2, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, ref string[] sysWordsName, string checkString) {
            object[] results = this.Invoke("SearchWordsBySource2OnlySysWordsName", new object[] {
                        userId,
                        source2,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        isIncludeTerm,
                        dictDBNames,
                        termDBNames,
                        sysWordsName,
                        checkString});
            sysWordsName = ((string[])(results[1]));
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchTermsBySource2OnlySysWordsName", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchTermsBySource2OnlySysWordsName(int userId, string source2, int sourceLan, int targetLan, bool isIncludeSystem, string termDBNames, ref string[] sysWordsName, string checkString) {
            object[] results = this.Invoke("SearchTermsBySource2OnlySysWordsName", new object[] {
                        userId,
                        source2,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        termDBNames,
                        sysWordsName,
                        checkString});
            sysWordsName = ((string[])(results[1]));
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchSysWordsBySource2OnlySysWordsName", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchSysWordsBySource2OnlySysWordsName(int userId, string source2, int sourceLan, int targetLan, ref string[] sysWordsName, string checkString) {
            object[] results = this.Invoke("SearchSysWordsBySource2OnlySysWordsName", new object[] {
                        userId,
                        source2,
                        sourceLan,
                        targetLan,
                        sysWordsName,
                        checkString});
            sysWordsName = ((string[])(results[1]));
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SearchSysWordsBySplitNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Word[] SearchSysWordsBySplitNames(int userId, string spiltNames, string splitChar, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("SearchSysWordsBySplitNames", new object[] {
                        userId,
                        spiltNames,
                        splitChar,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((Word[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetWordIndexNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetWordIndexNames(int userId, string name, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString) {
            object[] results = this.Invoke("GetWordIndexNames", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        isIncludeSystem,
                        isIncludeTerm,
                        dictDBNames,
                        termDBNames,
                        checkString});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetSysWordIndexNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetSysWordIndexNames(int userId, string name, int sourceLan, int targetLan, string checkString) {
            object[] results = this.Invoke("GetSysWordIndexNames", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        checkString});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/GetTermWordIndexNames", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetTermWordIndexNames(int userId, string name, int sourceLan, int targetLan, string termDBNames, string checkString) {
            object[] results = this.Invoke("GetTermWordIndexNames", new object[] {
                        userId,
                        name,
                        sourceLan,
                        targetLan,
                        termDBNames,
                        checkString});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddWord", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddWord(int userId, Word word, string dbName, string checkString) {
            object[] results = this.Invoke("AddWord", new object[] {
                        userId,
                        word,
                        dbName,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/ModifyWord", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ModifyWord(int userId, Word word, string dbName, string checkString) {
            object[] results = this.Invoke("ModifyWord", new object[] {
                        userId,
                        word,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteWord", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteWord(int userId, Word word, string dbName, string checkString) {
            object[] results = this.Invoke("DeleteWord", new object[] {
                        userId,
                        word,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddTerm", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddTerm(int userId, Word word, string dbName, string checkString) {
            object[] results = this.Invoke("AddTerm", new object[] {
                        userId,
                        word,
                        dbName,
                        checkString});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/ModifyTerm", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ModifyTerm(int userId, Word word, string dbName, string checkString) {
            object[] results = this.Invoke("ModifyTerm", new object[] {
                        userId,
                        word,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteTerm", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteTerm(int userId, Word word, string dbName, string checkString) {
            object[] results = this.Invoke("DeleteTerm", new object[] {
                        userId,
                        word,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SetDictDBInfoValue", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetDictDBInfoValue(int userId, string dbName, string key, string infoValue, string checkString) {
            object[] results = this.Invoke("SetDictDBInfoValue", new object[] {
                        userId,
                        dbName,
                        key,
                        infoValue,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/SetTermDBInfoValue", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetTermDBInfoValue(int userId, string dbName, string key, string infoValue, string checkString) {
            object[] results = this.Invoke("SetTermDBInfoValue", new object[] {
                        userId,
                        dbName,
                        key,
                        infoValue,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddDictDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddDictDB(int userId, model.Database db, string checkString) {
            object[] results = this.Invoke("AddDictDB", new object[] {
                        userId,
                        db,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/AddTermDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddTermDB(int userId, model.Database db, string checkString) {
            object[] results = this.Invoke("AddTermDB", new object[] {
                        userId,
                        db,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/IsDictDBExists", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsDictDBExists(string dbName) {
            object[] results = this.Invoke("IsDictDBExists", new object[] {
                        dbName});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/IsTermDBExists", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsTermDBExists(string dbName) {
            object[] results = this.Invoke("IsTermDBExists", new object[] {
                        dbName});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteDictDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteDictDB(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("DeleteDictDB", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/DeleteTermDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteTermDB(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("DeleteTermDB", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/MakeDictIndex", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool MakeDictIndex(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("MakeDictIndex", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/MakeTermIndex", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool MakeTermIndex(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("MakeTermIndex", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/CompressDictDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CompressDictDB(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("CompressDictDB", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/webservices/CompressTermDB", RequestNamespace="http://www.services.example/webservices/", ResponseNamespace="http://www.services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CompressTermDB(int userId, string dbName, string checkString) {
            object[] results = this.Invoke("CompressTermDB", new object[] {
                        userId,
                        dbName,
                        checkString});
            return ((bool)(results[0]));
        }
    }
}
