/*
 * Builds one XAML activity from several parsed trigger workflows and checks it for duplicate
 * trigger ids. Each Generate call merges root namespaces, root attributes, imported namespaces and
 * references, takes the default XML namespace from the starting workflow, adds a C# editor
 * attribute when needed, then fills an embedded parent template with one branch template per
 * workflow that has a trigger. The result has its view-state ids renumbered and its trigger ids
 * checked, throwing InvalidWorkflowException on a repeat.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using System.Xaml;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform;
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.TriggersProcessor.Properties;
using System;
using System.Activities;
using System.Activities.Presentation.ViewState;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;

namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

public class TriggerXmlGenerator : ITriggerXmlGenerator
{
    /// <summary>
    /// Overwritten from the starting workflow at the start of every Generate call; all unprefixed
    /// element names built or searched here, in templates too, use it.
    /// </summary>
    private XNamespace defaultNamespace;

    private readonly XNamespace sap2010 = XNamespace.Get("http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation");
    private readonly XNamespace sco = XNamespace.Get("clr-namespace:System.Collections.ObjectModel;assembly=System.Private.CoreLib");
    private readonly XNamespace x = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
    private readonly XNamespace ui = XNamespace.Get("http://schemas.uipath.com/workflow/activities");
    private readonly XNamespace scg = XNamespace.Get("clr-namespace:System.Collections.Generic;assembly=System.Private.CoreLib");
    private readonly XNamespace upt = XNamespace.Get("clr-namespace:UiPath.Platform.Triggers;assembly=UiPath.Platform");
    /// <summary>
    /// Shared across calls and reset at the start of each validation.
    /// </summary>
    private readonly IDuplicateTriggerIdService _duplicateTriggerIdService;

    public TriggerXmlGenerator(IDuplicateTriggerIdService duplicateTriggerIdService)
    {
        _duplicateTriggerIdService = duplicateTriggerIdService;
    }

    /// <summary>
    /// Branches come only from otherWorkflowModels; the starting model adds its namespaces,
    /// attributes, default namespace and language, and picks the parent template.
    /// </summary>
    public XDocument GenerateBigParallel(TriggerWorkflowModel startingTriggerModel,
        List<TriggerWorkflowModel> otherWorkflowModels)
    {
        var gen = MergeWorkflowModels([startingTriggerModel, ..otherWorkflowModels]);
        InitializeDefaultNamespace(startingTriggerModel, gen);

        InitializeExpressionLanguage(gen, startingTriggerModel);

        var generated = BuildGeneratedWorkflow(startingTriggerModel, otherWorkflowModels, gen, Constants.SecondTemplatePart_BigParallel);
        ValidateGenerated(generated);

        return generated;
    }

    /// <summary>
    /// The one workflow is both the starting model and the only branch; without a TriggerActivity
    /// the template gets no branch.
    /// </summary>
    public XDocument GenerateSingleTrigger(TriggerWorkflowModel workflow)
    {
        var gen = MergeWorkflowModels([workflow]);
        InitializeDefaultNamespace(workflow, gen);
        
        InitializeExpressionLanguage(gen, workflow);

        var generated = BuildGeneratedWorkflow(workflow, [workflow], gen, Constants.SecondTemplatePart_SingleWorkflow);
        ValidateGenerated(generated);

        return generated;
    }

    private WorkflowModel MergeWorkflowModels(List<TriggerWorkflowModel> allWorkflows)
    {
        var generatedWorkflowModel = new WorkflowModel();

        generatedWorkflowModel.RootNamespaces = MergeRootNamespaces(allWorkflows);

        // Handles the java-like default local namespace
        var thisNamespace = generatedWorkflowModel.RootNamespaces.FirstOrDefault(kv => kv.Value == "this");
        
        // The alias "this" names the workflow's own namespace; its declaration and every root
        // attribute in it are dropped. With no such alias FirstOrDefault yields a default pair
        // with null key and value, so nothing is removed or filtered.
        if (thisNamespace.Key != null)
        {
            generatedWorkflowModel.RootNamespaces.Remove(thisNamespace.Key);
        }

        // Deduplicated by local name and namespace with the first seen kept, so the starting
        // workflow's attribute wins over a later workflow's.
        generatedWorkflowModel.RootOtherAttributes = allWorkflows.SelectMany(w => w.RootOtherAttributes)
            .Where(a => thisNamespace.Value == null || a.Name.NamespaceName != thisNamespace.Key)
            .DistinctBy(a => HashCode.Combine(a.Name.LocalName, a.Name.NamespaceName)).ToList();

        // Distinct keeps first-seen order.
        generatedWorkflowModel.NamespacesForImplementation = allWorkflows.SelectMany(w => w.NamespacesForImplementation).Distinct().ToList();

        generatedWorkflowModel.ReferencesForImplementation = allWorkflows.SelectMany(w => w.ReferencesForImplementation).Distinct().ToList();

        return generatedWorkflowModel;
    }

    /// <summary>
    /// Maps namespace URI to alias. A URI already in the map keeps its first alias; a new URI whose
    /// alias is taken gets "_" and 32 hex digits of a new Guid, e.g. two workflows mapping
    /// different URIs to "local" yield local and local_ plus 32 hex digits.
    /// </summary>
    private Dictionary<string, string> MergeRootNamespaces(List<TriggerWorkflowModel> allWorkflows)
    {
        // Always make sure that these well-known namespaces have their alias set as follows.
        
        var takenAliases = new HashSet<string>();
        takenAliases.Add("sap2010");
        takenAliases.Add("sco");
        takenAliases.Add("x");
        takenAliases.Add("ui");
        takenAliases.Add("scg");
        takenAliases.Add("upt");

        var result = new Dictionary<string, string>();
        result[sap2010.NamespaceName] = "sap2010";
        result[sco.NamespaceName] = "sco";
        result[x.NamespaceName] = "x";
        result[ui.NamespaceName] = "ui";
        result[scg.NamespaceName] = "scg";
        result[upt.NamespaceName] = "upt";

        foreach (var workflow in allWorkflows)
        {
            foreach (var kv in workflow.RootNamespaces)
            {
                string alias = kv.Value;

                if (result.ContainsKey(kv.Key))
                {
                    // if the namespace is known, then skip it.
                }
                else
                {
                    if (takenAliases.Contains(alias))
                    {
                        // we need to resolve this alias conflict
                        alias = alias + "_" + Guid.NewGuid().ToString("N");
                    }
                    else
                    {
                        takenAliases.Add(kv.Value);
                    }

                    result[kv.Key] = alias;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Walks all descendants in document order, renaming each sap2010 WorkflowViewState.IdRef to
    /// Generated_0, Generated_1 and so on so ids copied from templates and workflows can't clash.
    /// Each unqualified TriggerId is recorded with the file name found by climbing to the
    /// TriggerScope, then down through TriggerScope.Action, ActivityAction and InvokeWorkflowFile,
    /// the shape BuildBranchSequence produces.
    /// </summary>
    private void ValidateGenerated(XDocument generated)
    {
        int activityCounter = 0;
        // Clears ids from an earlier generation so they don't count as duplicates here.
        _duplicateTriggerIdService.Reset();

        foreach (var element in generated.Root.Descendants())
        {
            var idRef = element.Attribute(sap2010 + (nameof(WorkflowViewState) + "." + WorkflowViewState.IdRefProperty.MemberName));
            if (idRef != null)
            {
                idRef.Value = "Generated_" + activityCounter++;
            }

            var triggerIdAttribute = element.Attribute(Constants.TriggerId);
            if (triggerIdAttribute != null)
            {
                var id = triggerIdAttribute.Value;
                
                // Look up the workflow name
                var workflow = element?.Parent?.Parent?.Parent?.Element(ui + Constants.TriggerScopeAction)?.Element(defaultNamespace + "ActivityAction")?.
                    Element(ui + Constants.InvokeWorkflowFile).Attribute(Constants.WorkflowFileName)?.Value;
                
                _duplicateTriggerIdService.Add(id, workflow);
            }
        }

        if (!_duplicateTriggerIdService.Validate(out List<string> workflows))
        {
            // Message: the resource template, a line break and a blank line, then one offending
            // workflow per line.
            var builder = new StringBuilder(Resources.Triggers_Duplicate_Ids_Error_Template);

            builder.AppendLine();
            builder.AppendLine();

            foreach (var offendingWorkflow in workflows)
            {
                builder.AppendLine(offendingWorkflow);
            }

            throw new InvalidWorkflowException(builder.ToString());
        }
    }

    private void InitializeDefaultNamespace(TriggerWorkflowModel main, WorkflowModel generated)
    {
        // Only the starting workflow's root decides this namespace; templates must use the same
        // one for lookups by it to find their elements.
        defaultNamespace = main.XDocument.Root.GetDefaultNamespace();
    }

    private void InitializeExpressionLanguage(WorkflowModel mergedWorkflowModel, TriggerWorkflowModel startingTriggerModel)
    {
        // Added only for a C# starting workflow whose merged attributes lack it, so the attribute
        // is never duplicated.
        if (startingTriggerModel.IsCharpExpressionLanguage &&
            !mergedWorkflowModel.RootOtherAttributes.Any(a => a.Name == sap2010 + Constants.ExpressionActivityEditorPropertyName))
        {
            mergedWorkflowModel.RootOtherAttributes.Add(new XAttribute(sap2010 + Constants.ExpressionActivityEditorPropertyName, Constants.CSharp));
        }
    }

    private XDocument BuildGeneratedWorkflow(TriggerWorkflowModel startingWorkflow,
        List<TriggerWorkflowModel> otherWorkflows,
        WorkflowModel mergedWorkflowModel,
        string secondTemplatePart)
    {
        // Declarations are written as xmlns:alias="uri", sorted by URI; the implementation
        // builders return null for empty lists and LINQ to XML skips null content, so those
        // elements are then omitted.
        var generatedWorkflow = new XDocument(new XElement(defaultNamespace + "Activity",
            mergedWorkflowModel.RootOtherAttributes,
            mergedWorkflowModel.RootNamespaces.OrderBy(kvp => kvp.Key).Select(n => new XAttribute(XNamespace.Xmlns + n.Value, n.Key)),
            BuildNamespacesForImplementation(mergedWorkflowModel),
            BuildReferencesForImplementation(mergedWorkflowModel),
            BuildRootSequence(startingWorkflow, otherWorkflows, secondTemplatePart)));
        
        return generatedWorkflow;
    }

    private XElement BuildReferencesForImplementation(WorkflowModel generated)
    {
        if (!generated.ReferencesForImplementation.Any())
        {
            return null;
        }

        // Shape: TextExpression.ReferencesForImplementation holding an sco:Collection typed
        // AssemblyReference with one AssemblyReference per entry.
        return new XElement(defaultNamespace + Constants.TextExpression_ReferencesForImplementation,
            new XElement(sco + "Collection", new XAttribute(x + "TypeArguments", "AssemblyReference"),
                generated.ReferencesForImplementation.Select(n => new XElement(defaultNamespace + "AssemblyReference", n))));
    }

    private XElement BuildNamespacesForImplementation(WorkflowModel generated)
    {
        if (!generated.NamespacesForImplementation.Any())
        {
            return null;
        }

        // Same shape as the references, but the collection is typed x:String and holds one
        // x:String per imported namespace.
        return new XElement(defaultNamespace + Constants.TextExpression_NamespacesForImplementation,
            new XElement(sco + "Collection", new XAttribute(x + "TypeArguments", "x:String"),
                generated.NamespacesForImplementation.Select(n => new XElement(x + "String", n))));
    }

    /// <summary>
    /// Loads the parent template chosen by the starting workflow's language and the layout, then
    /// appends one branch per workflow that has a trigger.
    /// </summary>
    private XElement BuildRootSequence(TriggerWorkflowModel startingWorkflowModel,
        List<TriggerWorkflowModel> others,
        string secondTemplatePart)
    {
        var templateSuffix =
            GetTemplateName(startingWorkflowModel, Constants.FirstTemplatePart_ParentSequence, secondTemplatePart);
        var assembly = Assembly.GetExecutingAssembly();
        // Single throws unless exactly one embedded resource name ends with the template name.
        var templateResource = assembly.GetManifestResourceNames().Single(n => n.EndsWith(templateSuffix));

        XElement root;
        using (var sr = new StreamReader(assembly.GetManifestResourceStream(templateResource)))
        {
            root = XElement.Parse(sr.ReadToEnd());
        }

        // Big-parallel branches go into the template's first Parallel element; single-workflow
        // branches go straight under the template root.
        var sequenceOrParallel = secondTemplatePart == Constants.SecondTemplatePart_BigParallel
            ? root.Descendants(defaultNamespace + "Parallel").FirstOrDefault()
            : root;

        foreach (var other in others.Where(o => o.TriggerActivity != null))
        {
            var branchSequence = BuildBranchSequence(other, Constants.FirstTemplatePart_BranchSequence);

            sequenceOrParallel.Add(branchSequence);
        }

        return root;
    }

    /// <summary>
    /// A null part appends nothing, and a null second part also drops its underscore.
    /// </summary>
    private static string GetTemplateName(TriggerWorkflowModel workflow,
        string? firstTemplatePart, string? secondTemplatePart)
    {
        var result = new StringBuilder(128);
        result.Append(firstTemplatePart);
        if (secondTemplatePart != null)
        {
            result.Append("_");
            result.Append(secondTemplatePart);
        }
        
        result.Append("_template_");
        result.Append(workflow.IsCharpExpressionLanguage
            ? ExpressionLanguage.CSharp.ToString().ToLower()
            : ExpressionLanguage.VisualBasic.ToString().ToLower());
        result.Append(".xml");

        return result.ToString();
    }

    /// <summary>
    /// Fills one branch template: every SchedulingMode attribute gets the workflow's mode or
    /// Concurrent, the first ActivityAction, its DelegateInArgument and the InvokeWorkflowFile
    /// InArgument take the trigger event args type, the invoked file becomes the workflow's
    /// relative name, and the trigger element joins the TriggerScope's Triggers list.
    /// </summary>
    private XElement BuildBranchSequence(TriggerWorkflowModel other,
        string? firstTemplatePart)
    {
        var templateName = GetTemplateName(other, firstTemplatePart, null);

        XElement root;

        var assembly = Assembly.GetExecutingAssembly();
        var templateResource = assembly.GetManifestResourceNames().Single(n => n.EndsWith(templateName));

        using (var sr = new StreamReader(assembly.GetManifestResourceStream(templateResource)))
        {
            root = XElement.Parse(sr.ReadToEnd());
        }

        root.Descendants().Select(d => d.Attribute(nameof(SchedulingMode))).Where(x => x != null).ToList()
            .ForEach(a => a.Value = other.SchedulingMode ?? nameof(SchedulingMode.Concurrent));

        // Matched by local name only, so the first ActivityAction in any namespace is used.
        var triggerActionX = root.Descendants().First(d => d.Name.LocalName == "ActivityAction");
        triggerActionX.Attribute(x + nameof(XamlLanguage.TypeArguments)).Value = other.TriggerEventArgsTypeWithNamespace;
        triggerActionX.Element(defaultNamespace + "ActivityAction.Argument").Element(defaultNamespace + "DelegateInArgument")
            .Attribute(x + nameof(XamlLanguage.TypeArguments))
            .Value = other.TriggerEventArgsTypeWithNamespace;
        triggerActionX.Element(ui + Constants.InvokeWorkflowFile).Element(ui + Constants.InvokeWorkflowFile + "." + nameof(XamlLanguage.Arguments)).Element(defaultNamespace + "InArgument")
            .Attribute(x + nameof(XamlLanguage.TypeArguments))
            .Value = other.TriggerEventArgsTypeWithNamespace;

        // Only C# workflows have the inner CSharpValue looked up and typed as well.
        if (other.IsCharpExpressionLanguage)
        {
            triggerActionX.Element(ui + Constants.InvokeWorkflowFile).Element(ui + Constants.InvokeWorkflowFile + "." + nameof(XamlLanguage.Arguments)).Element(defaultNamespace + "InArgument")
                .Element(defaultNamespace + "CSharpValue")
                .Attribute(x + nameof(XamlLanguage.TypeArguments)).Value = other.TriggerEventArgsTypeWithNamespace;
        }

        triggerActionX.Element(ui + Constants.InvokeWorkflowFile).Attribute(Constants.WorkflowFileName).Value = other.WorkflowRelativeName;
        // The trigger lands three levels below TriggerScope (List, Triggers, TriggerScope), the
        // path ValidateGenerated climbs to find this workflow's file name.
        root.Element(ui + Constants.TriggerScope).Element(ui + Constants.TriggerScope + "." + Constants.Triggers).Element(scg + "List").Add(other.TriggerActivity.XElement);
        return root;
    }
}
