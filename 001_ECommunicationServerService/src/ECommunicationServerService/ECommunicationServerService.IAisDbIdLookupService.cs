namespace ECommunicationServerService {
    
    
    /// <summary>
    /// Služba ValvivexServer pro získání ID AIS z DB podle informací z AIS_req
    /// </summary>
    public interface IAisDbIdLookupService {
     
        /// <summary>
        /// Null means no AIS ID was found for this type and URL.
        /// </summary>
        System.Nullable<System.Guid> LookupAisId(string aisType, string aisUrl);
    }
}
