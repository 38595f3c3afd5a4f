/*
 * A designer property editor shows a DataTable property in a read-only modal window. The
 * constructor sets an inline template parsed from XAML text, whose button switches the property to
 * Dialog edit mode, which calls ShowDialog. ShowDialog hands the parent property's display name
 * and the table to ViewHelpers. ViewHelpers builds a centered window that closes on Escape, places
 * a read-only DataGrid below a spacer row, and shows it modally. Two small classes at the end hold
 * an id, a name and a list of key, value and enabled entries.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code
{
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation.PropertyEditing;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Allows alternate view of data in a DataTable by binding to a DataView
    /// </summary>
    public class ReadOnlyDataTableEditor : DialogPropertyValueEditor
    {
        public ReadOnlyDataTableEditor()
        {
            // The template is parsed again for each editor instance, so each instance has its own
            // copy.
            this.InlineEditorTemplate = ViewHelpers.BuildInlineEditorTemplate();
        }

        #region DialogPropertyValueEditor Overrides

        public override void ShowDialog(PropertyValue propertyValue, System.Windows.IInputElement commandSource)
        {
            // Because dt is statically typed DataTable, the DataTable overload of
            // ShowReadOnlyWindow is chosen. That overload reads its Columns, so it expects a
            // non-null table.
            var dt = propertyValue.Value as DataTable;

            ViewHelpers.ShowReadOnlyWindow(propertyValue.ParentProperty.DisplayName, dt);
        }

        #endregion DialogPropertyValueEditor Overrides
    }

    /// <summary>
    /// Provides methods to obtain the inline editor template and the read only browser
    /// used by this suite of Property Value Editors
    /// </summary>
    static class ViewHelpers
    {
        internal static DataTemplate BuildInlineEditorTemplate()
        {
            // A disabled "Collection" label sits on the left and the edit-mode switch button is
            // docked right. The xmlns declarations must stay so XamlReader can resolve the
            // DataTemplate and PropertyEditing types.
            var cvTemplate = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"\r\n" +
                "                    xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"                \r\n" +
                "                    xmlns:PropertyEditing=\"clr-namespace:System.Activities.Presentation.PropertyEditing;assembly=System.Activities.Presentation\">\r\n" +
                "                        <DockPanel LastChildFill=\"True\">\r\n" +
                "                            <TextBlock Text=\"Collection\" TextTrimming=\"CharacterEllipsis\" IsEnabled=\"False\"/>\r\n" +
                "                            <PropertyEditing:EditModeSwitchButton TargetEditMode=\"Dialog\" HorizontalAlignment=\"Right\" DockPanel.Dock=\"Right\" />\r\n" +
                "                        </DockPanel>\r\n" +
                "                </DataTemplate>";

            // Both readers are disposed only after Load has built the object graph. If the root
            // element is not a DataTemplate, the cast yields null.
            using (var reader = new StringReader(cvTemplate))
            using (var xmlReader = System.Xml.XmlReader.Create(reader))
            {
                return XamlReader.Load(xmlReader) as DataTemplate;
            }
        }

        /// <summary>
        /// Columns are generated from the item properties, and a star width makes them share the
        /// window width equally.
        /// </summary>
        internal static bool? ShowReadOnlyWindow(string title, System.Collections.IEnumerable itemSource)
        {
            var wnd = GetWindow(title);

            var dataGrid = new DataGrid
            {
                AutoGenerateColumns = true,
                IsReadOnly = true,
                HeadersVisibility = DataGridHeadersVisibility.Column
            };
            dataGrid.ColumnWidth = new DataGridLength(1.0, DataGridLengthUnitType.Star);
            dataGrid.ItemsSource = itemSource;
            wnd.Content = GetMainGrid(dataGrid);

            return wnd.ShowDialog();
        }

        /// <summary>
        /// Columns are added by hand so the header can use Caption while the binding uses
        /// ColumnName. For example, a column named "Amt" with caption "Amount" shows "Amount" but
        /// binds to "Amt".
        /// </summary>
        internal static bool? ShowReadOnlyWindow(string title, DataTable dataTable)
        {
            var wnd = GetWindow(title);

            var dataGrid = new DataGrid
            {
                AutoGenerateColumns = false,
                IsReadOnly = true,
                HeadersVisibility = DataGridHeadersVisibility.Column,
            };

            foreach (DataColumn c in dataTable.Columns)
            {
                dataGrid.Columns.Add(new DataGridTextColumn
                {
                    Header = c.Caption,
                    Binding = new System.Windows.Data.Binding(c.ColumnName),
                    Width = new DataGridLength(1.0, DataGridLengthUnitType.Star),
                    MinWidth = 120
                });
            }

            // Rows of the default view are DataRowView objects, which the name bindings resolve
            // against, and the view's sort and filter apply.
            dataGrid.ItemsSource = dataTable.DefaultView;
            wnd.Content = GetMainGrid(dataGrid);

            // Nothing here sets DialogResult, so closing by Escape or the title bar returns false.
            return wnd.ShowDialog();
        }

        private static Grid GetMainGrid(UIElement content)
        {
            // The fixed 12-unit first row leaves a top margin, and the star row takes the
            // remaining height.
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(12.0) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            Grid.SetRow(content, 1);
            grid.Children.Add(content);

            return grid;
        }

        private static Window GetWindow(string title)
        {
            var wnd = new Window
            {
                Height = 200,
                Width = 700,
                Title = title,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            // The style is looked up by key at runtime, and the window keeps its default style if
            // no resource has that key.
            wnd.SetResourceReference(Window.StyleProperty, "WorkflowContentControlStyle");
            // PreviewKeyDown tunnels from the window down, so Escape closes the window even while
            // the DataGrid holds focus.
            wnd.PreviewKeyDown += (s, k) =>
            {
                if (k.Key == System.Windows.Input.Key.Escape)
                {
                    wnd.Close();
                }
            };

            return wnd;
        }



    }

    /// <summary>
    /// Plain holder for an id, a name and a list of variable entries.
    /// </summary>
    class NewmanOutputFile
    {
        public string Id { get; set; }
        public List<PostmanVariable> Values { get; set; }
        public string Name { get; set; }

    }

    /// <summary>
    /// One entry, holding a key, a value and a flag marking it enabled.
    /// </summary>
    class PostmanVariable
    {
        public string Key { get; set; }

        public string Value { get; set; }
        public bool Enabled { get; set; }
    }
}
