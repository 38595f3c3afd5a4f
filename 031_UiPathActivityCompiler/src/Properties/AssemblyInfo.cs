using System.Runtime.CompilerServices;

// The activity compiler's command line (ActivityCompiler/) runs this part's internal compiler classes.
[assembly: InternalsVisibleTo("UiPath.ActivityCompiler.CommandLine")]
