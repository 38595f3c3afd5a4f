using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public  interface IWebServiceReference: ICloneable
    {
        String Namespace { get;}

        /// <summary>
        ///  Gets the absolute original URI of the document
        /// </summary>
         String WebDocumentUri { get; }

         String ServiceType { get; }

        String UniqueReference { get; }

        List<String> Operations { get; }  

        /// <summary>
        ///  Gets the original document
        /// </summary>
        String RawDocument { get;  }

        /// <summary>
        /// Indicates whether the web document contains any resource that should be resolved by reference
        /// </summary>
        Boolean LinkedResources { get; }

        /// <summary>
        /// Gets the version of the web service
        /// </summary>
        Int32 Version { get; }
    }
}
