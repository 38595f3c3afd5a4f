/*
 * Holds a single string constant in a settable property.
 */
using System;

namespace UiPath.ActivityCompiler.Bindings.Models
{
    internal class BindingConstant
    {
        public String Constant { get; set; }
    }
}
