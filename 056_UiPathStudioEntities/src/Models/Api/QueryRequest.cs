namespace UiPath.Studio.Entities.Models.Api
{
    /// <summary>
    /// A paged query of data items, as a test data variation keeps it in its filters (JSON).
    /// </summary>
    public class QueryRequest
    {
        public int Start { get; set; }

        public int Limit { get; set; }
    }
}
