/*
 * Integration tests for application services, run against the real file system, the operating
 * system's credential store, child processes and logging. Cache tests resolve ICacheService from a
 * fresh locator built by CacheLocator, and the migration test uses that locator too. The
 * browser-extension tests copy a setup program's build output into a new temp folder through
 * SetupProgramFolder and drive install, status and uninstall through the service. They then read
 * the log that program writes beside itself to check the command lines it received. The culture
 * and logging tests change process-wide state and put it back in finally blocks. Two certificate
 * and path tests set environment variables that the code under test expands.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using System.Security;
using UiPath.DriverExtensions;
using UiPath.Studio;
using UiPath.Studio.App.Cache;
using UiPath.Studio.App.Credentials;
using UiPath.Studio.App.License;
using UiPath.Studio.App.Logging;
using UiPath.Studio.App.Migration;
using UiPath.Studio.App.Processes;
using UiPath.Studio.App.Search;
using UiPath.Studio.App.Validation;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Licensing;
using UiPath.Studio.Contracts.Migration;
using Xunit;

namespace UiPath.Tests;

// Part 034 (service locator, caches, migrations, search, validation, licence, credentials,
// processes, performance log) and part 013 (browser extensions through the setup program
// stand-in, stubs/SetupExtensions).
public class Part034Tests
{
    /// <summary>
    /// A new locator is built on every call, with the real FileSystem registered before the cache
    /// services; each test disposes it through its using declaration.
    /// </summary>
    private static IServiceLocator CacheLocator()
    {
        var serviceLocator = UiPath.Studio.App.ServiceLocator.ServiceLocator.New();
        serviceLocator.RegisterType<IFileSystem, FileSystem>();
        CacheServiceRegistry.Register(serviceLocator);
        return serviceLocator;
    }

    [Fact]
    public void File_cache_from_the_service_locator_keeps_a_value_for_the_next_instance()
    {
        // The path includes a "sub" folder that does not exist yet, which the first Set has to
        // cope with.
        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "sub", "cache.json");
        using var serviceLocator = CacheLocator();
        var first = serviceLocator.ResolveType<ICacheService<List<string>>>();
        first.Initialize(new FileStorageSettings(file));
        // A cache file that does not exist yet reads as null rather than throwing.
        Assert.Null(first.Get());
        first.Set(new List<string> { "a", "b" });

        var second = serviceLocator.ResolveType<ICacheService<List<string>>>();
        // Each resolve returns a new cache instance, so the second instance sees the list only
        // because it was kept under the same file settings.
        Assert.NotSame(first, second);
        second.Initialize(new FileStorageSettings(file));
        Assert.Equal(new[] { "a", "b" }, second.Get());
    }

    [Fact]
    public void Memory_cache_is_shared_by_key_and_copies_only_when_transient()
    {
        using var serviceLocator = CacheLocator();
        // Memory entries are shared across instances by key, so a random key keeps this test from
        // meeting entries left by other tests.
        var key = Guid.NewGuid().ToString();
        var writer = serviceLocator.ResolveType<ICacheService<List<string>>>();
        writer.Initialize(new MemoryStorageSettings(key, isTransient: false));
        var value = new List<string> { "x" };
        writer.Set(value);

        var shared = serviceLocator.ResolveType<ICacheService<List<string>>>();
        shared.Initialize(new MemoryStorageSettings(key, isTransient: false));
        // Non-transient memory settings hand back the very object that was stored.
        Assert.Same(value, shared.Get());

        var transient = serviceLocator.ResolveType<ICacheService<List<string>>>();
        transient.Initialize(new MemoryStorageSettings(key, isTransient: true));
        // Transient settings return a copy that is equal in content but is a different reference,
        // so changing it leaves the shared entry untouched.
        Assert.NotSame(value, transient.Get());
        Assert.Equal(value, transient.Get());
    }

    [Fact]
    public void Cache_errors_throw_before_initialize_and_only_when_not_caught()
    {
        using var serviceLocator = CacheLocator();
        var cache = serviceLocator.ResolveType<ICacheService<List<string>>>();
        // Get before Initialize throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => cache.Get());

        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "bad.json");
        File.WriteAllText(file, "{ not json");
        cache.Initialize(new FileStorageSettings(file));
        // By default a file that fails to parse reads as null. Initialize can be called again on
        // the same instance: with catchAllExceptions false, the same parse failure escapes Get.
        Assert.Null(cache.Get());
        cache.Initialize(new FileStorageSettings(file, catchAllExceptions: false));
        Assert.ThrowsAny<Exception>(() => cache.Get());
    }

    [Fact]
    public void Cached_assembly_context_finds_an_assembly_added_after_a_failed_load_and_bears_same_named_collectibles()
    {
        var extra = typeof(Assert).Assembly;
        var assemblies = new List<System.Reflection.Assembly> { typeof(object).Assembly };
        // The first delegate supplies the known assemblies. loadFromName always returns null, so
        // no fallback load can find the extra assembly.
        var context = new UiPath.Studio.App.Assemblies.CachedAssemblyLoadContext(() => assemblies, loadFromName: _ => null);
        Assert.Null(context.LoadFromAssemblyName(extra.GetName().Name));
        assemblies.Add(extra);
        // Invalidating the cache after the list grows lets the context find an assembly that an
        // earlier lookup missed.
        context.InvalidateCache(false);
        Assert.Same(extra, context.GetAssembly(extra.GetName().Name));

        // The second delegate supplies collectible assemblies. Listing the same assembly twice
        // under one name must not make GetAssembly fail.
        var collectible = new UiPath.Studio.App.Assemblies.CachedAssemblyLoadContext(() => [], () => [extra, extra]);
        Assert.Same(extra, collectible.GetAssembly(extra.GetName().Name));
    }

    [Fact]
    public void Lazy_assembly_context_keeps_the_newer_of_two_same_named_assemblies_with_four_part_versions()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        // Uses the C# compiler API to build a library whose only content is an
        // AssemblyInformationalVersion attribute. It writes the result as Dup.dll in a folder
        // named after the version, so both copies share their file name and assembly name.
        string Emit(string version)
        {
            var path = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, version)).FullName, "Dup.dll");
            var source = $"[assembly: System.Reflection.AssemblyInformationalVersion(\"{version}\")]";
            using var dll = File.Create(path);
            Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Dup", [Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(source)],
                [Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location)],
                new(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary)).Emit(dll);
            return path;
        }
        var newer = Emit("1.0.0.2");
        var context = new UiPath.Studio.App.Assemblies.LazyAssemblyLoadContext("dup", true);

        context.AddAssemblies([Emit("1.0.0.1"), newer]);

        Assert.Equal(newer, context.AssemblyPaths["Dup"]);
    }

    /// <summary>
    /// Test migration that counts its Apply calls. The given delegate decides between success and
    /// failure, or throws.
    /// </summary>
    private sealed class Migration(string id, Func<bool> apply) : IAppMigration
    {
        public int Runs;
        public string Id => id;
        public Task<bool> Apply()
        {
            Runs++;
            return Task.FromResult(apply());
        }
    }

    [Fact]
    public async Task AppMigrator_runs_each_migration_until_it_succeeds_once()
    {
        // A unique name gives this run its own ".migration" record under the roaming
        // application-data folder, and the finally block deletes it. Records from earlier runs
        // therefore cannot mark these migrations as done.
        var name = "test-" + Guid.NewGuid();
        using var serviceLocator = CacheLocator();
        var done = new Migration("done", () => true);
        var failing = new Migration("failing", () => throw new InvalidOperationException());
        var later = new Migration("later", () => false);
        try
        {
            // Two migrators with the same name apply the same list one after the other, as two
            // application starts would.
            await new AppMigrator(name, new FileSystem(), serviceLocator.ResolveType<ICacheService<List<string>>>())
                .Apply(new[] { done, failing, later });
            await new AppMigrator(name, new FileSystem(), serviceLocator.ResolveType<ICacheService<List<string>>>())
                .Apply(new[] { done, failing, later });

            // done succeeds at once and is skipped on the second pass. failing throws and later
            // returns false, so both are retried and run twice. later also ran on the first pass,
            // so one migration's exception does not stop the ones after it.
            Assert.Equal(1, done.Runs);
            Assert.Equal(2, failing.Runs);
            Assert.Equal(2, later.Runs);
        }
        finally
        {
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UiPath/Migrations", name + ".migration"));
        }
    }

    [Fact]
    public void Fuzzy_search_matches_abbreviations_and_typos_but_not_unrelated_text()
    {
        // A lower-case prefix scores above 0.9, the initials "ob" match "Open Browser", and a
        // one-letter typo still matches, while unrelated words do not.
        Assert.True("Open Browser".IsFuzzyEqual("open brow", out var prefix));
        Assert.True(prefix > 0.9);
        Assert.True("Open Browser".IsFuzzyEqual("ob", out _));
        Assert.True("Message Box".IsFuzzyEqual("mesage box", out _));
        Assert.False("Message Box".IsFuzzyEqual("invoke code", out _));
        // RateSimilarity gives 1 for identical strings and 0 when no character matches. Two
        // swapped letters score higher than four replaced ones.
        Assert.Equal(1.0, "MARTHA".RateSimilarity("MARTHA"));
        Assert.Equal(0.0, "abc".RateSimilarity("xyz"));
        Assert.True("MARTHA".RateSimilarity("MARHTA") > "MARTHA".RateSimilarity("MAXXXX"));
    }

    [Fact]
    public void Search_regex_follows_case_word_and_regex_options()
    {
        // Default ignores case and MatchCase does not. WholeWords needs word boundaries, so
        // "reopened" is no hit. Without Regex the dot is taken literally, so "a.c" misses "abc".
        Assert.Matches(SearchHelper.GetSearchRegex("open", SearchOptions.Default), "Open file");
        Assert.DoesNotMatch(SearchHelper.GetSearchRegex("open", SearchOptions.MatchCase), "Open file");
        Assert.DoesNotMatch(SearchHelper.GetSearchRegex("open", SearchOptions.WholeWords), "reopened");
        Assert.DoesNotMatch(SearchHelper.GetSearchRegex("a.c", SearchOptions.None), "abc");
        Assert.Matches(SearchHelper.GetSearchRegex("a.c", SearchOptions.Regex), "abc");
    }

    [Fact]
    public void Release_notes_and_identifier_rules_reject_empty_values_only()
    {
        // When enforced, empty and null notes are invalid with a single message. When not
        // enforced, empty notes are accepted.
        Assert.Equal(ValidationStatus.Invalid, ReleaseNotesValidationRules.GetReleaseNotesValidationErrors("", enforced: true).Status);
        Assert.Equal("Release notes are required.", ReleaseNotesValidationRules.GetReleaseNotesValidationErrors(null, enforced: true).ErrorMessages.Single());
        Assert.NotEqual(ValidationStatus.Invalid, ReleaseNotesValidationRules.GetReleaseNotesValidationErrors("Fixes", enforced: true).Status);
        Assert.NotEqual(ValidationStatus.Invalid, ReleaseNotesValidationRules.GetReleaseNotesValidationErrors("", enforced: false).Status);

        // CheckIsEmpty reports only emptiness: any non-empty name passes it.
        Assert.Equal(ValidationStatus.Invalid, VbIdentifierValidationRules.CheckIsEmpty("").Status);
        Assert.Equal(ValidationStatus.Valid, VbIdentifierValidationRules.CheckIsEmpty("Main").Status);
    }

    [Theory]
    [InlineData("My.Package", null)]
    [InlineData("My Package", null)]
    [InlineData("", "Name is required.")]
    [InlineData("a$b", "Name contains characters that are not allowed: $")]
    [InlineData("a.-b", "Name cannot contain . and - next to each other.")]
    [InlineData("package.", "Name cannot end with ..")]
    public void NuGet_name_rules_name_the_first_fault(string name, string error)
    {
        // Each case expects at most one message, the first fault found, and a null expected error
        // means the name is valid. A space inside the name is accepted. Every case also checks
        // that a 101-character name fails the length limit.
        var result = NugetNameValidationRules.GetNameValidationErrors(name, "Name");
        Assert.Equal(error == null, result.IsValid);
        if (error != null)
        {
            Assert.Equal(error, result.ErrorMessages.Single());
        }
        Assert.False(NugetNameValidationRules.GetNameValidationErrors(new string('a', 101), "Name").IsValid);
    }

    [Fact]
    public void Uri_and_identifier_rules_accept_absolute_uris_and_language_identifiers()
    {
        // The helper stores the value under "Url". A dictionary without that key gives
        // InternalError rather than Invalid, even when empty values are allowed.
        ValidationResult Uri(string value, bool allowEmpty) => UriValidationRules.CheckUri(new Dictionary<string, object> { ["Url"] = value }, "Url", allowEmpty);
        Assert.True(Uri("https://127.0.0.1/feed", false).IsValid);
        Assert.False(Uri("not a uri", false).IsValid);
        Assert.False(Uri("", false).IsValid);
        Assert.True(Uri("", true).IsValid);
        Assert.Equal(ValidationStatus.InternalError, UriValidationRules.CheckUri(new Dictionary<string, object>(), "Url", true).Status);

        // For C#, the keyword "class" is refused. For Visual Basic, a space is refused, and a
        // leading digit gives the start-character message.
        Assert.True(IdentifierValidationRules.HasInvalidCharacters("_total1", UiPath.Project.ExpressionLanguage.CSharp).IsValid);
        Assert.False(IdentifierValidationRules.HasInvalidCharacters("class", UiPath.Project.ExpressionLanguage.CSharp).IsValid);
        Assert.False(IdentifierValidationRules.HasInvalidCharacters("my var", UiPath.Project.ExpressionLanguage.VisualBasic).IsValid);
        Assert.Equal("The identifier must start with a letter or _.", IdentifierValidationRules.HasInvalidCharacters("1abc", UiPath.Project.ExpressionLanguage.VisualBasic).ErrorMessages.Single());
    }

    [Fact]
    public void New_root_folder_rule_rejects_reserved_and_existing_names()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(root, "Existing"));
        // The rule reads the full path from the "Path" value. "system" is refused as a reserved
        // name, an existing folder is refused, and a missing "Path" entry gives InternalError.
        var rule = new NewFolderValidationRules(new FileSystem(), null).WithArguments("Path", "Folder");
        ValidationResult Check(string name) => (ValidationResult)rule.ApplyRule(new Dictionary<string, object> { ["Path"] = Path.Combine(root, name) });

        Assert.True(Check("Data").IsValid);
        Assert.Equal(ValidationStatus.Invalid, Check("system").Status);
        Assert.Equal(ValidationStatus.Invalid, Check("Existing").Status);
        Assert.Equal(ValidationStatus.InternalError, ((ValidationResult)rule.ApplyRule(new Dictionary<string, object>())).Status);
    }

    [Fact]
    public void Feed_check_accepts_a_writable_folder_given_as_a_file_uri()
    {
        var feed = Directory.CreateTempSubdirectory().FullName;
        var validator = new UiPath.Studio.App.Publish.Services.PublishSettingsValidator(new FileSystem());

        // The feed folder is passed as a file URI, and a null result means the validator found no
        // error.
        Assert.Null(validator.GetFeedUrlValidationError(new Uri(feed).AbsoluteUri));
    }

    /// <summary>
    /// The licences below cover this single product. A null product list makes
    /// HasActiveStudioLicense false even for an active enterprise licence.
    /// </summary>
    private static readonly LicensingProduct[] StudioProduct = { new("STDCU") };

    [Fact]
    public void Highest_active_licence_wins_and_no_licence_is_active_without_one()
    {
        var community = new StudioLicense(Edition.Community, RegistrationState.ActiveLicense, LicenseProvider.Internal, StudioProduct);
        var enterprise = new StudioLicense(Edition.Enterprise, RegistrationState.ActiveLicenseInGracePeriod, LicenseProvider.Undefined, StudioProduct);
        var expired = new StudioLicense(Edition.UiPathers, RegistrationState.LicenseExpired, LicenseProvider.Undefined, StudioProduct);

        // An enterprise licence in its grace period outranks an active community licence and an
        // expired one. A single licence is returned as it is, even when expired, and no arguments
        // give the shared Undefined instance.
        Assert.Same(enterprise, StudioLicense.SelectHighest(community, expired, enterprise));
        Assert.Same(expired, StudioLicense.SelectHighest(expired));
        Assert.Same(StudioLicense.Undefined, StudioLicense.SelectHighest());
        // HasActiveStudioLicense needs an active state, and the grace period counts as active, as
        // well as a product list. Trial counts as an enterprise edition for
        // IsEnterpriseOrUiPathersEdition.
        Assert.False(StudioLicense.Undefined.HasActiveStudioLicense());
        Assert.False(new StudioLicense(Edition.Enterprise, RegistrationState.ActiveLicense, LicenseProvider.Undefined, null).HasActiveStudioLicense());
        Assert.True(enterprise.HasActiveStudioLicense());
        Assert.True(community.IsCommunityWithInternalProvider());
        Assert.True(new StudioLicense(Edition.Trial, RegistrationState.ActiveLicense, LicenseProvider.Undefined, null).IsEnterpriseOrUiPathersEdition());
        Assert.False(community.IsEnterpriseOrUiPathersEdition());
    }

    [Theory]
    [InlineData(null, Edition.Undefined)]
    [InlineData("TRIAL", Edition.Trial)]
    [InlineData("AAE", Edition.Academic)]
    [InlineData("ENT-UIPATH", Edition.UiPathers)]
    [InlineData("ENT-1234", Edition.Enterprise)]
    [InlineData("COM-1", Edition.Community)]
    [InlineData("KIT", Edition.Free)]
    [InlineData("XYZ", Edition.Undefined)]
    public void Subscription_codes_map_to_editions(string code, Edition edition)
    {
        // ENT-1234 and COM-1 show that the part after the dash does not matter, except that
        // ENT-UIPATH has its own edition. Null and unknown codes give Undefined.
        Assert.Equal(edition, LicenseSubscriptionCodes.GetEditionFromSubscriptionCode(code));
    }

    [Fact]
    public void Licence_utils_keep_the_subscription_code_and_read_end_dates_as_unix_seconds()
    {
        var edition = LicenseUtils.GetEditionFromSubscriptionCode("ENT-UIPATH");
        Assert.Equal(Edition.UiPathers, edition.Edition);
        Assert.Equal("ENT-UIPATH", edition.SubscriptionCode);
        // An unknown code still yields an edition object, and its text is the code itself.
        Assert.Equal("NEW-CODE", LicenseUtils.GetEditionFromSubscriptionCode("NEW-CODE").ToString());
        Assert.Equal(new DateTime(2024, 1, 1), LicenseUtils.GetLicenseEndDateFromTicks(1704067200 + 3600));
        // Zero is read as no end date and gives null. An undefined licence made with a message
        // keeps that message.
        Assert.Null(LicenseUtils.GetLicenseEndDateFromTicks(0));
        Assert.False(LicenseUtils.UndefinedLicense.HasActiveStudioLicense());
        Assert.Equal("no key", LicenseUtils.UndefinedLicenseWithErrorMessage("no key").ErrorMessage);
    }

    [Fact]
    public void Credentials_are_saved_loaded_and_deleted_in_the_credential_store()
    {
        // Works on the real credential store. A random id keeps runs apart, and the entry is
        // deleted again within the test.
        var service = new CredentialsManagerService();
        var id = "test:" + Guid.NewGuid();
        var password = new SecureString();
        foreach (var c in "secret") password.AppendChar(c);

        Assert.Null(service.Load(id));
        service.Save(id, new UserPasswordLogin { User = "robot", Password = password, MethodId = "basic" });
        var loaded = service.Load(id);
        Assert.Equal("robot", loaded.User);
        Assert.Equal("basic", loaded.MethodId);
        // NetworkCredential turns the loaded SecureString back into plain text for the comparison.
        Assert.Equal("secret", new System.Net.NetworkCredential(string.Empty, loaded.Password).Password);
        Assert.True(service.Delete(id));
        // A second Delete returns false because nothing is stored under the id any more.
        Assert.False(service.Delete(id));
        Assert.Null(service.Load(id));
    }

    [Fact]
    public void Process_service_starts_a_process_and_reports_its_exit_code()
    {
        // The factory wraps each started Process in a ProcessWrapper.
        var service = new ProcessService(p => new ProcessWrapper(p));
        using var process = service.Start(new ProcessStartInfo("dotnet", "--version") { RedirectStandardOutput = true });
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        // GetCurrentProcess wraps this test's own process.
        Assert.Equal(Environment.ProcessId, service.GetCurrentProcess().Id);
    }

    [Fact]
    public void Performance_log_records_intervals_and_events_of_open_sessions_only()
    {
        // Only the interval and the event recorded between Begin and End appear in the session's
        // text; the interval shows up under its method name. Events before Begin and after End are
        // left out, and a session that never began gives an empty string.
        IPerformanceLog log = new PerformanceLog();
        log.AddEvent("before");
        log.Begin("session");
        // Disposing the tracker closes the interval, so an empty block is enough.
        using (log.TrackInterval(activityName: "Compile", methodName: "Build"))
        {
        }
        log.AddEvent("loaded", name: "Load");
        log.End("session");
        log.AddEvent("after");

        var text = log.GetFormattedLog("session");
        Assert.Contains("Build", text);
        Assert.Contains("loaded", text);
        Assert.DoesNotContain("before", text);
        Assert.DoesNotContain("after", text);
        Assert.Equal(string.Empty, log.GetFormattedLog("other"));
    }

    [Fact]
    public void Log_manager_loads_the_shipped_configuration_with_the_process_name_and_skips_a_missing_file()
    {
        // Trace listeners and the NLog configuration are process-wide. The listener count and the
        // current configuration are saved here and restored in finally.
        var listeners = Trace.Listeners.Count;
        var before = NLog.LogManager.Configuration;
        try
        {
            StudioLogManager.InitializeForStandalone(Path.Combine(AppContext.BaseDirectory, "missing.config"), "Part034");
            // A config path that does not exist leaves the current configuration untouched.
            Assert.Same(before, NLog.LogManager.Configuration);

            StudioLogManager.InitializeForStandalone(Path.Combine(AppContext.BaseDirectory, "Studio.NLog.config"), "Part034");
            var target = Assert.IsType<NLog.Targets.FileTarget>(NLog.LogManager.Configuration.FindTargetByName("file"));
            // The file target's name ends with the process name that was passed in, and exactly
            // one trace listener is added.
            Assert.EndsWith("_Part034.log", target.FileName.ToString());
            Assert.Equal(listeners + 1, Trace.Listeners.Count);
        }
        finally
        {
            // Removes the added listeners from the end of the list until the saved count is
            // reached.
            while (Trace.Listeners.Count > listeners)
            {
                Trace.Listeners.RemoveAt(Trace.Listeners.Count - 1);
            }
            NLog.LogManager.Configuration = before;
        }
    }

    private static string SetupProgramFolder()
    {
        // The stand-in's build output: stubs/SetupExtensions/bin/<configuration>/net10.0.
        var testFolder = new DirectoryInfo(AppContext.BaseDirectory);
        // The test output folder's parent is taken as the build configuration name, which is then
        // used to find the matching build of the setup program.
        var configuration = testFolder.Parent.Name;
        var root = testFolder;
        // Walks up from the test output folder until it reaches a directory that contains "stubs".
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs")))
        {
            root = root.Parent;
        }
        var source = Path.Combine(root.FullName, "stubs", "SetupExtensions", "bin", configuration, "net10.0");
        // Each call copies the program into a new temp folder, so every test reads only its own
        // log.
        var common = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in Directory.GetFiles(source, "SetupExtensions*"))
        {
            File.Copy(file, Path.Combine(common, Path.GetFileName(file)));
        }
        return common;
    }

    [Fact]
    public void Driver_extensions_install_and_uninstall_a_browser_extension_through_the_setup_program()
    {
        var common = SetupProgramFolder();
        var log = new List<string>();
        // LogFunc receives the service's log lines. Separately, the setup program records each
        // call's arguments in SetupExtensions.log beside itself.
        var service = new DriverExtensionsServiceFactory().Build(new DriverExtensionsServiceConfig
        {
            UiPathCommonDirectory = common,
            InstallerName = "Studio",
            Language = "en",
            LogFunc = log.Add
        });

        var handler = service.GetExtensionsHandler(InstallationScope.User);
        // Before the install, the user-scope status reports the extension as not installed.
        Assert.False(handler.GetExtensionStatus(ExtensionType.Chrome).IsInstalled);
        Assert.True(handler.InstallExtension(ExtensionType.Chrome));

        // A newly fetched handler reports the extension as installed and lists the installer name
        // as the product that refers to it.
        var chrome = service.GetExtensionsHandler(InstallationScope.User).GetExtensionStatus(ExtensionType.Chrome);
        Assert.True(chrome.IsInstalled);
        Assert.Equal(new[] { "Studio" }, chrome.ProductReferences);
        Assert.True(handler.UninstallExtension(ExtensionType.Chrome));
        // A second uninstall returns false, since nothing is installed any more.
        Assert.False(handler.UninstallExtension(ExtensionType.Chrome));

        var asked = File.ReadAllLines(Path.Combine(common, "SetupExtensions.log"));
        // The first two log lines are the status query and the install call, with language and
        // product name passed as switches. The fourth line is the uninstall, and the third is not
        // checked.
        Assert.Equal("/status-user /language=en", asked[0]);
        Assert.Equal("/language=en /install-chrome /product-name=Studio /disable-info-messages", asked[1]);
        Assert.StartsWith("/language=en /uninstall-chrome", asked[3]);
    }

    [Fact]
    public void Driver_extensions_relay_the_setup_programs_messages_and_refuse_a_bad_configuration()
    {
        // A common directory that does not exist makes Build return null instead of a service.
        Assert.Null(new DriverExtensionsServiceFactory().Build(new DriverExtensionsServiceConfig
        {
            UiPathCommonDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()),
            InstallerName = "Studio"
        }));

        var common = SetupProgramFolder();
        var shown = new List<DriverExtensionsMessage>();
        // Completion messages are turned on and ShowMessageFunc answers "OK", which the setup
        // program receives and logs as a JSON reply.
        var service = new DriverExtensionsServiceFactory().Build(new DriverExtensionsServiceConfig
        {
            UiPathCommonDirectory = common,
            InstallerName = "Studio",
            EnableCompletionMessages = true,
            LogFunc = _ => { },
            ShowMessageFunc = m => { shown.Add(m); return "OK"; }
        });

        Assert.True(service.GetExtensionsHandler(InstallationScope.User).InstallExtension(ExtensionType.Edge));
        // Exactly one message is shown, and it carries the browser name under
        // ParameterName_BrowserName.
        Assert.Equal("Edge", shown.Single().Parameters[DriverExtensionsMessage.ParameterName_BrowserName]);
        Assert.Contains("reply {\"result\":\"OK\"}", File.ReadAllLines(Path.Combine(common, "SetupExtensions.log")));
    }

    [Fact]
    public void Driver_extensions_work_without_a_log_callback()
    {
        var service = new DriverExtensionsServiceFactory().Build(new DriverExtensionsServiceConfig
        {
            UiPathCommonDirectory = SetupProgramFolder(),
            InstallerName = "Studio",
            Language = "en"
        });

        // Without a LogFunc, installing still succeeds.
        Assert.True(service.GetExtensionsHandler(InstallationScope.User).InstallExtension(ExtensionType.Chrome));
    }

    [Fact]
    public async Task File_system_enumerator_lists_visible_files_and_reports_new_and_deleted_ones()
    {
        // The tree holds a normal file, a file starting with "~", a file in a subfolder and a file
        // under ".git". Only the first and the subfolder file count as visible.
        var root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(root, "sub"));
        Directory.CreateDirectory(Path.Combine(root, ".git"));
        foreach (var file in new[] { "Main.xaml", "~Main.xaml", "sub/Code.cs", ".git/config" })
            File.WriteAllText(Path.Combine(root, file), "");
        using var enumerator = new UiPath.Studio.App.FileSystem.FileSystemBackgroundEnumerator(new FileSystem());
        enumerator.Setup(root);
        // Setup only records the root; the file list is filled once Refresh completes.
        await enumerator.Refresh();
        Assert.Equal(new[] { Path.Combine(root, "Main.xaml"), Path.Combine(root, "sub", "Code.cs") }, enumerator.GetAllCachedVisibleFilesPaths().Order());

        UiPath.Studio.App.FileSystem.FilesChangedEventArgs changed = null;
        // The handler keeps the arguments of the latest change and returns a completed task to
        // match the event's async signature.
        enumerator.FilesChanged += (_, args) => Task.FromResult(changed = args);
        File.WriteAllText(Path.Combine(root, "sub", "New.xaml"), "");
        File.Delete(Path.Combine(root, "Main.xaml"));
        await enumerator.Refresh();
        // The second Refresh compares against the cached listing and reports the added file and
        // the deleted file.
        Assert.Equal(new[] { Path.Combine(root, "sub", "New.xaml") }, changed.NewFiles);
        Assert.Equal(new[] { Path.Combine(root, "Main.xaml") }, changed.DeletedFiles);
    }

    [Fact]
    public void File_system_enumerator_lists_no_directories_before_its_first_refresh()
    {
        using var enumerator = new UiPath.Studio.App.FileSystem.FileSystemBackgroundEnumerator(new FileSystem());
        enumerator.Setup(Path.GetTempPath());
        // Before any Refresh the cache holds no directories, even though the root exists.
        Assert.Empty(enumerator.GetDirectories());
    }

    [Fact]
    public void Safe_file_enumeration_skips_filtered_folders_at_any_depth()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(root, "sub", "bin"));
        File.WriteAllText(Path.Combine(root, "sub", "Main.xaml"), "");
        File.WriteAllText(Path.Combine(root, "sub", "bin", "Old.xaml"), "");

        // The filter is applied at every depth, so the "bin" folder inside "sub" is skipped and
        // its file is not listed.
        var files = UiPath.Studio.App.FileSystem.FileSystemExtensions.EnumerateFilesSafe(
            (DirectoryBase)new FileSystem().Directory, root, "*.xaml", SearchOption.AllDirectories, dir => Path.GetFileName(dir) != "bin");

        Assert.Equal(new[] { Path.Combine(root, "sub", "Main.xaml") }, files);
    }

    [Fact]
    public void Fixed_size_collection_stays_ordered_within_capacity_and_reports_the_dropped_item()
    {
        // With capacity 0, Add is accepted but nothing is kept.
        var none = new UiPath.Studio.App.Collections.FixedSizeOrderedObservableCollection<int>(0);
        none.Add(1);
        Assert.Empty(none);

        // Items are kept in ascending order. After -1, 5 and 3 the sorted list -1, 3, 5 is over
        // the capacity of 2, so the front item -1 is dropped and raised as an old item through
        // CollectionChanged.
        var numbers = new UiPath.Studio.App.Collections.FixedSizeOrderedObservableCollection<int>(2);
        var removed = new List<object>();
        numbers.CollectionChanged += (_, e) => removed.AddRange(e.OldItems?.Cast<object>() ?? []);
        numbers.Add(-1);
        numbers.Add(5);
        numbers.Add(3);
        Assert.Equal(new[] { 3, 5 }, numbers);
        Assert.Equal(new object[] { -1 }, removed);
    }

    [Fact]
    public void Help_urls_carry_the_documentation_language_and_version()
    {
        // The UI culture is switched to French, and restored in finally, because the help links
        // take their language from it.
        var culture = System.Globalization.CultureInfo.CurrentUICulture;
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
        try
        {
            var urls = new UiPath.Studio.App.URL.DevelopmentUrlService(new AppLauncherService(new FileSystem(), new ProcessService(p => new ProcessWrapper(p))));
            // Version 24.10 appears as 2024.10 in the link and rule codes are lower-cased. The ST
            // and STX prefixes choose different documentation sections, an unknown prefix gives
            // null, and an activity name becomes a lower-case, hyphenated path segment.
            Assert.Equal("https://docs.uipath.com/fr/studio/standalone/2024.10/user-guide/st-nmg-001", urls.GetRulesHelpUrl(new Version(24, 10), "ST-NMG-001"));
            Assert.Equal("https://docs.uipath.com/fr/studiox/standalone/2023.4/user-guide/stx-dbp-020", urls.GetRulesHelpUrl(new Version(23, 4), "STX-DBP-020"));
            Assert.Null(urls.GetRulesHelpUrl(new Version(24, 10), "MY-RULE-1"));
            Assert.Equal("https://docs.uipath.com/activities/lang-fr/docs/click-image", urls.GetActivityHelpUrl("Click Image"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentUICulture = culture;
        }
    }

    // Publish history and certificate checks, search scores, validation rules.
    public class SettingsProxy : System.Reflection.DispatchProxy
    {
        /// <summary>
        /// Number of SetSettingObject calls seen so far.
        /// </summary>
        public int Saves;
        /// <summary>
        /// Implements ISettingsService at run time: every interface call lands here.
        /// GetSettingObject answers with an empty PublishHistory and every other call returns null.
        /// </summary>
        protected override object Invoke(System.Reflection.MethodInfo method, object[] args)
        {
            Saves += method.Name == "SetSettingObject" ? 1 : 0;
            return method.Name == "GetSettingObject" ? new UiPath.Studio.Shared.Publish.Models.PublishHistory() : null;
        }
    }

    [Fact]
    public void Publish_history_lists_custom_locations_without_a_default_and_saves_cleared_package_names()
    {
        // Create returns an ISettingsService whose calls all go to SettingsProxy.Invoke. Casting
        // it back to SettingsProxy gives access to the save counter.
        var settings = System.Reflection.DispatchProxy.Create<ISettingsService, SettingsProxy>();
        var history = new UiPath.Studio.App.Publish.Services.PublishSettingsHistoryService(settings, null);
        history.SetPredefinedCustomPublishLocation(null, UiPath.Studio.Contracts.Publish.PublishOutputType.LegacyProcess);
        history.AddPublishCustomLocation(new("/feeds/a", ""), UiPath.Studio.Contracts.Publish.PublishOutputType.Process);
        // The location added for Process is listed back for the same output type as the only
        // entry, with no default added beside it.
        Assert.Equal("/feeds/a", history.GetCustomPublishLocations(UiPath.Studio.Contracts.Publish.PublishOutputType.Process).Single().PublishUri);

        var saves = ((SettingsProxy)(object)settings).Saves;
        history.ClearPackageNames(UiPath.Studio.Contracts.Publish.PublishOutputType.Process);
        // Clearing package names saves the settings exactly once.
        Assert.Equal(saves + 1, ((SettingsProxy)(object)settings).Saves);
    }

    [Fact]
    public void Certificate_check_loads_a_path_with_an_environment_variable_expanded()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        // A self-signed certificate, valid from a day before now to a day after, is exported as a
        // PFX without a password.
        using var rsa = System.Security.Cryptography.RSA.Create(2048);
        using var certificate = new System.Security.Cryptography.X509Certificates.CertificateRequest("CN=Part034", rsa, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        File.WriteAllBytes(Path.Combine(folder, "cert.pfx"), certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Pfx));
        Environment.SetEnvironmentVariable("PART034_CERTIFICATES", folder);

        // The path uses %VAR% syntax. A null result means the variable was expanded and the file
        // loaded with a null password.
        Assert.Null(new UiPath.Studio.App.Publish.Services.PublishSettingsValidator(new FileSystem()).GetCertificateValidationError("%PART034_CERTIFICATES%/cert.pfx", null));
    }

    [Fact]
    public void Jaro_winkler_gives_no_prefix_bonus_when_the_first_characters_differ()
    {
        // For "abcd" and "xbcd", 3 of 4 characters match with no transpositions, so the score is
        // (3/4 + 3/4 + 1) / 3 = 5/6. The prefix bonus adds nothing because the first characters
        // differ, and the extension method and the static method agree to ten decimals.
        Assert.Equal(5.0 / 6, "abcd".RateSimilarity("xbcd"), 10);
        Assert.Equal(5.0 / 6, UiPath.Studio.Shared.Utilities.StringSearch.JaroWinkler.RateSimilarity("abcd", "xbcd"), 10);
    }

    [Fact]
    public void Match_on_a_middle_line_is_shown_with_ellipses_on_both_sides()
    {
        // The match is on a line that has lines before and after it, so only that line is
        // returned, with an ellipsis on each side.
        Assert.Equal("…open…", TextSearchUtils.GetMatchLineWithEllipsis("open", "x\nopen\ny", SearchOptions.Default));
    }

    [Fact]
    public void Validation_rules_take_a_null_value_as_empty()
    {
        // Name is null. Both black-list rules accept it as empty, while the regex rule with
        // UseRegex set refuses it. A null Location with a valid name passes the file-name rules.
        var values = new Dictionary<string, object> { ["Name"] = null, ["UseRegex"] = true };
        Assert.True(((ValidationResult)new BlackListFileNamesValidationRule().WithArguments("Name").ApplyRule(values)).IsValid);
        Assert.True(((ValidationResult)new GlobalBlackListFileNamesValidationRule().WithArguments("Name").ApplyRule(values)).IsValid);
        Assert.Equal(ValidationStatus.Invalid, ((ValidationResult)new RegexValizationRule().WithArguments("Name", "UseRegex").ApplyRule(values)).Status);
        var noLocation = new Dictionary<string, object> { ["Name"] = "Part034.xaml", ["Location"] = null };
        Assert.True(((ValidationResult)FileNameValidationRules.GetRules("Name", "Name").ApplyRule(noLocation)).IsValid);
    }

    [Fact]
    public void Path_rule_checks_the_location_against_the_expanded_path()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        // The path value uses %VAR% syntax, so the rule has to expand it before comparing it with
        // the Location root.
        Environment.SetEnvironmentVariable("PART034_REPOSITORY", root);
        var rule = new PathValidationRules().WithArguments("Path", "Location", "Path");

        Assert.True(((ValidationResult)rule.ApplyRule(new Dictionary<string, object> { ["Path"] = "%PART034_REPOSITORY%/sub", ["Location"] = root })).IsValid);
    }

    [Fact]
    public void Uri_rule_refuses_an_absolute_uri_that_is_not_http()
    {
        // The ftp scheme is refused even though the URI is absolute, while the https address
        // earlier was accepted.
        Assert.False(UriValidationRules.CheckUri(new Dictionary<string, object> { ["Url"] = "ftp://127.0.0.1/feed" }, "Url", false).IsValid);
    }
}
