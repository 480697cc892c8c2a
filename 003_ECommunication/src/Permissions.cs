using ECommunication.Protocol;

namespace ECommunication
{
    /// <summary>
    /// This class represents permissions for the service.
    /// </summary>
    internal class Permissions : IPermissions
    {
        #region Constructors
        
        /// <summary>
        /// Creates new object with no permissions.
        /// </summary>
        public Permissions()
        {
            // Explicit false: by default, records of all users are visible.
            ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser=false;
        }
        
        #endregion

        #region Properties

        public bool ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser
        {get; set;}

        #endregion
    }
}
