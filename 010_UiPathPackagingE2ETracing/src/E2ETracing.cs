namespace UiPath.Packaging.E2ETracing;

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public static class IE2ETracingExtensions
{
	/// <summary>
	/// Runs an action within a tracing span, passing the activity being created to the action.
	/// The action can be sync or async.
	/// <param name="action">Action to run that is passed the activity being created.</param>
	/// <param name="method">Name of a calling method. This will be used to the created activity.</param>
	/// <param name="file">Name of a calling file. This will be used to the created activity.</param>
	/// </summary>
	public static void TraceActivity(this IE2ETracing tracer, Action<Activity> action, [CallerMemberName] string method = null, [CallerFilePath] string file = null)
	{
		tracer.TraceActivity(ImplicitActivityName(method, file), action);
	}

	/// <summary>
	/// Runs an action within a tracing span, passing the activity being created to the action.
	/// The action can be sync or async.
	/// <param name="action">Action to run that is passed the activity being created.</param>
	/// <param name="method">Name of a calling method. This will be used to the created activity.</param>
	/// <param name="file">Name of a calling file. This will be used to the created activity.</param>
	/// </summary>
	public static T TraceActivity<T>(this IE2ETracing tracer, Func<Activity, T> action, [CallerMemberName] string method = null, [CallerFilePath] string file = null)
	{
		return tracer.TraceActivity(ImplicitActivityName(method, file), action);
	}

	/// <summary>
	/// Runs an action within a tracing span, passing the activity being created to the action.
	/// The action can be sync or async.
	/// <param name="action">Action to run that is passed the activity being created.</param>
	/// <param name="method">Name of a calling method. This will be used to the created activity.</param>
	/// <param name="file">Name of a calling file. This will be used to the created activity.</param>
	/// </summary>
	public static Task TraceActivity(this IE2ETracing tracer, Func<Activity, Task> action, [CallerMemberName] string method = null, [CallerFilePath] string file = null)
	{
		return tracer.TraceActivity(ImplicitActivityName(method, file), action);
	}

	/// <summary>
	/// Runs an action within a tracing span, passing the activity being created to the action.
	/// The action can be sync or async.
	/// <param name="action">Action to run that is passed the activity being created.</param>
	/// <param name="method">Name of a calling method. This will be used to the created activity.</param>
	/// <param name="file">Name of a calling file. This will be used to the created activity.</param>
	/// </summary>
	public static Task<T> TraceActivity<T>(this IE2ETracing tracer, Func<Activity, Task<T>> action, [CallerMemberName] string method = null, [CallerFilePath] string file = null)
	{
		return tracer.TraceActivity(ImplicitActivityName(method, file), action);
	}

	public static IE2EScope TraceActivity(this IE2ETracing tracer, [CallerMemberName] string method = null, [CallerFilePath] string file = null)
	{
		return tracer.TraceActivity(ImplicitActivityName(method, file));
	}

	public static string ImplicitActivityName(string method, string file)
	{
		return Path.GetFileNameWithoutExtension(file.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)) + "." + method;
	}
}

public static class E2ETracing
{
	public static IE2ETracing Tracer { get; private set; } = new E2ETracingNetCore() { Source = new ActivitySource("UiPath.Packager.E2ETracing") };
}
