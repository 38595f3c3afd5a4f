using Newtonsoft.Json;

namespace UiPath.DriverExtensions
{
    public class Warning
    {
        public string Title { get; set; } = "";
        public string Text { get; set; } = "";
        /// <summary>
        /// Equality is by Title and Text. The hash code is derived from Title and Text, so equal warnings
        /// match in hash-based collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            var other = obj as Warning;
            return other != null && other.Title == Title && other.Text == Text;
        }
        public override int GetHashCode()
        {
            unchecked
            {
                return ((Title?.GetHashCode() ?? 0) * 397) ^ (Text?.GetHashCode() ?? 0);
            }
        }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

}
