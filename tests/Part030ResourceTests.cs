/*
 * Checks the library's compiled resources straight from its assembly, without a running WPF
 * application. One test builds a dialog view model and applies the file-name rule to one accepted
 * and one refused name. The others load the assembly's "<name>.g.resources" container with
 * ResourceReader into a map from lower-case BAML path to raw bytes. They then check that every
 * pack address in ResourcePaths has an entry and that both icon dictionaries mention each expected
 * key. The last test opens an embedded XML stream and checks the names of its Item elements.
 */
using System.Collections;
using System.Resources;
using System.Text;
using System.Xml.Linq;
using UiPath.Studio.Shared.Resources;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Shared.Validation;
using UiPath.Studio.Shared.ViewModels;
using Xunit;

namespace UiPath.Tests;

// Part 030's resources, checked on the built library without starting WPF.
public class Part030ResourceTests
{
    /// <summary>
    /// Each key is searched for as a plain substring of the BAML bytes decoded as UTF-8, so it only
    /// has to occur somewhere in the compiled dictionary.
    /// </summary>
    private static readonly string[] IconKeys =
    [
        "InvalidInput", "WarningValidationIcon", "HelpIcon", "ValidInput",
        "WizardPageCompletedIcon", "WizardPageIncompleteIcon", "WizardPageUnmodifiedIcon",
        "XamlFileIcon", "FolderIcon",
    ];

    [Fact]
    public void A_dialog_reads_its_caption_and_the_file_name_rule_judges_a_good_and_a_bad_name()
    {
        Assert.Equal("OK", new DialogViewModelBase(null).OkCommandCaption);

        var rule = FileNameValidationRules.GetRules("Name");
        var good = (ValidationResult)rule.ApplyRule(new Dictionary<string, object> { ["Name"] = "Main.xaml" });
        var bad = (ValidationResult)rule.ApplyRule(new Dictionary<string, object> { ["Name"] = "bad|name" });

        Assert.True(good.IsValid);
        Assert.Equal("Valid", good.ToString());
        Assert.Equal(ValidationStatus.Invalid, bad.Status);
        // A refused name's text ends with a colon followed by the characters that were not
        // allowed, here the pipe.
        Assert.EndsWith(": |", bad.ToString());
    }

    [Fact]
    public void Each_dictionary_is_found_at_its_pack_address_and_the_icon_dictionaries_hold_the_keys_the_code_asks_for()
    {
        var baml = ReadBaml();
        // Each public field of ResourcePaths is read with a null target and cast to string, so
        // every such field must be a static string address.
        foreach (var address in typeof(ResourcePaths).GetFields().Select(field => (string)field.GetValue(null)))
        {
            Assert.True(baml.ContainsKey(BamlName(address)), $"{address}: not among {string.Join(", ", baml.Keys)}");
        }

        foreach (var icons in new[] { ResourcePaths.LightIconsUri, ResourcePaths.DarkIconsUri })
        {
            var text = Encoding.UTF8.GetString(baml[BamlName(icons)]);
            Assert.All(IconKeys, key => Assert.Contains(key, text));
        }
    }

    [Fact]
    public void The_dark_editor_styles_are_embedded_under_the_name_the_helper_reads()
    {
        using var stream = typeof(ResourcePaths).Assembly.GetManifestResourceStream(SyntaxEditorHelper.SyntaxEditorDarkThemePath);

        Assert.NotNull(stream);
        var items = XDocument.Load(stream).Descendants("Item").Select(item => (string)item.Attribute("Name")).ToList();
        Assert.Contains("PlainText", items);
        Assert.Contains("Keyword", items);
    }

    // The BAML a pack address "…;component/Resources/Icons.xaml" resolves to.
    private static string BamlName(string address) =>
        Path.ChangeExtension(address.Split(";component/")[1], ".baml").ToLowerInvariant();

    private static Dictionary<string, byte[]> ReadBaml()
    {
        var assembly = typeof(ResourcePaths).Assembly;
        // A WPF assembly keeps its compiled XAML in a resources container named after the assembly
        // plus ".g.resources", and each entry's value is a stream.
        using var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources"));
        var baml = new Dictionary<string, byte[]>();
        foreach (DictionaryEntry entry in reader)
        {
            using var content = new MemoryStream();
            ((Stream)entry.Value).CopyTo(content);
            // Each entry stream is copied into its own byte array, so the returned map does not
            // depend on the reader that is disposed on return.
            baml[(string)entry.Key] = content.ToArray();
        }
        return baml;
    }
}
