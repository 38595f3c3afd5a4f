namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IActivityDesignWrapperFactory
    {
        /// <summary>
        /// Wraps the activity instance into a design wrapper which allows to query
        /// the type's behavior using generic arguments and re-detrive the original instance.
        /// </summary>
        object CreateDesignWrapper(object instance);
    }
}
