/*
 * Extends the execution command DTO so its text form starts with "None: ".
 */
using System.Runtime.Serialization;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [DataContract]
    public class NoneCommandDto : ExecutionCommandDto
    {
        public override string ToString()
        {
            // A base text of "X" becomes "None: X".
            return $"None: {base.ToString()}";
        }
    }
}
