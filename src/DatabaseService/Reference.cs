namespace CALLAVIO.DatabaseService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDatabaseService", Namespace="http://tempuri.org/")]
    public partial class DatabaseService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DatabaseService() {
            this.Url = "http://localhost:8101/LMS_PDA";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDatabaseService/CheckUserIDAndPassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckUserIDAndPassword([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, out bool CheckUserIDAndPasswordResult, out bool authority) {
            object[] results = this.Invoke("CheckUserIDAndPassword", new object[] {
                        userID,
                        password});
            CheckUserIDAndPasswordResult = ((bool)(results[0]));
            authority = ((bool)(results[1]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDatabaseService/ExecuteProcReturnDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ReturnDataStructure ExecuteProcReturnDataSet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string procName, int overload, [System.Xml.Serialization.XmlIgnoreAttribute()] bool overloadSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute("KeyValueOfstringanyType", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[] param) {
            object[] results = this.Invoke("ExecuteProcReturnDataSet", new object[] {
                        procName,
                        overload,
                        overloadSpecified,
                        param});
            return ((ReturnDataStructure)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDatabaseService/ExecuteProcNoReturnDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ReturnDataStructure ExecuteProcNoReturnDataSet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string procName, int overload, [System.Xml.Serialization.XmlIgnoreAttribute()] bool overloadSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute("KeyValueOfstringanyType", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[] param) {
            object[] results = this.Invoke("ExecuteProcNoReturnDataSet", new object[] {
                        procName,
                        overload,
                        overloadSpecified,
                        param});
            return ((ReturnDataStructure)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDatabaseService/ExecuteQuery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ReturnDataStructure ExecuteQuery([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string sql) {
            object[] results = this.Invoke("ExecuteQuery", new object[] {
                        sql});
            return ((ReturnDataStructure)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDatabaseService/ExecuteQueryReturnDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ReturnDataStructure ExecuteQueryReturnDataSet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string sql) {
            object[] results = this.Invoke("ExecuteQueryReturnDataSet", new object[] {
                        sql});
            return ((ReturnDataStructure)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DatabaseService")]
    public partial class ReturnDataStructure {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Data.DataSet ReturnDataSet;
        
        /// <remarks/>
        public int ReturnInt;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReturnString;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public partial class ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Key;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public object Value;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
    public enum CommunicationState : int {
        
        /// <remarks/>
        Created = 0,
        
        /// <remarks/>
        Opening = 1,
        
        /// <remarks/>
        Opened = 2,
        
        /// <remarks/>
        Closing = 3,
        
        /// <remarks/>
        Closed = 4,
        
        /// <remarks/>
        Faulted = 5,
    }
}
