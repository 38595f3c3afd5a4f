using Newtonsoft.Json;

namespace UiPath.DriverExtensions
{
    public class Warning
    {
        public string Title { get; set; } = "";
        public string Text { get; set; } = "";
        /// <summary>
        /// Equality is by Title and Text. The hash code is still per-instance, so equal warnings
        /// may not match in hash-based collections.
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
            return base.GetHashCode();
        }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

}
