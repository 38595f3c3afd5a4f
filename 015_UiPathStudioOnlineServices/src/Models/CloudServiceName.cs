namespace UiPath.Studio.OnlineServices.Models
{
    /// <summary>
    /// Minimalistic class that holds service names.
    /// </summary>
    public static class CloudServiceName
    {
        /// <summary>
        /// IdentityService.
        /// </summary>
        public const string Identity = "identity";
        
        /// <summary>
        /// RoboticsOps.
        /// </summary>
        public const string RoboticsOps = "roboticsops";
        
        /// <summary>
        /// Orchestrator.
        /// </summary>
        public const string Orchestrator = "orchestrator";
        
        /// <summary>
        /// Solutions builder.
        /// </summary>
        public const string Solutions = "solutionsbuilder";
        
        /// <summary>
        /// StudioWeb.
        /// </summary>
        public const string StudioWeb = "studio";
        
        /// <summary>
        /// Connections.
        /// </summary>
        public const string Connections = "connections";
        
        /// <summary>
        /// Portal.
        /// </summary>
        public const string Portal = "portal";
    }
}
