// Stand-in for System.Activities.Core.Presentation.DesignerMetadata: registers the designers of the
// standard activities. The stand-in has no designers to register.
using System.Activities.Presentation.Metadata;

namespace System.Activities.Core.Presentation
{
    public class DesignerMetadata : IRegisterMetadata
    {
        public void Register()
        {
        }
    }
}
