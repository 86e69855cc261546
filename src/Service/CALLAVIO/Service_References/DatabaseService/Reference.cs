namespace CALLAVIO.DatabaseService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
