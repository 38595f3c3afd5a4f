/*
 * The setup workflows that TestDataQueueWorkflowGenerator and EntitiesDataWorkflowGenerator write
 * before a pack of test cases, one per target framework and expression language. Each holds the
 * SETUP_* names its generator replaces: the workflow class, the Out argument the data goes to and
 * the values the data is read with (entity and filter; queue, folder, skip, top and item status).
 */
namespace UiPath.Studio.Workflow.Shared.DynamicTestData
{
    /// <summary>
    /// Entity setup workflow: its Out argument is typed Object, and the entity name and filter sit
    /// in two String variables whose defaults are Literal elements, so the values replaced in
    /// arrive as plain text inside the element rather than as expressions.
    /// </summary>
    internal static class EntitiesTemplates
    {
        /// <summary>
        /// Only LANGUAGE is filled in here, in the ExpressionActivityEditor element; it is the only
        /// text containing that word, so Replace touches nothing else, and a new placeholder
        /// containing LANGUAGE would be changed too. SETUP_CLASS_NAME occurs twice, as x:Class and
        /// as the Sequence's DisplayName, so both must be replaced. The Sequence declares variables
        /// but holds no activities.
        /// </summary>
        private const string Template = """
            <Activity mc:Ignorable="sap2010" x:Class="SETUP_CLASS_NAME"
             xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
             xmlns:mc="http://schemas.openxmlformats.org/markup-compatibility/2006"
             xmlns:sap2010="http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation"
             xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
              <x:Members>
                <x:Property Name="SETUP_ARGUMENT_IDENTIFIER" Type="OutArgument(x:Object)" />
              </x:Members>
              <sap2010:ExpressionActivityEditor.ExpressionActivityEditor>LANGUAGE</sap2010:ExpressionActivityEditor.ExpressionActivityEditor>
              <Sequence DisplayName="SETUP_CLASS_NAME">
                <Sequence.Variables>
                  <Variable x:TypeArguments="x:String" Name="EntityName">
                    <Variable.Default>
                      <Literal x:TypeArguments="x:String">SETUP_ENTITY_NAME</Literal>
                    </Variable.Default>
                  </Variable>
                  <Variable x:TypeArguments="x:String" Name="Filter">
                    <Variable.Default>
                      <Literal x:TypeArguments="x:String">SETUP_FILTER</Literal>
                    </Variable.Default>
                  </Variable>
                </Sequence.Variables>
              </Sequence>
            </Activity>
            """;

        /// <summary>
        /// Each read runs Replace again and returns a new string. The Legacy, Windows and Portable
        /// properties of one language return the same text: C# here, VisualBasic in the others.
        /// </summary>
        internal static string Legacy_CSharp_DynamicTestData => Template.Replace("LANGUAGE", "C#");

        internal static string Legacy_VisualBasic_DynamicTestData => Template.Replace("LANGUAGE", "VisualBasic");

        /// <summary>
        /// Identical to Legacy_CSharp_DynamicTestData; the framework changes nothing in this
        /// template.
        /// </summary>
        internal static string Windows_CSharp_DynamicTestData => Template.Replace("LANGUAGE", "C#");

        internal static string Windows_VisualBasic_DynamicTestData => Template.Replace("LANGUAGE", "VisualBasic");

        internal static string Portable_CSharp_DynamicTestData => Template.Replace("LANGUAGE", "C#");

        internal static string Portable_VisualBasic_DynamicTestData => Template.Replace("LANGUAGE", "VisualBasic");
    }

    /// <summary>
    /// Queue setup workflow: the Out argument is an IDictionary of String to Object, which needs
    /// the scg prefix mapped to System.Collections.Generic in System.Private.CoreLib.
    /// </summary>
    internal static class TestDataQueueTemplates
    {
        /// <summary>
        /// Unlike the string values, Skip and Top are Int32 variables whose placeholder sits in the
        /// Default attribute itself, not in a Literal element; replacing
        /// SETUP_TESTDATAQUEUE_FILTERS_TOP with 100, for example, gives Default="100". LANGUAGE
        /// again occurs only in the editor element, and SETUP_CLASS_NAME occurs twice.
        /// </summary>
        private const string Template = """
            <Activity mc:Ignorable="sap2010" x:Class="SETUP_CLASS_NAME"
             xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
             xmlns:mc="http://schemas.openxmlformats.org/markup-compatibility/2006"
             xmlns:sap2010="http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation"
             xmlns:scg="clr-namespace:System.Collections.Generic;assembly=System.Private.CoreLib"
             xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
              <x:Members>
                <x:Property Name="SETUP_ARGUMENT_IDENTIFIER" Type="OutArgument(scg:IDictionary(x:String, x:Object))" />
              </x:Members>
              <sap2010:ExpressionActivityEditor.ExpressionActivityEditor>LANGUAGE</sap2010:ExpressionActivityEditor.ExpressionActivityEditor>
              <Sequence DisplayName="SETUP_CLASS_NAME">
                <Sequence.Variables>
                  <Variable x:TypeArguments="x:String" Name="QueueName">
                    <Variable.Default>
                      <Literal x:TypeArguments="x:String">SETUP_TESTDATAQUEUE_NAME</Literal>
                    </Variable.Default>
                  </Variable>
                  <Variable x:TypeArguments="x:String" Name="FolderPath">
                    <Variable.Default>
                      <Literal x:TypeArguments="x:String">SETUP_FOLDERPATH</Literal>
                    </Variable.Default>
                  </Variable>
                  <Variable x:TypeArguments="x:Int32" Name="Skip" Default="SETUP_TESTDATAQUEUE_FILTERS_SKIP" />
                  <Variable x:TypeArguments="x:Int32" Name="Top" Default="SETUP_TESTDATAQUEUE_FILTERS_TOP" />
                  <Variable x:TypeArguments="x:String" Name="QueueItemsStatus">
                    <Variable.Default>
                      <Literal x:TypeArguments="x:String">SETUP_QUEUE_ITEMS_STATUS</Literal>
                    </Variable.Default>
                  </Variable>
                </Sequence.Variables>
              </Sequence>
            </Activity>
            """;

        /// <summary>
        /// As with the entity templates, the three framework variants of one language return
        /// identical text.
        /// </summary>
        internal static string Legacy_CSharp_DynamicTestData => Template.Replace("LANGUAGE", "C#");

        internal static string Legacy_VisualBasic_DynamicTestData => Template.Replace("LANGUAGE", "VisualBasic");

        internal static string Windows_CSharp_DynamicTestData => Template.Replace("LANGUAGE", "C#");

        internal static string Windows_VisualBasic_DynamicTestData => Template.Replace("LANGUAGE", "VisualBasic");

        internal static string Portable_CSharp_DynamicTestData => Template.Replace("LANGUAGE", "C#");

        internal static string Portable_VisualBasic_DynamicTestData => Template.Replace("LANGUAGE", "VisualBasic");
    }
}
