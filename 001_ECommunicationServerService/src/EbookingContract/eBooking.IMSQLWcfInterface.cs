/*
 * WCF contract for a generic routine call. NetDo sends a routine name with sixteen by-reference
 * object arguments and returns an object, while Ping and Warmup take and return nothing.
 */
namespace EbookingContract {
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://cz.valvivex.com/")]
    public interface IMSQLWcfInterface {
        
        /// <summary>
        /// The known types let string[] and object[] values travel inside the object-typed
        /// arguments and return value, which the serializer could otherwise not resolve.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object NetDo(string routine, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10, ref object v11, ref object v12, ref object v13, ref object v14, ref object v15, ref object v16);
        
        [System.ServiceModel.OperationContractAttribute()]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute()]
        void Warmup();
    }
}
