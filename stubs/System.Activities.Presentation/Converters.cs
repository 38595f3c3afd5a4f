// Stand-in for System.Activities.Presentation.Converters (workflow designer).
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Globalization;
using System.Windows.Data;

namespace System.Activities.Presentation.Converters
{
    /// <summary>Maps a property grid entry to the model item of the activity that owns the property.</summary>
    public class ModelPropertyEntryToOwnerActivityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var owner = (value as ModelPropertyEntry)?.Property?.Parent;
            // The parameter says whether the owner's parent is wanted instead of the owner.
            return parameter is true ? owner?.Parent : owner;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>A property grid entry that stands for a property of a model item.</summary>
    internal abstract class ModelPropertyEntry : PropertyEntry
    {
        public abstract ModelProperty Property { get; }
    }
}
